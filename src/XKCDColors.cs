using UnityEngine;

/// <summary>
/// Named colours with their values from the xkcd colour survey, plus small colour helpers.
/// </summary>
public static class XKCDColors
{
    public static readonly Color BrightOrange = FromRgb(0xff5b00);
    public static readonly Color BurntRed = FromRgb(0x9f2305);
    public static readonly Color CanaryYellow = FromRgb(0xfffe40);
    public static readonly Color CornflowerBlue = FromRgb(0x5170d7);
    public static readonly Color DarkGrey = FromRgb(0x363737);
    public static readonly Color DarkGreyBlue = FromRgb(0x29465b);
    public static readonly Color DarkPeriwinkle = FromRgb(0x665fd1);
    public static readonly Color ElectricLime = FromRgb(0xa8ff04);
    public static readonly Color ElectricPurple = FromRgb(0xaa23ff);
    public static readonly Color LightGreyBlue = FromRgb(0x9dbcd4);
    public static readonly Color LightPeriwinkle = FromRgb(0xc1c6fc);
    public static readonly Color Orange = FromRgb(0xf97306);
    public static readonly Color RustOrange = FromRgb(0xc45508);
    public static readonly Color TealBlue = FromRgb(0x01889f);

    /// <summary>
    /// The colour with its alpha replaced.
    /// </summary>
    public static Color A(this Color c, float alpha)
    {
        c.a = alpha;
        return c;
    }

    private static Color FromRgb(int rgb) =>
        new Color(((rgb >> 16) & 0xff) / 255f, ((rgb >> 8) & 0xff) / 255f, (rgb & 0xff) / 255f, 1f);

    public static class ColorTranslator
    {
        /// <summary>
        /// "#RRGGBB" in upper-case hex, alpha left out; each channel is clamped to 0..1 and rounded
        /// to 0..255.
        /// </summary>
        public static string ToHex(Color c) => "#" + Hex(c.r) + Hex(c.g) + Hex(c.b);

        private static string Hex(float v) =>
            ((int)System.Math.Round(System.Math.Clamp(v, 0f, 1f) * 255f)).ToString("X2");
    }
}
