using UnityEngine;

namespace DirectLineRendering
{
    /// <summary>
    /// Direct line rendering of scenario editor shapes, drawn through Debug.DrawLine.
    /// </summary>
    public static class DLR
    {
        private static readonly System.Action<Vector3, Vector3, Color> line = (a, b, c) => Debug.DrawLine(a, b, c);

        public static void DrawLine(Vector3 start, Vector3 end, Color color) => line(start, end, color);

        /// <summary>
        /// A shaft from pos to pos + dir with a head headSize times the arrow's length.
        /// </summary>
        public static void DrawArrow(Vector3 pos, Vector3 dir, Color color, float headSize = LineShapes.DefaultHeadSize) =>
            LineShapes.Arrow(pos, dir, dir.magnitude * headSize, color, line);

        /// <summary>
        /// Like DrawArrow, but with the head headLength world units long (at most the arrow's
        /// length) whatever the arrow's length, for long arrows such as links between markers.
        /// </summary>
        public static void DrawArrow2(Vector3 pos, Vector3 dir, Color color, float headLength) =>
            LineShapes.Arrow(pos, dir, headLength, color, line);

        public static void DrawCircle(Vector3 center, Vector3 normal, float radius, Color color, int segments) =>
            LineShapes.Circle(center, normal, radius, segments, color, line);

        /// <summary>
        /// Three circles of segments lines each, around the world axes.
        /// </summary>
        public static void DrawWireSphere(Vector3 center, float radius, Color color, int segments) =>
            LineShapes.WireSphere(center, radius, segments, color, line);

        public static void DrawCrosshairs(Vector3 pos, float size, Color color) =>
            LineShapes.Crosshairs(pos, size, color, line);
    }
}
