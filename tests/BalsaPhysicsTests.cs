/*
 * Tests the height queries against one solid scenery box with its top at y = 1, which they measure
 * to. They pass over a scenery trigger and a box on the Default layer. The queries are run first
 * with no sea level set, then with the sea level at 5.
 */
using BalsaCore.Scenery;
using BalsaCore.Sim;
using UnityEngine;
using Xunit;

public class BalsaPhysicsTests : SceneTest
{
    static BoxCollider Box(BalsaLayers layer, float y)
    {
        var go = new GameObject { layer = (int)layer };
        go.transform.position = new Vector3(0, y, 0);
        var box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(10, 2, 10);
        return box;
    }

    [Fact]
    public void HeightsMeasureDownToSceneryOrSeaLevel()
    {
        new GameObject().AddComponent<GameCoreStart>();
        Box(BalsaLayers.scenery, 0);
        Box(BalsaLayers.scenery, 5).isTrigger = true;
        Box(BalsaLayers.Default, 8);
        Vector3 over = new Vector3(0, 11, 0), away = new Vector3(50, 11, 0);
        Assert.Equal(11, BalsaPhysics.GetAltitude(over));
        // The height is 11 minus the box top of 1, which gives 10. A miss gives -1, and the point
        // under then lies at sea level.
        Assert.Equal(10, BalsaPhysics.GetHeightFromTerrain(over));
        AssertNear(Vector3.up, BalsaPhysics.GetTerrainUnderPoint(over));
        Assert.Equal(-1, BalsaPhysics.GetHeightFromTerrain(away));
        AssertNear(new Vector3(50, 0, 0), BalsaPhysics.GetTerrainUnderPoint(away));
        Assert.Equal(10f, GameCore.GetHeightToGroundAtWpos(over));
        Assert.Null(GameCore.GetHeightToGroundAtWpos(over, 9));
        Assert.Null(GameCore.GetHeightToGroundAtWpos(away));

        new GameObject().AddComponent<ScenerySettings>().SeaLevel = 5;
        // Altitude now counts from the sea level: 11 - 5 = 6 and 1 - 5 = -4. With the box top
        // under the sea, the terrain height gives -1 and the point under sits on the sea surface.
        Assert.Equal(6, BalsaPhysics.GetAltitude(over));
        Assert.Equal(-4, BalsaPhysics.GetAltitude_AbsWS(new Vector3d(0, 1, 0)));
        Assert.Equal(-1, BalsaPhysics.GetHeightFromTerrain(over));
        AssertNear(new Vector3(0, 5, 0), BalsaPhysics.GetTerrainUnderPoint(over));
        AssertNear(new Vector3(0, 5, 0), BalsaPhysics.GetTerrainUnderPoint(new Vector3(0, 4, 0)));
        Assert.Equal(-1, BalsaPhysics.GetHeightFromTerrain(new Vector3(0, 4, 0)));
    }
}
