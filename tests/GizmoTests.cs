/*
 * Runs each gizmo-drawing component's OnDrawGizmos and OnDrawGizmosSelected and counts the lines
 * recorded in LineLog. For one hanging craft it also checks the endpoints and colours of
 * individual lines.
 */
using System.Collections.Generic;
using System.Linq;
using BalsaCore.Scenery;
using BalsaCore.Workshop;
using FSResources.Core;
using UnityEngine;
using Xunit;

public class GizmoTests : SceneTest
{
    static T Add<T>() where T : Component => new GameObject().AddComponent<T>();

    /// <summary>
    /// Clears the log first, so the count covers only this component's two callbacks.
    /// </summary>
    static int Drawn(Component c)
    {
        LineLog.lines.Clear();
        c.SendMessage("OnDrawGizmos");
        c.SendMessage("OnDrawGizmosSelected");
        return LineLog.lines.Count;
    }

    [Fact]
    public void EveryGizmoComponentDrawsItsLines()
    {
        var plane = Add<AttachPlane>();
        // The fields set on these components feed their gizmos, and the expected counts below
        // depend on them.
        Set(plane, "constrainedToArea", true);
        Set(plane, "dstQuad", new FSQuad(Vector3.zero, Vector3.up, Vector3.forward, Vector2.one));
        var area = Add<Scn_BuildArea>();
        Set(area, "playerSpots", new List<Transform> { new GameObject("p").transform });
        Set(area, "exitSpots", new List<Transform> { new GameObject("e").transform });
        var travel = Add<Scn_FastTravelNodeMarker>();
        Set(travel, "Settings", new Scn_FastTravelNodeMarker.PrefabData());
        var location = Add<Scn_MapLocation>();
        Set(location, "radius", 5f);
        var ambience = Add<Scn_AmbientSounds>();
        Set(ambience, "mapSize", new Vector2(100, 50));
        var node = Add<AttachNode>();
        Set(node, "type", AttachNode.NodeType.Surface);

        var drawers = new Component[]
        {
            node, plane, area, Add<Scn_BuildSurface>(), travel, location, Add<Scn_SpawnPoint>(),
            Add<Scn_WindsockMarker>(), ambience, Add<WorkshopHangingCraft>(), Add<ResourcePortNode>(),
            Add<FSWaypointMarker>(),
        };
        // Counts are in drawers order. Changing any gizmo changes its number here.
        Assert.Equal(new[] { 85, 22, 10, 69, 26, 96, 17, 35, 4, 28, 72, 16 }, drawers.Select(Drawn).ToArray());
        // Redrawn alone so that the first logged line is the node's own. A Surface node draws it
        // in cyan.
        Drawn(node);
        Assert.Equal(Color.cyan, LineLog.lines[0].color);
    }

    [Fact]
    public void HangingCraftDrawsItsBoxAtTheHangPointInWorldRotation()
    {
        var craft = Add<WorkshopHangingCraft>();
        craft.transform.SetPositionAndRotation(new Vector3(1, 5, 2), Quaternion.Euler(0, 45, 0));
        Set(craft, "hang_length", 2f);
        Set(craft, "craftRotation", Quaternion.Euler(0, 90, 0));
        Set(craft, "size", new Vector3(2, 1, 4));
        Drawn(craft);
        // The hang point is hang_length below the transform: (1, 5, 2) − (0, 2, 0).
        var pos = new Vector3(1, 3, 2);
        var l = LineLog.lines;
        Assert.Equal((new Vector3(1, 5, 2), pos, XKCDColors.DarkGrey), (l[0].start, l[0].end, l[0].color));
        Assert.Equal((pos, new Vector3(1, 3, 1), Color.red), (l[1].start, l[1].end, l[1].color));
        Assert.Equal((new Vector3(3, 3, 2), Color.blue), (l[11].end, l[11].color));
        foreach (var d in l.Skip(16).Select(x => x.start - pos))
            AssertNear(new Vector3(2, 0.5f, 1), new Vector3(Mathf.Abs(d.x), Mathf.Abs(d.y), Mathf.Abs(d.z)));
    }
}
