using BalsaCore.Scenery;
using UnityEngine;
using Xunit;

public class OceanWaterTests : SceneTest
{
    static Scn_OceanWater Ocean(GameObject parent)
    {
        var preset = ScriptableObject.CreateInstance<OceanWaterPresetSO>();
        preset.surfaceFX.waterColor = new Color(0.5f, 0.25f, 1f, 1f);
        var go = new GameObject("Ocean");
        go.transform.SetParent(parent.transform);
        var ocean = go.AddComponent<Scn_OceanWater>();
        Set(ocean, "preset", preset);
        return ocean;
    }

    [Fact]
    public void DrawsAtSeaLevelInPresetColourCleansUp()
    {
        var world = new GameObject("World");
        world.AddComponent<ScenerySettings>().SeaLevel = 5;
        var ocean = Ocean(world);
        Step();
        Assert.Equal(6, LineLog.lines.Count);
        Assert.All(LineLog.lines, l => Assert.True(l.start.y == 5 && l.end.y == 5 && l.color == new Color(0.3f, 0.15f, 0.6f, 0.85f)));
        Assert.Contains(LineLog.lines, l => l.start == new Vector3(10000, 5, 10000) && l.end == new Vector3(-10000, 5, -10000));

        ocean.enabled = false;
        Assert.True(Get<Mesh>(ocean, "previewMesh") == null && Get<Material>(ocean, "mat") == null);
        Step();
        Assert.Equal(6, LineLog.lines.Count);
        ocean.enabled = true;
        Step();
        Assert.Equal(12, LineLog.lines.Count);
    }

    [Fact]
    public void OffWithoutScenerySettingsAbove()
    {
        new GameObject("Elsewhere").AddComponent<ScenerySettings>();
        var ocean = Ocean(new GameObject("World"));
        Step();
        Assert.False(ocean.enabled);
        Assert.Empty(LineLog.lines);
    }
}
