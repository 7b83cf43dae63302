using System;
using UnityEngine;

/// <summary>
/// The line geometry of the debug shapes, computed once and handed out line by line to a callback
/// (start, end, colour). GizmoDrawUtil, DebugDrawUtil and DirectLineRendering.DLR draw through it.
/// </summary>
internal static class LineShapes
{
    /// <summary>
    /// Default arrow head length, as a fraction of the arrow's length.
    /// </summary>
    public const float DefaultHeadSize = 0.1f;

    /// <summary>
    /// A shaft from pos to pos + dir and a head of four barbs at the tip, headLength long (at most
    /// the shaft's length) and half as wide.
    /// </summary>
    public static void Arrow(Vector3 pos, Vector3 dir, float headLength, Color c, Action<Vector3, Vector3, Color> line)
    {
        Vector3 tip = pos + dir;
        line(pos, tip, c);
        float len = dir.magnitude;
        if (len <= 0f || headLength <= 0f) return;

        Vector3 d = dir * (1f / len);
        Vector3 p1 = Perpendicular(d);
        Vector3 p2 = Vector3.Cross(d, p1);
        headLength = Math.Min(headLength, len);
        Vector3 back = tip - d * headLength;
        float w = headLength * 0.5f;
        line(tip, back + p1 * w, c);
        line(tip, back - p1 * w, c);
        line(tip, back + p2 * w, c);
        line(tip, back - p2 * w, c);
    }

    /// <summary>
    /// An arc around center in the plane of normal, from startDeg to endDeg measured from the
    /// direction of from (projected into that plane), turning the way a positive rotation about
    /// normal does; made of segments straight lines.
    /// </summary>
    public static void Arc(Vector3 center, Vector3 normal, Vector3 from, float startDeg, float endDeg, float radius,
        int segments, Color c, Action<Vector3, Vector3, Color> line)
    {
        Vector3 n = normal.normalized;
        Vector3 u = from - n * Vector3.Dot(from, n);
        u = u.sqrMagnitude > 1e-12f ? u.normalized : Perpendicular(n);
        Vector3 v = Vector3.Cross(n, u);
        segments = Math.Max(1, segments);

        Vector3 prev = ArcPoint(center, u, v, radius, startDeg);
        for (int i = 1; i <= segments; i++)
        {
            Vector3 p = ArcPoint(center, u, v, radius, startDeg + (endDeg - startDeg) * i / segments);
            line(prev, p, c);
            prev = p;
        }
    }

    public static void Circle(Vector3 center, Vector3 normal, float radius, int segments, Color c,
        Action<Vector3, Vector3, Color> line) =>
        Arc(center, normal, Perpendicular(normal.normalized), 0f, 360f, radius, segments, c, line);

    /// <summary>
    /// Three circles of segments lines each, around the world x, y and z axes.
    /// </summary>
    public static void WireSphere(Vector3 center, float radius, int segments, Color c, Action<Vector3, Vector3, Color> line)
    {
        Arc(center, Vector3.right, Vector3.up, 0f, 360f, radius, segments, c, line);
        Arc(center, Vector3.up, Vector3.forward, 0f, 360f, radius, segments, c, line);
        Arc(center, Vector3.forward, Vector3.right, 0f, 360f, radius, segments, c, line);
    }

    /// <summary>
    /// The twelve edges of a box of the given full size, centred on center and rotated by rotation.
    /// </summary>
    public static void WireCube(Vector3 center, Vector3 size, Quaternion rotation, Color c, Action<Vector3, Vector3, Color> line)
    {
        // Corner i takes the + side on x, y, z where bits 1, 2, 4 of i are set; edges join corners
        // that differ in one bit.
        var corners = new Vector3[8];
        for (int i = 0; i < 8; i++)
        {
            var local = new Vector3(
                ((i & 1) != 0 ? 0.5f : -0.5f) * size.x,
                ((i & 2) != 0 ? 0.5f : -0.5f) * size.y,
                ((i & 4) != 0 ? 0.5f : -0.5f) * size.z);
            corners[i] = center + rotation * local;
        }
        for (int i = 0; i < 8; i++)
            for (int bit = 1; bit < 8; bit <<= 1)
                if ((i & bit) == 0)
                    line(corners[i], corners[i | bit], c);
    }

    /// <summary>
    /// The outline of a rectangle centred on center, facing normal, size.y tall along up and size.x
    /// wide along normal × up (the layout FSQuad uses); with diagonals, its two diagonals too.
    /// </summary>
    public static void Quad(Vector3 center, Vector3 normal, Vector3 up, Vector2 size, bool diagonals, Color c,
        Action<Vector3, Vector3, Color> line)
    {
        Vector3 vUp = up.normalized * (0.5f * size.y);
        Vector3 vRight = Vector3.Cross(normal, up).normalized * (0.5f * size.x);
        Vector3 a = center + vUp - vRight;
        Vector3 b = center + vUp + vRight;
        Vector3 cc = center - vUp - vRight;
        Vector3 d = center - vUp + vRight;
        line(a, b, c);
        line(b, d, c);
        line(d, cc, c);
        line(cc, a, c);
        if (!diagonals) return;
        line(a, d, c);
        line(b, cc, c);
    }

    /// <summary>
    /// Three lines through pos along the world axes, each reaching size to either side.
    /// </summary>
    public static void Crosshairs(Vector3 pos, float size, Color c, Action<Vector3, Vector3, Color> line)
    {
        line(pos - Vector3.right * size, pos + Vector3.right * size, c);
        line(pos - Vector3.up * size, pos + Vector3.up * size, c);
        line(pos - Vector3.forward * size, pos + Vector3.forward * size, c);
    }

    /// <summary>
    /// Arrows from pos along x, y and z (each multiplied by scale), in red, green and blue.
    /// </summary>
    public static void CoordinateSystem(Vector3 pos, Vector3 x, Vector3 y, Vector3 z, float scale, float headSize,
        Action<Vector3, Vector3, Color> line)
    {
        Arrow(pos, x * scale, x.magnitude * scale * headSize, Color.red, line);
        Arrow(pos, y * scale, y.magnitude * scale * headSize, Color.green, line);
        Arrow(pos, z * scale, z.magnitude * scale * headSize, Color.blue, line);
    }

    private static Vector3 ArcPoint(Vector3 center, Vector3 u, Vector3 v, float radius, float deg)
    {
        float rad = deg * (MathF.PI / 180f);
        return center + (u * MathF.Cos(rad) + v * MathF.Sin(rad)) * radius;
    }

    /// <summary>
    /// A unit vector at right angles to the unit vector n.
    /// </summary>
    private static Vector3 Perpendicular(Vector3 n)
    {
        Vector3 p = Vector3.Cross(n, Vector3.up);
        if (p.sqrMagnitude < 1e-6f) p = Vector3.Cross(n, Vector3.right);
        return p.normalized;
    }
}
