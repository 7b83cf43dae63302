/*
 * Drives the effect components FXAudio, FXAudioMulti, FXLight, FXMaterialColour, FXParticle and
 * FXAudioFMod. Each is loaded with inspector-style fields, then given intensity, enable and burst
 * calls, and the test reads back the Unity components they control. Where a curve is used,
 * intensity 0.5 becomes 0.25 before scaling into a min–max range. Without the curve, intensity is
 * applied linearly.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.scripts.vfx;
using BalsaCore.Sim.FloatingOriginBehaviours;
using UnityEngine;
using Xunit;

public class EffectsTests : SceneTest
{
    // Loads like a scene: fields are set before Awake and OnEnable run.
    static T Load<T>(GameObject go, params object[] fields) where T : Component
    {
        // Unity defers Awake and OnEnable of a component added to an inactive object until the
        // object is activated, so the Set calls run first.
        go.SetActive(false);
        var c = go.AddComponent<T>();
        // fields alternates name and value. An odd count indexes past the end at the last name.
        for (int i = 0; i < fields.Length; i += 2) Set(c, (string)fields[i], fields[i + 1]);
        go.SetActive(true);
        return c;
    }

    /// <summary>
    /// Creates a one-second clip: 10 samples, one channel, 10 Hz, not streamed.
    /// </summary>
    static AudioClip Clip(string n) => AudioClip.Create(n, 10, 1, 10, false);

    [Fact]
    public void AudioAndLightFollowIntensityEnableAndBurst()
    {
        var go = new GameObject("fx");
        var src = go.AddComponent<AudioSource>();
        var light = go.AddComponent<Light>();
        var clip = Clip("c");
        var fx = Load<FXAudio>(go, "pitch", new Vector2(1, 2), "volume", new Vector2(0, 1), "burstPitch", 3f,
            "burstVolume", 0.5f, "audioClip", clip, "useIntensityCurve", true);
        fx.SetIntensity(0.5f);
        Assert.Equal(0.5f, fx.Intensity);
        // Intensity keeps the raw 0.5, but the curve turns it into 0.25. Pitch is 1 + 0.25 × (2 −
        // 1) = 1.25 and volume is 0 + 0.25 × 1 = 0.25.
        Assert.Equal(1.25f, src.pitch, 4);
        Assert.Equal(0.25f, src.volume, 4);
        fx.SetEnabled(true);
        Assert.True(src.isPlaying && src.clip == clip && fx.IsEnabled);
        fx.Burst();
        // Burst sets burstPitch and burstVolume as they are, ignoring the ranges.
        Assert.Equal((3f, 0.5f), (src.pitch, src.volume));
        fx.SetEnabled(false);
        Assert.False(src.isPlaying);

        // FXLight without the curve is linear. Intensity 0.3 gives 0.3 × 10 = 3 and a colour 0.3
        // of the way from black to white.
        var fl = Load<FXLight>(go, "lightIntensity", new Vector2(0, 10), "colorMin", Color.black, "colorMax", Color.white);
        fl.SetIntensity(0.3f);
        Assert.Equal(3f, light.intensity, 4);
        Assert.True(light.color == new Color(0.3f, 0.3f, 0.3f));
        fl.SetEnabled(false);
        Assert.False(light.enabled);
    }

    [Fact]
    public void AudioMultiPlaysClipsInSequenceOrAtRandom()
    {
        var clips = new[] { Clip("a"), Clip("b"), Clip("c") };
        var go = new GameObject("fx");
        var src = go.AddComponent<AudioSource>();
        var fx = Load<FXAudioMulti>(go, "audioClips", clips);
        var played = new List<AudioClip>();
        // Each enable moves on one clip before playing, so the sequence starts at index 1 and
        // wraps from 2 back to 0.
        for (int i = 0; i < 4; i++) { fx.SetEnabled(true); played.Add(src.clip); }
        Assert.Equal(new[] { clips[1], clips[2], clips[0], clips[1] }, played);
        Set(fx, "randomizeSequence", true);
        // The fixed seed makes the random picks repeatable, and over 30 plays all three clips come
        // up.
        Random.InitState(3);
        played.Clear();
        for (int i = 0; i < 30; i++) { fx.SetEnabled(true); played.Add(src.clip); }
        Assert.Equal(3, played.Distinct().Count());
    }

    [Fact]
    public void MaterialColourCapturesSetsAndReverts()
    {
        var go = new GameObject("fx");
        var r = go.AddComponent<MeshRenderer>();
        var asset = new Material(Shader.Find("Standard")) { color = Color.red };
        r.sharedMaterial = asset;
        var grad = new Gradient();
        grad.SetKeys(new[] { new GradientColorKey(Color.black, 0), new GradientColorKey(Color.white, 1) },
            new[] { new GradientAlphaKey(1, 0), new GradientAlphaKey(1, 1) });
        var gradients = new[] { new FXMaterialColour.MaterialGradient { gradient = grad },
            new FXMaterialColour.MaterialGradient { colourPropName = "_None", gradient = grad } };
        var fx = Load<FXMaterialColour>(go, "renderer", r, "colourGradients", gradients);
        // The first gradient sets no property name, so it uses the default colour property. The
        // colour captured at load is the asset's red.
        Assert.True(gradients[0].c0 == Color.red);
        fx.SetIntensity(0.5f);
        // Reading r.material works on the renderer's own instance. The asset stays red and the
        // property missing from the shader is not added.
        Assert.True(r.material.color == new Color(0.5f, 0.5f, 0.5f));
        Assert.True(asset.color == Color.red);
        Assert.False(r.material.HasProperty("_None"));
        fx.Revert();
        Assert.True(r.material.color == Color.red);
        fx.SetIntensity(1f);
        // After Revert, a later SetIntensity leaves the reverted red in place instead of applying
        // white.
        Assert.True(r.material.color == Color.red);

        // in edit mode the shared material is edited when the inspector changes
        UnityEditor.EditorApplication.isPlaying = false;
        var shared = new Material(Shader.Find("Standard")) { color = Color.red };
        r.sharedMaterial = shared;
        Set(fx, "_intensity", 1f);
        go.SendMessage("OnValidate");
        // In edit mode, OnValidate writes gradient(1), which is white, straight into the shared
        // material.
        Assert.True(shared.color == Color.white);
        go.SendMessage("OnValidate");
        // A second OnValidate before Revert still lets Revert restore the red that was there
        // before the first edit.
        fx.Revert();
        Assert.True(shared.color == Color.red);
    }

    [Fact]
    public void ParticleControlsSystemFromIntensity()
    {
        var go = new GameObject("fx");
        var ps = go.AddComponent<ParticleSystem>();
        var fx = Load<FXParticle>(go, "emission", new Vector2(0, 100), "lifetime", new Vector2(1, 3),
            "speed", new Vector2(2, 4), "colorMin", Color.black, "colorMax", Color.white);
        // Loading FXParticle links a FloatingParticleFX on the same object to this system.
        Assert.Same(ps, go.GetComponent<FloatingParticleFX>().pfx);
        Assert.True(ps.isStopped);
        // Before any intensity is set, the system is stopped with an emission rate of 0.
        Assert.Equal(0f, ps.emission.rateOverTimeMultiplier);
        fx.SetIntensity(0.5f);
        Assert.True(ps.isPlaying);
        // The values scale linearly at 0.5: emission 0..100 gives 50, lifetime 1..3 gives 2, and
        // speed 2..4 gives 3.
        Assert.Equal((50f, 2f, 3f), (ps.emission.rateOverTimeMultiplier, ps.main.startLifetimeMultiplier, ps.main.startSpeedMultiplier));
        Assert.True(ps.main.startColor.color == new Color(0.5f, 0.5f, 0.5f));
        fx.SetIntensity(0f);
        Assert.True(ps.isStopped);

        // the intensity a scene loads with reaches the system through the curve too
        var curved = new GameObject("curved").AddComponent<ParticleSystem>();
        Load<FXParticle>(curved.gameObject, "emission", new Vector2(0, 100), "_intensity", 0.5f, "useIntensityCurve", true);
        // The curve turns the loaded 0.5 into 0.25, so emission is 25.
        Assert.Equal(25f, curved.emission.rateOverTimeMultiplier, 3);
    }

    [Fact]
    public void ParticleEnableJitterAndEditMode()
    {
        var go = new GameObject("fx");
        var ps = go.AddComponent<ParticleSystem>();
        // With controlEmission off, intensity alone does not start the system; only SetEnabled
        // does. pauseOnFXDisabled makes disabling pause the system rather than stop it.
        var fx = Load<FXParticle>(go, "emission", new Vector2(0, 100), "controlEmission", false, "pauseOnFXDisabled", true);
        fx.SetIntensity(1f);
        Assert.True(ps.isStopped);
        fx.SetEnabled(true);
        Assert.True(ps.isPlaying);
        fx.SetEnabled(false);
        Assert.True(ps.isPaused);
        Set(fx, "pauseOnFXDisabled", false);
        fx.SetEnabled(true);
        fx.SetEnabled(false);
        Assert.True(ps.isStopped);

        Set(fx, "controlEmission", true);
        Set(fx, "randomIntensityJitter", 0.4f);
        Random.InitState(1);
        fx.SetIntensity(0.5f);
        float rate = ps.emission.rateOverTimeMultiplier;
        // The test accepts 30 to 70, which is 50 plus or minus 0.2 of the 0..100 range, and the
        // seed keeps the rate off exactly 50.
        Assert.InRange(rate, 30f, 70f);
        Assert.NotEqual(50f, rate);
        fx.SetIntensity(0f);
        // Zero intensity gives exactly 0 and stops the system, despite the jitter.
        Assert.Equal(0f, ps.emission.rateOverTimeMultiplier);
        Assert.True(ps.isStopped);
        UnityEditor.EditorApplication.isPlaying = false;
        fx.SetIntensity(0.5f);
        // In edit mode the rate follows intensity without jitter, giving exactly 50, but the
        // system is not started.
        Assert.Equal(50f, ps.emission.rateOverTimeMultiplier);
        Assert.True(ps.isStopped);
    }

    [Fact]
    public void FModSetsParamsAndPlaysOnce()
    {
        var go = new GameObject("fx");
        var em = go.AddComponent<FMODUnity.StudioEventEmitter>();
        var ps = new List<FXAudioFMod.FXParam> { new FXAudioFMod.FXParam { name = "rpm" }, new FXAudioFMod.FXParam { name = "load" } };
        var fx = Load<FXAudioFMod>(go, "fxParams", ps);
        fx.SetIntensity(0.4f);
        // Every named parameter gets the raw intensity, in list order.
        Assert.Equal(new[] { ("rpm", 0.4f), ("load", 0.4f) }, em.Params.Select(p => (p.Name, p.Value)));
        fx.SetEnabled(true);
        Assert.True(em.IsPlaying());
        fx.SetEnabled(false);
        Assert.False(em.IsPlaying());
        // Burst plays even after SetEnabled(false). Disabling the component itself stops playback.
        fx.Burst();
        Assert.True(em.IsPlaying());
        fx.enabled = false;
        Assert.False(em.IsPlaying());
    }
}
