using System;

/// <summary>
/// Double-precision 2D vector, e.g. for map sizes and offsets in world units.
/// </summary>
[Serializable]
public struct Vector2d
{
    public double x;
    public double y;

    public Vector2d(double x, double y)
    {
        this.x = x;
        this.y = y;
    }

    public static Vector2d operator -(Vector2d a, Vector2d b) => new Vector2d(a.x - b.x, a.y - b.y);
    public static Vector2d operator *(Vector2d a, double d) => new Vector2d(a.x * d, a.y * d);
}
