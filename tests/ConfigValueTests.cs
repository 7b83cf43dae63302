using System;
using Xunit;

public class ConfigValueTests
{
    [Fact]
    public void CoordsRoundTripThroughWriteAndParse()
    {
        var c2 = new Coord2();
        c2.Parse(new Coord2(-3, 7).Write());
        Assert.True(c2 == new Coord2(-3, 7));
        var c4 = new Coord4();
        c4.Parse(new Coord4(1, -2, 3, -4).Write());
        Assert.True(c4 == new Coord4(1, -2, 3, -4));
    }

    [Fact]
    public void CoordParseRefusesTooFewOrBadFields()
    {
        Assert.Throws<Exception>(() => new Coord2().Parse("5"));
        Assert.Throws<Exception>(() => new Coord2().Parse("1,x"));
        Assert.Throws<Exception>(() => new Coord4().Parse("1,2,3"));
        Assert.Throws<Exception>(() => new Coord4().Parse("1,2,3,four"));
    }
}
