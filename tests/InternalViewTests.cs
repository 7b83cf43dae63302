/*
 * Checks that toggling the internal view changes only the chosen materials of a skinned mesh, and
 * only while the SkinnedMeshInternalSpaceRenderer is enabled.
 */
using BalsaCore;
using UnityEngine;
using Xunit;

public class InternalViewTests : SceneTest
{
    [Fact]
    public void ToggleChangesChosenMaterialsOfEnabledRenderers()
    {
        var go = new GameObject("crew");
        var smr = go.AddComponent<SkinnedMeshRenderer>();
        smr.sharedMaterials = new[] { new Material(Shader.Find("Standard")), new Material(Shader.Find("Standard")), new Material(Shader.Find("Standard")) };
        var isr = go.AddComponent<SkinnedMeshInternalSpaceRenderer>();
        Set(isr, "SMR", smr);
        // Only material indices 0 and 2 are managed, and index 1 must stay untouched.
        Set(isr, "SMRMaterialIndices", new[] { 0, 2 });

        InternalSpaceRenderer.OnInternalViewToggle.Invoke(true);
        // Reading materials gives the renderer's per-instance copies, which is where the toggle
        // writes.
        var m = smr.materials;
        // Turning the view on sets queue 3001 and ZTest 8 (CompareFunction.Always). Turning it off
        // sets 3000 and 4 (LessEqual).
        Assert.Equal((3001, 8, 3001, 8), (m[0].renderQueue, m[0].GetInt("_ZTest"), m[2].renderQueue, m[2].GetInt("_ZTest")));
        Assert.Equal(2000, m[1].renderQueue);
        Assert.False(m[1].HasProperty("_ZTest"));
        InternalSpaceRenderer.OnInternalViewToggle.Invoke(false);
        Assert.Equal((3000, 4, 3000, 4), (m[0].renderQueue, m[0].GetInt("_ZTest"), m[2].renderQueue, m[2].GetInt("_ZTest")));

        isr.enabled = false;
        InternalSpaceRenderer.OnInternalViewToggle.Invoke(true);
        // A disabled component ignores the toggle, so the previous values remain.
        Assert.Equal((3000, 4), (m[0].renderQueue, m[0].GetInt("_ZTest")));
    }
}
