using System;
using UnityEngine;

/// <summary>
/// A position and a rotation kept together, e.g. a pose to place a transform at.
/// </summary>
[Serializable]
public struct PosRot
{
    public Vector3 pos;
    public Quaternion rot;

    public PosRot(Vector3 pos, Quaternion rot)
    {
        this.pos = pos;
        this.rot = rot;
    }
}
