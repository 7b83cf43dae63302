using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Double-precision 3D vector for absolute world positions. A Vector3 widens to it implicitly; the
/// way back to Vector3 is an explicit cast, since it loses precision.
/// </summary>
[Serializable]
public struct Vector3d
{
    public double x;
    public double y;
    public double z;

    public Vector3d(double x, double y, double z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3d zero => new Vector3d(0, 0, 0);
    public static Vector3d one => new Vector3d(1, 1, 1);

    public double sqrMagnitude => x * x + y * y + z * z;

    public static Vector3d operator +(Vector3d a, Vector3d b) => new Vector3d(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3d operator -(Vector3d a, Vector3d b) => new Vector3d(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3d operator -(Vector3d a) => new Vector3d(-a.x, -a.y, -a.z);
    public static Vector3d operator *(Vector3d a, double d) => new Vector3d(a.x * d, a.y * d, a.z * d);
    public static Vector3d operator /(Vector3d a, double d) => new Vector3d(a.x / d, a.y / d, a.z / d);

    public static implicit operator Vector3d(Vector3 v) => new Vector3d(v.x, v.y, v.z);
    public static explicit operator Vector3(Vector3d v) => new Vector3((float)v.x, (float)v.y, (float)v.z);

    public override string ToString() =>
        string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", x, y, z);
}
