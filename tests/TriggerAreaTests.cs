using System.Reflection;
using BalsaCore;
using BalsaCore.Scenery;
using BalsaCore.Workshop;
using UnityEngine;
using Xunit;

public class TriggerAreaTests : SceneTest
{
    static T Area<T>() where T : Component
    {
        var go = new GameObject(typeof(T).Name);
        go.AddComponent<BoxCollider>().isTrigger = true;
        var area = go.AddComponent<T>();
        Set(area, "objectMask", (LayerMask)(1 << 8));
        return area;
    }

    static (TestPlayerObject, Collider) Player()
    {
        var go = new GameObject("Player") { layer = 8 };
        return (go.AddComponent<TestPlayerObject>(), go.AddComponent<BoxCollider>());
    }

    [Fact]
    public void BuildAreaOpensWorkshopTeleportMovesPlayer()
    {
        var (player, body) = Player();
        var build = Area<Scn_BuildArea>();
        build.workshopExterior = new GameObject("Workshop").AddComponent<WorkshopBuilding>();
        build.workshopExterior.buildAreaTrigger = build;
        build.SendMessage("OnTriggerEnter", body);
        Assert.True(build.workshopExterior.IsOpen);
        Assert.False(build.trigger.enabled);

        var teleport = Area<Scn_TeleportTrigger>();
        var to = teleport.destination = new GameObject("Dest").transform;
        to.SetPositionAndRotation(new Vector3(5, 1, -3), Quaternion.Euler(0, 90, 0));
        teleport.SendMessage("OnTriggerEnter", body);
        AssertNear(to.position, player.transform.position);
        Assert.True(to.rotation == player.transform.rotation);
        // a masked collider with no activator leaves the one inside to exit
        teleport.SendMessage("OnTriggerEnter", new GameObject("Other") { layer = 8 }.AddComponent<BoxCollider>());
        typeof(Scn_TeleportTrigger).BaseType.GetMethod("OnTriggerExit", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(teleport, new object[] { body });

        teleport.destination = null;
        Assert.False(player.OnTeleportEnter(teleport));
        AssertNear(to.position, player.transform.position);
    }

    [Fact]
    public void MaskedActivatorsEnterEntererExits()
    {
        var area = Area<Scn_AmbienceTrigger>();
        int enters = 0, exits = 0;
        area.OnAreaEnter += a => enters++;
        area.OnAreaExit += a => exits++;
        var (player, body) = Player();
        var other = new GameObject("Other") { layer = 8 }.AddComponent<BoxCollider>();
        var wing = new GameObject("Wing") { layer = 8 }.AddComponent<BoxCollider>();
        wing.transform.SetParent(player.transform);
        area.SendMessage("OnTriggerEnter", other);
        player.gameObject.layer = 0;
        area.SendMessage("OnTriggerEnter", body);
        player.gameObject.layer = 8;
        Assert.Equal(0, enters);
        area.SendMessage("OnTriggerEnter", body);
        area.SendMessage("OnTriggerEnter", wing);
        Assert.Equal(2, enters);
        area.SendMessage("OnTriggerExit", body);
        area.SendMessage("OnTriggerExit", other);
        Assert.Equal(0, exits);
        area.SendMessage("OnTriggerExit", wing);
        area.SendMessage("OnTriggerExit", wing);
        Assert.Equal(1, exits);
    }
}
