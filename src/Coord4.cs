/*
 * Integer 4D coordinate with unit constants for each signed axis, component-wise arithmetic and
 * equality, and a comma-separated text form that is read and written through IConfigValue.
 */
using System;

[Serializable]
public struct Coord4 : IConfigValue
{
    public int x;
    public int y;
    public int z;
    public int w;

    public static Coord4 one
    {
        get { return new Coord4(1, 1, 1, 1); }
    }

    public static Coord4 zero
    {
        get { return new Coord4(0, 0, 0, 0); }
    }
    
    public static Coord4 right
    {
        get { return new Coord4(1, 0, 0, 0); }
    }
    
    public static Coord4 left
    {
        get { return new Coord4(-1, 0, 0, 0); }
    }
    
    public static Coord4 up
    {
        get { return new Coord4(0, 1, 0, 0); }
    }
    
    public static Coord4 down
    {
        get { return new Coord4(0, -1, 0, 0); }
    }
    
    public static Coord4 forward
    {
        get { return new Coord4(0, 0, 1, 0); }
    }
    
    public static Coord4 back
    {
        get { return new Coord4(0, 0, -1, 0); }
    }

    /// <summary>
    /// tow and frow are the positive and negative unit steps along w.
    /// </summary>
    public static Coord4 tow
    {
        get { return new Coord4(0, 0, 0, 1); }
    }
    
    public static Coord4 frow
    {
        get { return new Coord4(0, 0, 0, -1); }
    }
    
    public static Coord4 operator *(Coord4 c, int x)
    {
        return new Coord4(c.x * x, c.y * x, c.z * x, c.w * x);
    }
    
    /// <summary>
    /// Each component is divided with truncation toward zero, and a zero divisor throws
    /// DivideByZeroException.
    /// </summary>
    public static Coord4 operator /(Coord4 c, int x)
    {
        return new Coord4(c.x / x, c.y / x, c.z / x, c.w / x);
    }

    public static Coord4 operator +(Coord4 a, Coord4 b)
    {
        return new Coord4(a.x + b.x, a.y + b.y, a.z + b.z, a.w + b.w);
    }
    
    public static Coord4 operator -(Coord4 a, Coord4 b)
    {
        return new Coord4(a.x - b.x, a.y - b.y, a.z - b.z, a.w - b.w);
    }
    
    public static bool operator ==(Coord4 a, Coord4 b)
    {
        return a.x == b.x && a.y == b.y && a.z == b.z && a.w == b.w;
    }
    
    public static bool operator !=(Coord4 a, Coord4 b)
    {
        return !(a == b);
    }
    
    public Coord4(int x, int y, int z, int w)
    {
        this.x = x;
        this.y = y;
        this.z = z;
        this.w = w;
    }
    
    /// <summary>
    /// Needs at least four comma-separated parts and ignores any beyond that, so "1,2,3,4,5" gives
    /// (1,2,3,4). All four TryParse calls run before the check, so when the exception is thrown
    /// each field already holds its parsed value, or 0 where parsing failed.
    /// </summary>
    public void Parse(string s)
    {
        bool ok = true;
        string[] parts = s.Split(new char[] {','});
        if (parts.Length < 4)
        {
            throw new Exception("[Coord4]: Cannot parse " + s);
        }
        ok &= int.TryParse(parts[0], out x);
        ok &= int.TryParse(parts[1], out y);
        ok &= int.TryParse(parts[2], out z);
        ok &= int.TryParse(parts[3], out w);

        if (!ok)
        {
            throw new Exception("[Coord4]: Could not parse values x:" + parts[0] + ", y:" + parts[1] + ", z:" + parts[2] + ", w:" + parts[3]);
        }
    }
    
    /// <summary>
    /// Writes the components in the same order Parse reads them, so parsing this output restores
    /// the value.
    /// </summary>
    public string Write()
    {
        return String.Format("{0},{1},{2},{3}", x, y, z, w);
    }
}
