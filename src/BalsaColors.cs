/*
 * Named color constants shared by the gizmo and scenario drawing code. They are public static
 * fields without readonly, so any code can reassign them, and every drawing call made afterwards
 * uses the new value.
 */
using UnityEngine;

public static class BalsaColors
{
    public static Color DarkTeal = new Color(.2511895f, .3274296f, .3382353f, .828f);
    public static Color ButtonBlue = new Color(.744186f, .9651162f, 1.000000f, .828f);
    public static Color TitleYellow = new Color(.9921569f, .8509804f, .003921569f, 1.0f);
    public static Color TharkGreen = new Color(.7254902f, .7960785f, .4470589f, 1.0f);
    public static Color NotSoGoodOrange = new Color(1, .5882353f, 0, 1.0f);
    public static Color TrainingBlue = new Color(0, .8666667f, 1, 1.0f);
    public static Color OutOfTheWayGray = new Color(.5921569f,.5921569f,.5921569f,1.000000f);
    public static Color TextTan = new Color(.7600188f,.7686275f,.7255843f, 1.000000f);
    public static Color DarkThemeSlate = new Color(.1136545f,.1257455f,.133f,1.0f);
}
