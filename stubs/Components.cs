// Stand-in for the Unity engine's particle, audio and physics components: their state only,
// with no simulation, sound or physics stepping. Raycasts test enabled box colliders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ParticleSystemStopBehavior { StopEmittingAndClear = 0, StopEmitting = 1 }
    public enum ParticleSystemSimulationSpace { Local = 0, World = 1, Custom = 2 }

    public class ParticleSystem : Component
    {
        float lifetimeMultiplier = 1f, speedMultiplier = 1f, rateMultiplier = 10f;
        MinMaxGradient color = new MinMaxGradient(Color.white);
        int maxParticlesValue = 1000;
        ParticleSystemSimulationSpace space = ParticleSystemSimulationSpace.Local;
        List<Particle> alive = new List<Particle>();
        bool playing, paused;

        public struct Particle { public Vector3 position; }

        public struct MinMaxGradient
        {
            public Color color;
            public MinMaxGradient(Color color) { this.color = color; }
            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
        }

        /// <summary>Module handles write straight through to their system, as the engine's do.</summary>
        public struct MainModule
        {
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) { this.ps = ps; }
            public float startLifetimeMultiplier { get => ps.lifetimeMultiplier; set => ps.lifetimeMultiplier = value; }
            public float startSpeedMultiplier { get => ps.speedMultiplier; set => ps.speedMultiplier = value; }
            public MinMaxGradient startColor { get => ps.color; set => ps.color = value; }
            public int maxParticles { get => ps.maxParticlesValue; set => ps.maxParticlesValue = value; }
            public ParticleSystemSimulationSpace simulationSpace { get => ps.space; set => ps.space = value; }
        }

        public struct EmissionModule
        {
            readonly ParticleSystem ps;
            internal EmissionModule(ParticleSystem ps) { this.ps = ps; }
            public float rateOverTimeMultiplier { get => ps.rateMultiplier; set => ps.rateMultiplier = value; }
        }

        public MainModule main => new MainModule(this);
        public EmissionModule emission => new EmissionModule(this);
        public bool isPlaying => playing;
        public bool isPaused => paused;
        public bool isStopped => !playing && !paused;

        IEnumerable<ParticleSystem> Systems(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this };

        public void Play(bool withChildren = true)
        {
            foreach (var ps in Systems(withChildren)) { ps.playing = true; ps.paused = false; }
        }

        public void Pause(bool withChildren = true)
        {
            foreach (var ps in Systems(withChildren)) if (ps.playing) { ps.playing = false; ps.paused = true; }
        }

        public void Stop(bool withChildren = true, ParticleSystemStopBehavior stopBehavior = ParticleSystemStopBehavior.StopEmitting)
        {
            foreach (var ps in Systems(withChildren))
            {
                ps.playing = ps.paused = false;
                if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear) ps.alive.Clear();
            }
        }

        public int GetParticles(Particle[] particles)
        {
            int n = Math.Min(alive.Count, particles.Length);
            alive.CopyTo(0, particles, 0, n);
            return n;
        }

        /// <summary>Emits count particles at once at the emitter, up to maxParticles.</summary>
        public void Emit(int count)
        {
            var at = space == ParticleSystemSimulationSpace.World ? transform.position : Vector3.zero;
            for (int i = 0; i < count && alive.Count < maxParticlesValue; i++) alive.Add(new Particle { position = at });
        }

        public void SetParticles(Particle[] particles, int size) => alive = particles.Take(Math.Min(size, maxParticlesValue)).ToList();
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Length, channel count and frequency are dropped here; the engine's clip reports them
        /// through samples, channels and frequency.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { objectName = name };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public float spatialBlend;
        public Audio.AudioMixerGroup outputAudioMixerGroup;
        public bool isPlaying { get; private set; }

        /// <summary>Plays only with a clip, as the engine does.</summary>
        public void Play() => isPlaying = clip != null;
        public void Stop() => isPlaying = false;

        /// <summary>A one-shot leaves the source's own clip and state alone; no sound is made here.</summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }
    }

    public class AudioLowPassFilter : Behaviour
    {
        public float cutoffFrequency = 5000f;
    }

    public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        internal virtual bool Raycast(Ray ray, float maxDistance, out RaycastHit hit)
        {
            hit = default;
            return false;
        }
    }

    /// <summary>
    /// A raycast never hits this collider here, as it keeps the base test that always misses; the
    /// engine tests against its mesh.
    /// </summary>
    public class MeshCollider : Collider { }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>Slab test in the box's local space; a ray starting inside the box misses it.</summary>
        internal override bool Raycast(Ray ray, float maxDistance, out RaycastHit hit)
        {
            hit = default;
            var toLocal = transform.worldToLocalMatrix;
            var o = toLocal.MultiplyPoint3x4(ray.origin);
            var d = toLocal.MultiplyVector(ray.direction);
            float[] origin = { o.x, o.y, o.z }, dir = { d.x, d.y, d.z };
            float[] min = { center.x - size.x / 2, center.y - size.y / 2, center.z - size.z / 2 };
            float[] max = { center.x + size.x / 2, center.y + size.y / 2, center.z + size.z / 2 };
            float tEnter = float.NegativeInfinity, tExit = float.PositiveInfinity;
            int enterAxis = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(dir[i]) < 1e-12f)
                {
                    if (origin[i] < min[i] || origin[i] > max[i]) return false;
                    continue;
                }
                float t0 = (min[i] - origin[i]) / dir[i], t1 = (max[i] - origin[i]) / dir[i];
                if (t0 > t1) (t0, t1) = (t1, t0);
                if (t0 > tEnter) { tEnter = t0; enterAxis = i; }
                tExit = Mathf.Min(tExit, t1);
            }
            if (tEnter > tExit || tEnter < 0 || tEnter > maxDistance) return false;
            var localNormal = Vector3.zero;
            if (enterAxis == 0) localNormal.x = -Mathf.Sign(dir[0]);
            else if (enterAxis == 1) localNormal.y = -Mathf.Sign(dir[1]);
            else localNormal.z = -Mathf.Sign(dir[2]);
            hit = new RaycastHit
            {
                point = ray.origin + ray.direction * tEnter,
                normal = transform.TransformDirection(localNormal),
                distance = tEnter
            };
            return true;
        }
    }

    /// <summary>
    /// No members here: no mass, velocity or forces, which the engine's rigidbody has.
    /// </summary>
    public class Rigidbody : Component { }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public static bool queriesHitTriggers = true;

        /// <summary>The nearest hit among enabled colliders on active objects on the mask's layers.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity,
            int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            bool triggers = queryTriggerInteraction == QueryTriggerInteraction.Collide
                || (queryTriggerInteraction == QueryTriggerInteraction.UseGlobal && queriesHitTriggers);
            var ray = new Ray(origin, direction);
            hitInfo = default;
            bool any = false;
            foreach (var c in Object.FindObjectsOfType<Collider>())
                if (c.enabled && (triggers || !c.isTrigger) && ((1 << c.gameObject.layer) & layerMask) != 0
                    && c.Raycast(ray, maxDistance, out var hit) && (!any || hit.distance < hitInfo.distance))
                {
                    hitInfo = hit;
                    any = true;
                }
            return any;
        }
    }
}

namespace UnityEngine.Audio
{
    /// <summary>A mixer channel; the stand-in only tells one from another.</summary>
    public class AudioMixerGroup : Object
    {
        public AudioMixerGroup(string name = "Master") { objectName = name; }
    }
}
