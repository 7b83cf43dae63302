using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Small extension methods for sequences, transforms, game objects and engine math types.
/// </summary>
public static class ExtensionMethods
{
    /// <summary>
    /// True for null or for a sequence with no elements; serves strings, arrays and lists alike.
    /// </summary>
    public static bool IsNullOrEmpty<T>(this IEnumerable<T> seq) => seq == null || !seq.Any();

    /// <summary>
    /// The names from the top of the hierarchy down to t, joined by '/'.
    /// </summary>
    public static string GetTransformPath(this Transform t) => TransformUtil.GetRelativeTransformPath(t, null);

    /// <summary>
    /// Makes t a child of parent, placed at its origin with no rotation and unit scale.
    /// </summary>
    public static void NestToParent(this Transform t, Transform parent)
    {
        t.SetParent(parent);
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
    }

    /// <summary>
    /// The T on this object, or else on its nearest parent that has one; null if none does.
    /// </summary>
    public static T GetComponentUpwards<T>(this GameObject go) where T : Component
    {
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T c = t.GetComponent<T>();
            if (c != null) return c;
        }
        return null;
    }

    public static void DestroyGameObjectImmediate(this GameObject go) => Object.DestroyImmediate(go);

    public static Quaternion Inverse(this Quaternion q) => Quaternion.Inverse(q);

    /// <summary>
    /// The vector with y set to 0.
    /// </summary>
    public static Vector3 XZ(this Vector3 v) => new Vector3(v.x, 0f, v.z);

    public static void SetPositionAndRotation(this Transform t, PosRot pr) => t.SetPositionAndRotation(pr.pos, pr.rot);
}
