using BalsaCore.Scenery;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

public class Sound3DTests : SceneTest
{
    [Fact]
    public void RoutedToWorldChannel()
    {
        var start = new GameObject("Core").AddComponent<GameCoreStart>();
        start.worldSoundChannel = new AudioMixerGroup("World");
        var speaker = new GameObject("Speaker");
        var source = speaker.AddComponent<AudioSource>();
        speaker.AddComponent<Scn_3DSound>();
        Step();
        Assert.Same(start.worldSoundChannel, source.outputAudioMixerGroup);
    }
}
