using BalsaCore.Scenery;
using BalsaCore.Sim;
using UnityEngine;
using Xunit;

public class ScenerySettingsTests : SceneTest
{
    [Fact]
    public void FirstSettingsWinAndADuplicateRemovesOnlyItself()
    {
        var first = new GameObject().AddComponent<ScenerySettings>();
        Assert.Equal(0.1, BalsaPhysics.GetAltitude(Vector3.zero), 5);
        var dup = new GameObject("dup");
        dup.AddComponent<Light>();
        dup.AddComponent<ScenerySettings>();
        Assert.Same(first, ScenerySettings.Instance);
        Assert.Null(dup.GetComponent<ScenerySettings>());
        Assert.NotNull(dup.GetComponent<Light>());
        Assert.True(dup);
    }

    [Fact]
    public void SunLightBringsItsLight()
    {
        var sun = new GameObject().AddComponent<Scn_SunLight>();
        Assert.NotNull(sun.light);
        Assert.Same(sun.GetComponent<Light>(), sun.light);
    }
}
