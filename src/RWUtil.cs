using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Reads and writes vectors and quaternions as comma-separated numbers in the invariant culture,
/// in round-trip form, so parsing a written value gives back an equal one.
/// </summary>
public static class RWUtil
{
    public static string WriteVector(Vector3 v) => Write(v.x, v.y, v.z);

    public static Vector3 ParseVector3(string s)
    {
        float[] f = Parse(s, 3);
        return new Vector3(f[0], f[1], f[2]);
    }

    public static string WriteQuaternion(Quaternion q) => Write(q.x, q.y, q.z, q.w);

    public static Quaternion ParseQuaternion(string s)
    {
        float[] f = Parse(s, 4);
        return new Quaternion(f[0], f[1], f[2], f[3]);
    }

    private static string Write(params float[] values)
    {
        string[] parts = new string[values.Length];
        for (int i = 0; i < values.Length; i++)
            parts[i] = values[i].ToString("R", CultureInfo.InvariantCulture);
        return string.Join(",", parts);
    }

    /// <summary>
    /// Throws a FormatException unless s holds exactly count numbers.
    /// </summary>
    private static float[] Parse(string s, int count)
    {
        string[] parts = s.Split(',');
        if (parts.Length != count)
            throw new FormatException($"[RWUtil]: expected {count} comma-separated values in '{s}'");
        float[] values = new float[count];
        for (int i = 0; i < count; i++)
            values[i] = float.Parse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture);
        return values;
    }
}
