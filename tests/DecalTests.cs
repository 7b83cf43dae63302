/*
 * Checks three things: a Decal takes its texture from the DecalLibrary's list, the first library
 * created stays the static instance, and blend modes map to the expected shader floats.
 */
using System;
using System.Collections.Generic;
using BalsaCore.Decals;
using UnityEngine;
using XDPaint;
using Xunit;

public class DecalTests : SceneTest
{
    [Fact]
    public void DecalTakesItsTextureFromTheLibrary()
    {
        var blank = new Texture2D(1, 1);
        var so = new[] { ScriptableObject.CreateInstance<DecalSO>(), ScriptableObject.CreateInstance<DecalSO>() };
        so[0].decal = new Texture2D(2, 2);
        so[1].decal = new Texture2D(4, 4);
        var lib = new GameObject("decals").AddComponent<DecalLibrary>();
        Set(lib, "blankTexture", blank);
        // The appended null entry makes id 2 a null slot, and id 3 lies past the end. The loop
        // below expects the blank texture for both of these and for -1.
        lib.decals = new List<DecalSO>(so) { null };
        // A second library is added on purpose. The next assertion shows it does not replace the
        // first as BaseInstance.
        new GameObject("second").AddComponent<DecalLibrary>();
        Assert.Same(lib, DecalBase.BaseInstance);
        Assert.Same(blank, DecalBase.BlankTexture);

        var first = new Decal(0, Color.red, Vector3.zero, Quaternion.identity, null, 0, 1, 0, false, Decal.Clipping.Set);
        Assert.Same(so[0].decal, Get<Texture2D>(first, "decal"));
        var d = new Decal(1, Color.red, Vector3.zero, Quaternion.identity, null, 0, 1, 0, false, Decal.Clipping.Set);
        Assert.Same(so[1].decal, Get<Texture2D>(d, "decal"));
        // A decal that uses its whole texture gets the UV rectangle (0, 0, 1, 1).
        Assert.True(Get<Vector4>(d, "decalUV") == new Vector4(0, 0, 1, 1));
        // Switching from id 1 to id 0 loads the new texture, unlike the repeated-id case further
        // down.
        d.SetDecal(0);
        Assert.Same(so[0].decal, Get<Texture2D>(d, "decal"));
        foreach (int id in new[] { 2, 3, -1 })
        {
            d.SetDecal(id);
            Assert.Same(blank, Get<Texture2D>(d, "decal"));
        }
        // the same ID does not reload
        d.SetDecal(1);
        so[1].decal = new Texture2D(1, 1);
        d.SetDecal(1);
        Assert.NotSame(so[1].decal, Get<Texture2D>(d, "decal"));
    }

    [Fact]
    public void StaticsWithoutAnInstance()
    {
        var uv = new Vector4(1, 2, 3, 4);
        // With no library in the scene, GetDecalTexture returns null and leaves the ref uv as it
        // was. BlankTexture throws instead of returning null.
        Assert.Null(DecalBase.GetDecalTexture(0, ref uv));
        Assert.True(uv == new Vector4(1, 2, 3, 4));
        Assert.Throws<NullReferenceException>(() => DecalBase.BlankTexture);
    }

    [Fact]
    public void BlendModesMapToShaderCodes()
    {
        var modes = new[] { ColorBlendingMode.Lerp, ColorBlendingMode.Usual, ColorBlendingMode.Mask, ColorBlendingMode.DarkAtBack, ColorBlendingMode.DarkAtFront };
        Assert.Equal(new[] { 0f, 1f, 2f, 3f, 4f }, Array.ConvertAll(modes, m => Decal.GetUVPaintBlendMode(m)));
        // Passing true as the second argument changes only Mask, from 2 to 3. Every other mode
        // keeps its code.
        Assert.Equal(new[] { 0f, 1f, 3f, 3f, 4f }, Array.ConvertAll(modes, m => Decal.GetUVPaintBlendMode(m, true)));
        // A value outside the enum falls back to 0, the same code as Lerp.
        Assert.Equal(0f, Decal.GetUVPaintBlendMode((ColorBlendingMode)99));
    }
}
