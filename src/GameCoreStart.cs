using System;
using UnityEngine;
using UnityEngine.Audio;
using BalsaCore.Workshop;

/// <summary>
/// Scene component that starts the program's GameCore: on Awake it becomes GameCore.Instance,
/// answering from the transforms, mixer channels and prefab set on it in the inspector.
/// </summary>
public class GameCoreStart : MonoBehaviour
{
    public Transform viewTransform;
    public Transform playerTransform;
    public Transform playerVehicleTransform;
    public AudioMixerGroup ambienceSoundChannel;
    public AudioMixerGroup worldSoundChannel;
    public WorkshopInterior workshopInteriorPrefab;

    protected void Awake()
    {
        GameCore.Instance = new SceneGameCore(this);
    }

    protected class SceneGameCore : GameCore
    {
        protected readonly GameCoreStart start;

        public SceneGameCore(GameCoreStart start)
        {
            this.start = start;
        }

        protected override AudioMixerGroup OnGetAmbienceSoundChannel() => start.ambienceSoundChannel;
        protected override AudioMixerGroup OnGetWorldSoundChannel() => start.worldSoundChannel;
        protected override Transform OnGetViewTransform() => start.viewTransform;
        protected override Transform OnGetPlayerTransform() => start.playerTransform;
        protected override Transform OnGetPlayerVehicleTransform() => start.playerVehicleTransform;
        protected override void OnGetWorkshopInteriorPrefab(Action<WorkshopInterior> onLoaded) => onLoaded(start.workshopInteriorPrefab);

        /// <summary>
        /// Casts down on the scenery layer; null when no scenery lies within maxHeight.
        /// </summary>
        public override float? OnGetHeightToGroundAtWpos(Vector3 wpos, float maxHeight)
        {
            if (Physics.Raycast(wpos, Vector3.down, out var hit, maxHeight, BalsaLayers.scenery.BitMask(), QueryTriggerInteraction.Ignore))
                return hit.distance;
            return null;
        }
    }
}
