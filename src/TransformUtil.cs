using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Transform hierarchy paths, in the form Transform.Find reads.
/// </summary>
public static class TransformUtil
{
    /// <summary>
    /// The names from below root down to t, joined by '/', so root.Find(path) finds t; empty when
    /// t is root. A null root gives the full path from the top of t's hierarchy, its name included.
    /// Throws if t is not under root.
    /// </summary>
    public static string GetRelativeTransformPath(Transform t, Transform root)
    {
        var names = new List<string>();
        Transform c = t;
        for (; c != null && c != root; c = c.parent)
            names.Add(c.name);
        if (root != null && c != root)
            throw new ArgumentException($"[TransformUtil]: {t?.name} is not under {root.name}");
        names.Reverse();
        return string.Join("/", names);
    }
}
