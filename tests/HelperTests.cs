/*
 * Checks layer and object-type bit helpers, the palette's colour ranges, and a two-argument
 * generic UnityEvent.
 */
using System.Linq;
using BalsaCore;
using UnityEngine;
using UnityEngine.Events.Generic;
using Xunit;
using S = BalsaCore.ScnObjectTypes;

public class HelperTests
{
    [Fact]
    public void LayerBitsAndObjectTypeMasks()
    {
        // The scenery layer is 15 with mask 1 << 15. Default is layer 0 with mask 1.
        Assert.Equal((15, 1 << 15, 1), (BalsaLayers.scenery.Value(), BalsaLayers.scenery.BitMask(), BalsaLayers.Default.BitMask()));
        var mask = S.Waypoints | S.LoiterPoints;
        // For the cases shown, IsSet and AnySet are both true when any flag is shared. AllSet
        // needs every flag of its argument.
        Assert.True(mask.IsSet(S.LoiterPoints | S.Props) && mask.AnySet(S.Waypoints | S.SpawnPoints));
        Assert.False(mask.IsSet(S.SpawnPoints | S.Props) || mask.AnySet(S.None));
        Assert.True(mask.AllSet(S.Waypoints) && S.All.AllSet(S.AllMarkers | S.ScnObjectGroundStems));
        Assert.False(mask.AllSet(S.Waypoints | S.SpawnPoints) || S.None.AllSet(S.Waypoints));
    }

    [Fact]
    public void PaletteColoursAreUnitRangeAndEventsPassArguments()
    {
        // Reads every public static field of BalsaColors as a Color and checks that each channel
        // lies in 0..1.
        foreach (var c in typeof(BalsaColors).GetFields().Select(f => (Color)f.GetValue(null)))
            Assert.All(new[] { c.r, c.g, c.b, c.a }, v => Assert.InRange(v, 0f, 1f));
        var got = "";
        var e = new GUnityEvent<int, string>();
        // The listener receives both arguments in order, so the result is "x" followed by 3.
        e.AddListener((i, s) => got += s + i);
        e.Invoke(3, "x");
        Assert.Equal("x3", got);
    }
}
