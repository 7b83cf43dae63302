/*
 * Tests that AudioDistanceCutoff sets the cutoff of a low-pass filter it brings along, from the
 * main camera's distance, once a main camera exists.
 */
using Assets.scripts.vfx;
using UnityEngine;
using Xunit;

public class AudioDistanceCutoffTests : SceneTest
{
    [Fact]
    public void CutoffFollowsDistanceOnceMainCameraExists()
    {
        var go = new GameObject("engine");
        var adc = go.AddComponent<AudioDistanceCutoff>();
        Set(adc, "maxDistance", 100f);
        Set(adc, "cutoffCurve", AnimationCurve.Linear(0, 0, 1, 1));
        var filter = go.GetComponent<AudioLowPassFilter>();
        var cam = new GameObject("cam").AddComponent<Camera>();
        // Camera.main requires the MainCamera tag, so until a camera has it the cutoff stays at
        // 5000.
        Step(3);
        Assert.Equal(5000f, filter.cutoffFrequency);

        cam.gameObject.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, 50);
        Step(2);
        // squared distance over squared max: (50 / 100)^2 = 0.25
        Assert.Equal(16750f, filter.cutoffFrequency, 1);
        cam.transform.position = new Vector3(0, 300, 0);
        Step();
        Assert.Equal(1000f, filter.cutoffFrequency, 1);
    }
}
