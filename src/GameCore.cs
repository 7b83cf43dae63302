/*
 * Static access point to game services that a concrete subclass supplies. The first subclass
 * constructed becomes the shared instance, and later ones leave it in place unless Instance is set
 * directly. Each static method forwards to the matching abstract method and returns null, or does
 * nothing, while no instance exists.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;
using BalsaCore.Workshop;

public abstract class GameCore
{
    protected static GameCore instance;
    
    protected abstract AudioMixerGroup OnGetAmbienceSoundChannel();
    protected abstract AudioMixerGroup OnGetWorldSoundChannel();
    protected abstract Transform OnGetViewTransform();
    protected abstract Transform OnGetPlayerTransform();
    protected abstract Transform OnGetPlayerVehicleTransform();
    protected abstract void OnGetWorkshopInteriorPrefab(Action<WorkshopInterior> onLoaded);
    public abstract float? OnGetHeightToGroundAtWpos(Vector3 wpos, float maxHeight);

    public static GameCore Instance
    {
        get { return instance; }
        set { instance = value; }
    }
    
    /// <summary>
    /// Only the first constructed instance registers itself, so constructing another one does not
    /// replace it.
    /// </summary>
    public GameCore()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public static AudioMixerGroup GetAmbientSoundChannel()
    {
        return instance?.OnGetAmbienceSoundChannel();
    }

    public static AudioMixerGroup GetWorldSoundChannel()
    {
        return instance?.OnGetWorldSoundChannel();
    }

    public static Transform GetViewTransform()
    {
        return instance?.OnGetViewTransform();
    }

    public static Transform GetPlayerTransform()
    {
        return instance?.OnGetPlayerTransform();
    }

    public static Transform GetPlayerVehicleTransform()
    {
        return instance?.OnGetPlayerVehicleTransform();
    }

    public static void GetWorkshopInteriorPrefab(Action<WorkshopInterior> onLoaded)
    {
        instance?.OnGetWorkshopInteriorPrefab(onLoaded);
    }

    /// <summary>
    /// Returns null when no instance exists or when the implementation returns null; maxHeight
    /// defaults to 1000.
    /// </summary>
    public static float? GetHeightToGroundAtWpos(Vector3 wpos, float maxHeight = 1000)
    {
        return instance?.OnGetHeightToGroundAtWpos(wpos, maxHeight);
    }
}
