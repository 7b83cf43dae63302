using System;

/// <summary>
/// Double-precision rotation quaternion (x, y, z vector part, w scalar part), following the same
/// conventions as UnityEngine.Quaternion.
/// </summary>
[Serializable]
public struct QuaternionD
{
    public double x;
    public double y;
    public double z;
    public double w;

    public QuaternionD(double x, double y, double z, double w)
    {
        this.x = x;
        this.y = y;
        this.z = z;
        this.w = w;
    }

    public static QuaternionD identity => new QuaternionD(0, 0, 0, 1);

    /// <summary>
    /// The conjugate divided by the squared norm, which is the plain conjugate for a unit quaternion.
    /// </summary>
    public static QuaternionD Inverse(QuaternionD q)
    {
        double n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
        return new QuaternionD(-q.x / n, -q.y / n, -q.z / n, q.w / n);
    }

    /// <summary>
    /// Rotates v by q: v + 2w(u×v) + 2u×(u×v), with u the vector part.
    /// </summary>
    public static Vector3d operator *(QuaternionD q, Vector3d v)
    {
        // t = 2 (u × v)
        double tx = 2 * (q.y * v.z - q.z * v.y);
        double ty = 2 * (q.z * v.x - q.x * v.z);
        double tz = 2 * (q.x * v.y - q.y * v.x);
        // v + w t + u × t
        return new Vector3d(
            v.x + q.w * tx + (q.y * tz - q.z * ty),
            v.y + q.w * ty + (q.z * tx - q.x * tz),
            v.z + q.w * tz + (q.x * ty - q.y * tx));
    }
}
