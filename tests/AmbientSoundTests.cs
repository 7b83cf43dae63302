/*
 * Tests for the ambience channels. A channel's level comes from a colour map sampled under the
 * view, from an altitude curve above sea level, or from the trigger tags the player is inside.
 * Each level is read back from the channel and from its AudioSource after stepping the scene.
 * Channels are built from name and value pairs rather than constructor arguments.
 */
using System.Collections.Generic;
using BalsaCore;
using BalsaCore.Scenery;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;
using Channel = BalsaCore.Scenery.Scn_AmbientSounds.AmbientSoundChannel;

public class AmbientSoundTests : SceneTest
{
    static Channel Ch(params object[] fields)
    {
        var c = new Channel();
        // Every channel gets a short looping clip first, so a later pair can still replace it.
        Set(c, "clip", AudioClip.Create("loop", 100, 1, 100, false));
        for (int i = 0; i < fields.Length; i += 2) Set(c, (string)fields[i], fields[i + 1]);
        return c;
    }

    [Fact]
    public void ChannelsFollowMapAltitudeAndTrigger()
    {
        var start = new GameObject("Core").AddComponent<GameCoreStart>();
        var view = start.viewTransform = new GameObject("View").transform;
        var group = start.ambienceSoundChannel = new AudioMixerGroup("Ambience");
        new GameObject("Settings").AddComponent<ScenerySettings>().SeaLevel = 10;
        var map = new Texture2D(2, 2) { wrapMode = TextureWrapMode.Clamp };
        map.SetPixel(0, 0, Color.red);
        map.SetPixel(1, 0, Color.green);
        // With offset -2000 and size 4000, x = z = -1000 lies a quarter of the way across the
        // area, which is the centre of texel 0 of the 2-wide map. The sample is therefore pure
        // red: weight 0.5 × 1 × volume 0.8 = 0.4.
        var fromMap = Ch("useMap", true, "mapChannelWeights", new Vector4(0.5f, 1, 0, 0), "volume", 0.8f);
        // The view height of 60 minus sea level 10 gives 50, halfway along the 0 to 100 curve, so
        // the level is 0.5.
        var alt = Ch("useAltitudeCurve", true, "altitudeVolumeCurve", new AnimationCurve(new Keyframe(0, 0), new Keyframe(100, 1)));
        // A dampening factor of 0 silences this channel while the player is outside the
        // cave-tagged area.
        var cave = Ch("useTriggers", true, "triggerTag", "cave", "triggerDampeningFactor", 0f);
        var sounds = new GameObject("Ambience").AddComponent<Scn_AmbientSounds>();
        Set(sounds, "channels", new List<Channel> { fromMap, alt, cave });
        Set(sounds, "map", map);
        Set(sounds, "mapSize", new Vector2(4000, 4000));
        Set(sounds, "mapOffset", new Vector2(-2000, -2000));
        var area = new GameObject("Cave").AddComponent<Scn_AmbienceTrigger>();
        area.channelTag = "cave";
        Set(area, "objectMask", (LayerMask)(1 << 8));
        var player = new GameObject("Player") { layer = 8 };
        var body = player.AddComponent<BoxCollider>();
        player.AddComponent<TestPlayerObject>();
        view.position = new Vector3(-1000, 60, -1000);

        Step();
        var src = sounds.GetComponents<AudioSource>();
        Assert.All(src, s => Assert.True(s.loop && s.spatialBlend == 0 && s.outputAudioMixerGroup == group));
        Assert.Equal(new[] { 0.4f, 0.5f, 0f }, new[] { fromMap.level, alt.level, cave.level });
        Assert.Equal(0.4 * 0.04, src[0].volume, 5);
        Assert.True(src[0].isPlaying && src[1].isPlaying && !src[2].isPlaying);

        view.position = new Vector3(1000, 60, -1000);
        area.SendMessage("OnTriggerEnter", body);
        // Neither level has moved after 20 steps, but both have by 26. By then x = 1000 samples
        // texel 1, which is green, giving 1 × 0.8 = 0.8, and the cave channel is at its full
        // volume of 1.
        Step(20);
        Assert.Equal(new[] { 0.4f, 0f }, new[] { fromMap.level, cave.level });
        Step(6);
        Assert.Equal(new[] { 0.8f, 1f }, new[] { fromMap.level, cave.level });
        Assert.True(src[2].isPlaying);
        area.SendMessage("OnTriggerExit", body);
        Step(26);
        // After the player leaves, the level drops to 0 and the source stops, but its volume is
        // left above 0.1 rather than taken down to zero.
        Assert.True(cave.level == 0 && !src[2].isPlaying && src[2].volume > 0.1f);
    }

    [Fact]
    public void LevelWeightsClampAndTriggerSide()
    {
        var none = new List<string>();
        var map = Ch("useMap", true, "mapChannelWeights", new Vector4(0.1f, 0.2f, 0.3f, 0.4f));
        // The weights are dotted with the colour's r, g, b and a: 0.1×1 + 0.2×0.5 + 0.3×0.25 +
        // 0.4×0.125 = 0.325.
        Assert.Equal(0.325, map.GetAmbienceLevel(0, new Color(1, 0.5f, 0.25f, 0.125f), none), 5);
        var outside = Ch("useTriggers", true, "triggerTag", "cave", "triggerDampeningFactor", 0.25f, "soundInsideTrigger", false, "volume", 0.8f);
        // With soundInsideTrigger false, the dampening applies inside the tagged area (0.8 × 0.25
        // = 0.2), while outside the full 0.8 is heard.
        Assert.Equal(0.2, outside.GetAmbienceLevel(0, Color.clear, new List<string> { "cave" }), 5);
        Assert.Equal(0.8, outside.GetAmbienceLevel(0, Color.clear, none), 5);
    }

    [Fact]
    public void DuplicateThrows()
    {
        var first = new GameObject("A").AddComponent<Scn_AmbientSounds>();
        var second = new GameObject("B").AddComponent<Scn_AmbientSounds>();
        Assert.Same(first, Scn_AmbientSounds.Instance);
        // Awake is private, so it is reached by reflection. Invoke wraps whatever Awake throws in
        // TargetInvocationException, which is why any exception type is accepted.
        Assert.ThrowsAny<System.Exception>(() => typeof(Scn_AmbientSounds).GetMethod("Awake", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(second, null));
    }
}
