/*
 * Checks that GameCore's static getters return the fields of the GameCoreStart in the scene, and
 * that without one they return null and skip the callback.
 */
using BalsaCore.Workshop;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

public class GameCoreTests : SceneTest
{
    [Fact]
    public void GettersAnswerFromTheSceneStart()
    {
        var start = new GameObject().AddComponent<GameCoreStart>();
        start.viewTransform = new GameObject().transform;
        start.playerTransform = new GameObject().transform;
        start.playerVehicleTransform = new GameObject().transform;
        start.ambienceSoundChannel = new AudioMixerGroup("amb");
        start.worldSoundChannel = new AudioMixerGroup("world");
        start.workshopInteriorPrefab = new GameObject().AddComponent<WorkshopInterior>();
        WorkshopInterior got = null;
        // The prefab comes through a callback. Here it has already run when the next line checks
        // it.
        GameCore.GetWorkshopInteriorPrefab(p => got = p);
        Assert.Same(start.workshopInteriorPrefab, got);
        Assert.Same(start.viewTransform, GameCore.GetViewTransform());
        Assert.Same(start.playerTransform, GameCore.GetPlayerTransform());
        Assert.Same(start.playerVehicleTransform, GameCore.GetPlayerVehicleTransform());
        Assert.Same(start.ambienceSoundChannel, GameCore.GetAmbientSoundChannel());
        Assert.Same(start.worldSoundChannel, GameCore.GetWorldSoundChannel());
    }

    [Fact]
    public void WithoutAnInstanceEverythingIsNull()
    {
        bool called = false;
        GameCore.GetWorkshopInteriorPrefab(p => called = true);
        Assert.False(called);
        Assert.Null(GameCore.GetViewTransform());
        Assert.Null(GameCore.GetPlayerTransform());
        Assert.Null(GameCore.GetPlayerVehicleTransform());
        Assert.Null(GameCore.GetAmbientSoundChannel());
        Assert.Null(GameCore.GetWorldSoundChannel());
        // The ground-height query also returns null when there is no instance.
        Assert.Null(GameCore.GetHeightToGroundAtWpos(Vector3.zero));
    }
}
