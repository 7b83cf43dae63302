using System;
using UnityEngine;

/// <summary>
/// Draws debug shapes as gizmo lines. Methods taking a colour leave Gizmos.color set to it; the
/// others draw in the current Gizmos.color.
/// </summary>
public static class GizmoDrawUtil
{
    private static readonly Action<Vector3, Vector3, Color> line = (a, b, c) =>
    {
        Gizmos.color = c;
        Gizmos.DrawLine(a, b);
    };

    /// <summary>
    /// A shaft from pos to pos + dir with a head headSize times the arrow's length.
    /// </summary>
    public static void DrawArrow(Vector3 pos, Vector3 dir, Color color, float headSize = LineShapes.DefaultHeadSize) =>
        LineShapes.Arrow(pos, dir, dir.magnitude * headSize, color, line);

    public static void DrawArc(Vector3 center, Vector3 normal, Vector3 from, float startAngleDeg, float endAngleDeg,
        float radius, int segments) =>
        LineShapes.Arc(center, normal, from, startAngleDeg, endAngleDeg, radius, segments, Gizmos.color, line);

    public static void DrawWireCubeAdv(Vector3 center, Vector3 size, Quaternion rotation, Color color) =>
        LineShapes.WireCube(center, size, rotation, color, line);

    public static void DrawWireSphere(Vector3 center, float radius, Color color, int segments = 32) =>
        LineShapes.WireSphere(center, radius, segments, color, line);

    public static void DrawQuad(Vector3 center, Vector3 normal, Vector3 up, Vector2 size, Color color) =>
        LineShapes.Quad(center, normal, up, size, false, color, line);

    /// <summary>
    /// A quad with its two diagonals.
    /// </summary>
    public static void DrawXQuad(Vector3 center, Vector3 normal, Vector3 up, Vector2 size, Color color) =>
        LineShapes.Quad(center, normal, up, size, true, color, line);

    public static void DrawCrosshairs(Vector3 pos, float size, Color color) =>
        LineShapes.Crosshairs(pos, size, color, line);

    /// <summary>
    /// Red, green and blue arrows from pos along the given x, y and z axes, each multiplied by scale.
    /// </summary>
    public static void DrawCoordinateSystemAdv(Vector3 pos, Vector3 x, Vector3 y, Vector3 z, float scale) =>
        LineShapes.CoordinateSystem(pos, x, y, z, scale, LineShapes.DefaultHeadSize, line);
}
