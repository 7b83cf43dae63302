using System;

/// <summary>
/// Range remapping with an exponent shape.
/// </summary>
public static class UtilMath
{
    /// <summary>
    /// Maps value from [inMin, inMax] to [outMin, outMax]: t = (value - inMin) / (inMax - inMin),
    /// clamped to 0..1, shaped as t^exp, then lerped between outMin and outMax. An input range of
    /// zero width acts as a step at inMin.
    /// </summary>
    public static float Map(float value, float inMin, float inMax, float outMin, float outMax, float exp)
    {
        float t = Math.Clamp(InverseLerp(value, inMin, inMax), 0f, 1f);
        return outMin + (outMax - outMin) * MathF.Pow(t, exp);
    }

    /// <summary>
    /// As Map without the clamp; beyond the range the shape keeps the sign of t, so t &lt; 0 gives
    /// -(|t|^exp).
    /// </summary>
    public static float MapUnclamped(float value, float inMin, float inMax, float outMin, float outMax, float exp)
    {
        float t = InverseLerp(value, inMin, inMax);
        return outMin + (outMax - outMin) * (t < 0f ? -MathF.Pow(-t, exp) : MathF.Pow(t, exp));
    }

    public static double Map(double value, double inMin, double inMax, double outMin, double outMax, double exp)
    {
        double t = Math.Clamp(InverseLerp(value, inMin, inMax), 0.0, 1.0);
        return outMin + (outMax - outMin) * Math.Pow(t, exp);
    }

    public static double MapUnclamped(double value, double inMin, double inMax, double outMin, double outMax, double exp)
    {
        double t = InverseLerp(value, inMin, inMax);
        return outMin + (outMax - outMin) * (t < 0.0 ? -Math.Pow(-t, exp) : Math.Pow(t, exp));
    }

    private static float InverseLerp(float value, float a, float b) =>
        a == b ? (value < a ? 0f : 1f) : (value - a) / (b - a);

    private static double InverseLerp(double value, double a, double b) =>
        a == b ? (value < a ? 0.0 : 1.0) : (value - a) / (b - a);
}
