using UnityEngine;

/// <summary>
/// Draws debug shapes through Debug.DrawLine.
/// </summary>
public static class DebugDrawUtil
{
    private static readonly System.Action<Vector3, Vector3, Color> line = (a, b, c) => Debug.DrawLine(a, b, c);

    /// <summary>
    /// A shaft from pos to pos + dir with a head headSize times the arrow's length.
    /// </summary>
    public static void DrawArrow(Vector3 pos, Vector3 dir, Color color, float headSize = LineShapes.DefaultHeadSize) =>
        LineShapes.Arrow(pos, dir, dir.magnitude * headSize, color, line);
}
