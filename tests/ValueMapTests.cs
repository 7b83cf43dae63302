using UnityEngine;
using Xunit;

public class ValueMapTests
{
    [Fact]
    public void CurveKeyMapWritesOnlyValidMapsIntoItsKey()
    {
        var curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1, 7, 8));
        var unset = new ValueMap32(0, 0, 0, 0);
        var map = new CurveKeyMap
        {
            keyIndex = 1, value = new ValueMap32(0, 10, 2, 4), time = new ValueMap32(0, 10, 1, 3, 2),
            inTangent = unset, outTangent = new ValueMap32(0, 10, 0, -1), inWeight = new ValueMap32(0, 10, 0, 1), outWeight = unset,
        };
        var keys = curve.keys;
        map.Map(5, keys);
        curve.keys = keys;
        var k = curve.keys[1];
        Assert.Equal((1.5f, 3f, 7f, -0.5f, 0.5f, 1f / 3f), (k.time, k.value, k.inTangent, k.outTangent, k.inWeight, k.outWeight));
        Assert.Equal((0f, 0f), (curve.keys[0].time, curve.keys[0].value));
    }

    [Fact]
    public void MapsClampShapeAndExtrapolate()
    {
        var f = new ValueMap32(10, 20, 100, 200, 2);
        Assert.Equal(new[] { 125f, 200f, 100f, 500f, 0f }, new[] { f.Map(15), f.Map(30), f.Map(0), f.Map(30, false), f.Map(0, false) });
        var d = new ValueMap64(10, 20, 100, 200, 2);
        Assert.Equal(new[] { 125.0, 200, 100, 500, 0 }, new[] { d.Map(15), d.Map(30), d.Map(0), d.Map(30, false), d.Map(0, false) });
        var lin = new ValueMap(0, 2, 10, 0);
        Assert.Equal(new[] { 7.5, 0, 15 }, new[] { lin.Map(0.5), lin.Map(4), lin.Map(-1, false) });
        Assert.False(new ValueMap32(0, 0, 0, 0, 3).IsValid());
        Assert.True(new ValueMap32(0, 0, 0, 1).IsValid() && new ValueMap32(1, 0, 0, 0).IsValid());
        Assert.False(new ValueMap64(0, 0, 0, 0, 3).IsValid());
        Assert.True(new ValueMap64(0, 0, 1, 0).IsValid() && new ValueMap(0, 1, 0, 0).IsValid());
    }
}
