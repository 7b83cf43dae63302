/*
 * Integer 2D coordinate with signed unit constants, component-wise arithmetic and equality, and an
 * "x,y" text form that is read and written through IConfigValue.
 */
using System;

[Serializable]
public struct Coord2 : IConfigValue
{
    public int x;
    public int y;

    public static Coord2 one
    {
        get { return new Coord2(1, 1); }
    }

    public static Coord2 zero
    {
        get { return new Coord2(0, 0); }
    }
    
    public static Coord2 right
    {
        get { return new Coord2(1, 0); }
    }
    
    public static Coord2 left
    {
        get { return new Coord2(-1, 0); }
    }
    
    public static Coord2 up
    {
        get { return new Coord2(0, 1); }
    }
    
    public static Coord2 down
    {
        get { return new Coord2(0, -1); }
    }

    public static Coord2 operator *(Coord2 c, int x)
    {
        return new Coord2(c.x * x, c.y * x);
    }
    
    /// <summary>
    /// Integer division truncates toward zero, so (-3,5)/2 gives (-1,2); a zero divisor throws
    /// DivideByZeroException.
    /// </summary>
    public static Coord2 operator /(Coord2 c, int x)
    {
        return new Coord2(c.x / x, c.y / x);
    }

    public static Coord2 operator +(Coord2 a, Coord2 b)
    {
        return new Coord2(a.x + b.x, a.y + b.y);
    }
    
    public static Coord2 operator -(Coord2 a, Coord2 b)
    {
        return new Coord2(a.x - b.x, a.y - b.y);
    }
    
    public static Coord2 operator -(Coord2 a)
    {
        return new Coord2(-a.x, -a.y);
    }
    
    public static bool operator ==(Coord2 a, Coord2 b)
    {
        return a.x == b.x && a.y == b.y;
    }
    
    public static bool operator !=(Coord2 a, Coord2 b)
    {
        return !(a == b);
    }
    
    /// <summary>
    /// Bounds are inclusive and y grows upward, so topLeft holds the larger y. With topLeft (0,5)
    /// and bottomRight (5,0), the points (2,3) and (5,0) are inside and (2,6) is not.
    /// </summary>
    public bool IsContained( Coord2 topLeft, Coord2 bottomRight)
    {
        if (topLeft.x <= this.x && this.x <= bottomRight.x && topLeft.y >= this.y && this.y >= bottomRight.y)
            return true;
        return false;
    }

    public Coord2(int x, int y)
    {
        this.x = x;
        this.y = y;
    }
    
    /// <summary>
    /// Splits on commas and needs at least two parts, ignoring any extra ones; int.TryParse allows
    /// surrounding whitespace, so "3, 4" gives (3,4). Both fields are written before the check, so
    /// after a failed parse they already hold the new values, with 0 where parsing failed.
    /// </summary>
    public void Parse(string s)
    {
        bool ok = true;
        string[] parts = s.Split(new char[] {','});
        if (parts.Length < 2)
        {
            throw new Exception("[Coord2]: Cannot parse " + s);
        }
        ok &= int.TryParse(parts[0], out x);
        ok &= int.TryParse(parts[1], out y);

        if (!ok)
        {
            throw new Exception("[Coord2]: Could not parse values x:" + parts[0] + ", y:" + parts[1]);
        }
    }

    public string Write()
    {
        return String.Format("{0},{1}", x, y);
    }
}
