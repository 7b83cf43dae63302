using UnityEngine;

/// <summary>
/// Draws debug shapes through Debug.DrawLine, as DirectLineRendering.DLR does.
/// </summary>
public static class DebugDrawUtil
{
    /// <summary>
    /// A shaft from pos to pos + dir with a head headSize times the arrow's length.
    /// </summary>
    public static void DrawArrow(Vector3 pos, Vector3 dir, Color color, float headSize = LineShapes.DefaultHeadSize) =>
        DirectLineRendering.DLR.DrawArrow(pos, dir, color, headSize);
}
