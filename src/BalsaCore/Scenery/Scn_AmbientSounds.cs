/*
 * Drives looping, non-spatial ambient sounds whose volume follows where the viewer is. Awake
 * claims the singleton, and Start gives each channel its own muted AudioSource.
 * Scn_AmbienceTrigger instances add or remove their tag in activeTriggerAreas through registered
 * handlers. Every updateInterval seconds, LateUpdate reads the view's absolute position, samples
 * the colour map there and measures the height above ScenerySettings sea level; each channel then
 * sets a target level and starts or stops its source. Every frame, source volumes ease toward
 * those targets, which smooths the stepwise updates.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BalsaCore.Scenery
{
    public class Scn_AmbientSounds : MonoBehaviour
    {
        protected static Scn_AmbientSounds instance;
        /// <summary>
        /// The public setter lets other code replace or clear the singleton, bypassing the
        /// duplicate check in Awake.
        /// </summary>
        public static Scn_AmbientSounds Instance 
        {
            get { return instance; }
            set { instance = value; }
        }

        [System.Serializable]
        public class AmbientSoundChannel
        {
            [SerializeField]
            protected AudioClip clip;

            [SerializeField]
            [Range(0f, 1f)]
            protected float volume = 1f;

            [SerializeField]
            protected AudioSource audioSource;

            [SerializeField]
            protected bool useMap;

            [SerializeField]
            protected Vector4 mapChannelWeights;

            [SerializeField]
            protected bool useAltitudeCurve;

            [SerializeField]
            protected AnimationCurve altitudeVolumeCurve;

            [SerializeField]
            protected bool useTriggers;

            [SerializeField]
            protected string triggerTag;

            [SerializeField]
            [Range(0f, 1f)]
            protected float triggerDampeningFactor;

            [SerializeField]
            protected bool soundInsideTrigger = true;

            protected bool isInTrigger = false;

            public void Init(GameObject audioSourceHost)
            {
                // AddComponent replaces any AudioSource assigned in the inspector, so several
                // channels put several sources on the same host object.
                audioSource = audioSourceHost.AddComponent<AudioSource>();
                audioSource.clip = clip;
                audioSource.outputAudioMixerGroup = GameCore.GetAmbientSoundChannel();
                audioSource.loop = true;
                audioSource.volume = 0f; //start muted
                // A spatialBlend of 0 makes the source fully 2D, so the host's position does not
                // affect what is heard.
                audioSource.spatialBlend = 0f;
            }

            public void Terminate()
            {
                Destroy(audioSource);
            }

            /// <summary>
            /// The target volume, written by SetAmbienceLevel on each timed update and approached
            /// by LerpLevel every frame.
            /// </summary>
            public float level;

            /// <summary>
            /// The factors multiply, so any zero silences the channel. Example: volume 0.8 with map
            /// colour (0.5, 0, 0, 0) and weights (1, 0, 0, 0) gives 0.4. Standing inside the tagged
            /// trigger with soundInsideTrigger false and dampening 0.25 gives 0.1. An altitude
            /// curve value of 0.5 then gives 0.05.
            /// </summary>
            public float GetAmbienceLevel(double altitude, Color mapValue, List<string> triggerAreas)
            {
                float volumeFactor = volume;

                //first calculate from map
                if (useMap)
                {
                    // The weighted sum is clamped to 0..1. With no map the sample is Color.clear,
                    // so an enabled map factor becomes zero.
                    volumeFactor *= Mathf.Clamp01
                    (
                            mapValue.r * mapChannelWeights.x
                        + mapValue.g * mapChannelWeights.y
                        + mapValue.b * mapChannelWeights.z
                        + mapValue.a * mapChannelWeights.w 
                    );
                }
                                     
                //then calculate from triggers
                if(useTriggers && !string.IsNullOrEmpty(triggerTag))
                {
                    // Contains compares whole strings, so a trigger's channelTag must equal
                    // triggerTag exactly.
                    isInTrigger = triggerAreas.Contains(triggerTag);

                    // Dampening applies whenever the trigger state differs from
                    // soundInsideTrigger: outside when the sound belongs inside, or inside when it
                    // belongs outside.
                    if ((isInTrigger && !soundInsideTrigger) || (!isInTrigger && soundInsideTrigger))
                        volumeFactor *= triggerDampeningFactor;
                }

                //then calculate from altitude
                if (useAltitudeCurve)
                {
                    volumeFactor *= altitudeVolumeCurve.Evaluate((float)altitude);
                }

                //finally return value
                return volumeFactor;
            }

            public void SetAmbienceLevel(double altitude, Color mapColor, List<string> activeTriggerAreas)
            {
                level = GetAmbienceLevel(altitude, mapColor, activeTriggerAreas);

                // A level of zero or below stops the source at once, without waiting for LerpLevel
                // to fade it. With a null source, the ?. comparisons are false and nothing
                // happens.
                if (level > 0)
                {
                    if (audioSource?.isPlaying == false)
                    {
                        audioSource.Play();
                    }
                }
                else
                {
                    if (audioSource?.isPlaying == true)
                    {
                        audioSource.Stop();
                    }
                }
            }

            public void LerpLevel(float responsiveness)
            {
                // Each frame closes a fraction of the remaining gap equal to responsiveness ×
                // deltaTime. At responsiveness 2 and 60 fps that is about 0.033, and Mathf.Lerp
                // clamps the fraction at 1 on long frames.
                if(audioSource != null)
                audioSource.volume = Mathf.Lerp(audioSource.volume, level, responsiveness * Time.deltaTime);
            }
        }

        [SerializeField]
        protected List<AmbientSoundChannel> channels;

        [SerializeField]
        protected Texture2D map;

        [SerializeField]
        protected Vector2 mapSize, mapOffset;

        [SerializeField]
        protected List<string> activeTriggerAreas = new List<string>();

        [SerializeField]
        protected float updateInterval = 0.5f;

        //used to interpolate between somewhat discrete volume changes triggered by map sampling and trigger entry/exits
        [SerializeField]
        protected float responsiveness = 2f;

        /// <summary>
        /// Time of the next channel update. Because it starts at zero, the first LateUpdate after
        /// time begins runs an update.
        /// </summary>
        protected float tUpdate;

        protected void Awake()
        {
            if(instance != null)
            {
                // Unlike ScenerySettings, a second instance throws instead of removing itself, and
                // the first stays registered.
                throw new System.Exception("[Scn_AmbientSounds]: An instance of this singleton type already exists!");
            }

            instance = this;
        }

        protected void OnDrawGizmosSelected()
        {
            // The quad is centred at mapOffset plus half of mapSize. It covers X from mapOffset.x
            // to mapOffset.x + mapSize.x, and Z likewise, matching the rectangle AbsPosToUV maps
            // to 0..1.
            GizmoDrawUtil.DrawQuad(new Vector3(mapSize.x * 0.5f + mapOffset.x, 0f, mapSize.y * 0.5f + mapOffset.y), Vector3.up, Vector3.forward, mapSize, Color.cyan);
        }

        public void RegisterTrigger(Scn_AmbienceTrigger ambienceTrigger)
        {
            ambienceTrigger.OnAreaEnter += AmbienceTrigger_OnAreaEnter;
            ambienceTrigger.OnAreaExit += AmbienceTrigger_OnAreaExit;
        }

        public void UnregisterTrigger(Scn_AmbienceTrigger ambienceTrigger)
        {
            ambienceTrigger.OnAreaEnter -= AmbienceTrigger_OnAreaEnter;
            ambienceTrigger.OnAreaExit -= AmbienceTrigger_OnAreaExit;
        }

        private void AmbienceTrigger_OnAreaEnter(Scn_AmbienceTrigger at)
        {
            // Each enter event adds one entry, so overlapping triggers with the same tag add
            // duplicates. Remove drops one copy per exit, so the tag stays active until every such
            // trigger is left.
            activeTriggerAreas.Add(at.channelTag);
        }
        private void AmbienceTrigger_OnAreaExit(Scn_AmbienceTrigger at)
        {
            activeTriggerAreas.Remove(at.channelTag);
        }

        protected void Start()
        {
            foreach(AmbientSoundChannel c in channels)
            {
                c.Init(gameObject);
            }
        }

        [ContextMenu("TestMapSampling")]
        protected void TestMapSampling()
        {
            Color c_NW = SampleMapAtApos(new Vector3(-1000, 0, 1000));
            Debug.Log($"[Scn_AmbientSounds]: map <color=red>NW</color>: <color={XKCDColors.ColorTranslator.ToHex(c_NW)}>##</color>" );
            DebugDrawUtil.DrawArrow(new Vector3(-1000, 0, 1000), Vector3.down * 100, c_NW);

            Color c_NE = SampleMapAtApos(new Vector3(1000, 0, 1000));
            Debug.Log($"[Scn_AmbientSounds]: map <color=green>NE</color>: <color={XKCDColors.ColorTranslator.ToHex(c_NE)}>##</color>");
            DebugDrawUtil.DrawArrow(new Vector3(1000, 0, 1000), Vector3.down * 100, c_NE);

            Color c_SW = SampleMapAtApos(new Vector3(-1000, 0, -1000));
            Debug.Log($"[Scn_AmbientSounds]: map <color=blue>SW</color>: <color={XKCDColors.ColorTranslator.ToHex(c_SW)}>##</color>");
            DebugDrawUtil.DrawArrow(new Vector3(-1000, 0, -1000), Vector3.down * 100, c_SW);

            Color c_SE = SampleMapAtApos(new Vector3(1000, 0, -1000));
            Debug.Log($"[Scn_AmbientSounds]: map <color=black>SE</color>: <color={XKCDColors.ColorTranslator.ToHex(c_SE)}>##</color>");
            DebugDrawUtil.DrawArrow(new Vector3(1000, 0, -1000), Vector3.down * 100, c_SE);

            Color c_NW2 = SampleMapAtApos(new Vector3(-500, 0, 500));
            Debug.Log($"[Scn_AmbientSounds]: map <color=cyan>NW</color>: <color={XKCDColors.ColorTranslator.ToHex(c_NW2)}>##</color>");
            DebugDrawUtil.DrawArrow(new Vector3(-500, 0, 500), Vector3.down * 100, c_NW2);

            Color c_NE2 = SampleMapAtApos(new Vector3(500, 0, 500));
            Debug.Log($"[Scn_AmbientSounds]: map <color=magenta>NE</color>: <color={XKCDColors.ColorTranslator.ToHex(c_NE2)}>##</color>");
            DebugDrawUtil.DrawArrow(new Vector3(500, 0, 500), Vector3.down * 100, c_NE2);

            Color c_SW2 = SampleMapAtApos(new Vector3(-500, 0, -500));
            Debug.Log($"[Scn_AmbientSounds]: map <color=yellow>SW</color>: <color={XKCDColors.ColorTranslator.ToHex(c_SW2)}>##</color>");
            DebugDrawUtil.DrawArrow(new Vector3(-500, 0, -500), Vector3.down * 100, c_SW2);

            Color c_SE2 = SampleMapAtApos(new Vector3(500, 0, -500));
            Debug.Log($"[Scn_AmbientSounds]: map <color=white>SE</color>: <color={XKCDColors.ColorTranslator.ToHex(c_SE2)}>##</color>");
            DebugDrawUtil.DrawArrow(new Vector3(500, 0, -500), Vector3.down * 100, c_SE2);
            
        }

        protected Color SampleMapAtApos(Vector3d apos)
        {
            if (map == null)
                return Color.clear;

            Vector2 uv = AbsPosToUV(apos, mapSize, mapOffset);
            return map.GetPixelBilinear(uv.x, uv.y);
        }

        protected Vector2 AbsPosToUV(Vector3d apos, Vector2 mapSize, Vector2 mapBLoffset)
        {
            // Example: with mapOffset (-2000, -2000) and mapSize (4000, 4000), position (1000, 0,
            // -1000) maps to uv (0.75, 0.25). Positions outside the rectangle give uv values
            // outside 0..1, which GetPixelBilinear resolves through the texture's wrap mode.
            return new Vector2((float)((apos.x - mapBLoffset.x) / mapSize.x), (float)((apos.z - mapBLoffset.y) / mapSize.y));
        }

        protected void LateUpdate()
        {
            if(Time.time > tUpdate)
            {
                UpdateChannels();
                tUpdate = Time.time + updateInterval;
            }

            LerpChannels();
        }

        protected void UpdateChannels()
        {
            //first, find the position of the player
            Transform viewTF = GameCore.GetViewTransform();

            // With no view transform the update is skipped; channels keep their previous targets
            // and keep easing toward them.
            if(viewTF == null)
            {
                return;
            }
            
            // The map sample and the altitude use the absolute position from FloatingOrigin, not
            // the raw transform position.
            Vector3d apos = FloatingOrigin.GetAbsoluteWPos(viewTF.position);

            Color mapColor = SampleMapAtApos(apos);

            // A ScenerySettings instance must exist in the scene. Its float SeaLevel widens to
            // double here.
            double relativeAltitude = apos.y - ScenerySettings.Instance.SeaLevel;

            for(int i=0; i<channels.Count; i++)
            {
                channels[i].SetAmbienceLevel(relativeAltitude, mapColor, activeTriggerAreas);
            }
        }

        protected void LerpChannels()
        {
            for (int i = 0; i < channels.Count; i++)
            {
                channels[i].LerpLevel(responsiveness);
            }
        }
    }
}
