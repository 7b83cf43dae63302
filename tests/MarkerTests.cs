using System.Linq;
using BalsaCore;
using UI.Handles;
using UnityEngine;
using Xunit;
using S = BalsaCore.ScnObjectTypes;

public class MarkerTests : SceneTest
{
    static T Marker<T>(string name, Vector3 pos) where T : FSMarker
    {
        var go = new GameObject(name);
        go.transform.position = pos;
        return go.AddComponent<T>();
    }

    static int Draw(FSMarker m, S mask)
    {
        LineLog.lines.Clear();
        m.OnScenarioEditorDraw(mask);
        return LineLog.lines.Count;
    }

    [Fact]
    public void RouteDrawsUnderMaskWithStemsToTheGround()
    {
        var ground = new GameObject("ground");
        ground.layer = (int)BalsaLayers.scenery;
        ground.AddComponent<BoxCollider>().size = new Vector3(1000, 20, 1000);
        var wp = Marker<FSWaypointMarker>("wp", new Vector3(0, 50, 0));
        var loiter = Marker<FSLoiterWaypoint>("loiter", new Vector3(0, 5, 60));
        wp.next = loiter;

        Assert.Equal(21, Draw(wp, S.All));
        var link = LineLog.lines[15];
        Assert.Equal((new Vector3(0, 50, 0), new Vector3(0, 50, 59), Color.gray), (link.start, link.end, link.color));
        Assert.Equal((BalsaColors.NotSoGoodOrange, new Vector3(0, 10, 0)), (LineLog.lines[0].color, LineLog.lines[^1].end));

        Assert.Equal(161, Draw(loiter, S.LoiterPoints | S.ScnObjectGroundStems));
        Assert.Equal((new Vector3(0, 50, 60), new Vector3(0, 10, 60)), (LineLog.lines[^1].start, LineLog.lines[^1].end));
        Assert.Equal(80, (LineLog.lines[0].start - new Vector3(0, 50, 60)).magnitude, 3);
    }

    [Fact]
    public void EachMarkerTypeAnswersOnlyItsOwnFlags()
    {
        var wp = Marker<FSWaypointMarker>("wp", new Vector3(2000, 30, 0));
        var loiter = Marker<FSLoiterWaypoint>("loiter", Vector3.zero);
        var spawn = Marker<FSVehicleSpawnLocation>("spawn", Vector3.zero);
        var despawn = Marker<FSVehicleDespawn>("despawn", Vector3.zero);
        var counts = new[]
        {
            Draw(wp, S.Waypoints), Draw(wp, S.AllMarkers & ~S.Waypoints), Draw(loiter, S.Waypoints | S.ScnObjectGroundStems),
            Draw(spawn, S.Waypoints), Draw(spawn, S.SpawnPoints), Draw(spawn, S.All),
            Draw(despawn, S.DespawnPoints), Draw(despawn, S.DespawnPoints | S.ScnObjectGroundStems), Draw(despawn, S.All),
        };
        Assert.Equal(new[] { 15, 0, 0, 15, 17, 33, 60, 61, 77 }, counts);
        Draw(wp, S.Waypoints | S.ScnObjectGroundStems);
        AssertNear(new Vector3(2000, 0, 0), LineLog.lines[^1].end);

        spawn.transform.rotation = Quaternion.Euler(0, 90, 0);
        Draw(spawn, S.SpawnPoints);
        Assert.Equal(BalsaColors.TrainingBlue, LineLog.lines[0].color);
        AssertNear(Vector3.right, LineLog.lines[12].end);
    }

    [Fact]
    public void HandlesMoveMarkersAndLinksClear()
    {
        var route = new GameObject("route").transform;
        var loiter = Marker<FSLoiterWaypoint>("loiter", Vector3.zero);
        loiter.transform.SetParent(route);
        Assert.Equal("route/loiter", loiter.TransformURL);

        ITrfHandleable h = loiter;
        h.SetPosition(new Vector3(1, 2, 3));
        h.SetRotation(Quaternion.Euler(0, 90, 0));
        Assert.Equal((new Vector3(1, 2, 3), new Vector3(1, 47, 3)), (loiter.transform.position, h.GetPosition()));
        Assert.True(h.GetRotation() == Quaternion.Euler(0, 90, 0));

        var wp = Marker<FSWaypointMarker>("wp", Vector3.zero);
        wp.transform.SetParent(route);
        wp.from = wp.next = wp.fallback = loiter;
        wp.SendMessage("ClearLinks");
        Assert.Equal((null, null, loiter), (wp.from, wp.next, wp.fallback));
    }
}
