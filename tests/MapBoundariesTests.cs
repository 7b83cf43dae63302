/*
 * Tests Scn_MapBoundaries, which samples a 2×2 boundary texture at absolute positions through the
 * floating origin and turns the masked channel value into a player or vehicle threshold level. It
 * also tests the sampler's preview quad, whose position and scale mirror mapOffset and mapSize
 * both ways.
 */
using BalsaCore;
using BalsaCore.Scenery;
using UnityEngine;
using Xunit;
using Level = BalsaCore.Scenery.Scn_MapBoundaries.Threshold.Level;

public class MapBoundariesTests : SceneTest
{
    // The default map, 100 wide at (-50, -50): texel centres SW (-25, -25), SE (25, -25), NW (-25, 25).
    static Scn_MapBoundaries Boundaries()
    {
        var map = new Texture2D(2, 2) { wrapMode = TextureWrapMode.Clamp };
        map.SetPixel(0, 0, new Color(0.95f, 0, 0.05f, 0));
        map.SetPixel(1, 0, new Color(0.5f, 0, 0.9f, 0));
        map.SetPixel(0, 1, new Color(0.1f, 0, 0.95f, 0));
        var b = new GameObject("Boundaries").AddComponent<Scn_MapBoundaries>();
        b.map = map;
        return b;
    }

    [Fact]
    public void PlayerAndVehicleLevelsAtAbsolutePositions()
    {
        // Origin (1000, 0, 500) maps the scene position (-1025, -525) to the absolute position
        // (-25, -25), which is the SW texel.
        Set(new GameObject("Origin").AddComponent<FloatingOrigin>(), "_origin", new Vector3d(1000, 0, 500));
        Boundaries();
        Level P(float x, float z) => Scn_MapBoundaries.TestWPosForPlayer(new Vector3(x, 0, z), out _);
        Level V(float x, float z) => Scn_MapBoundaries.TestWposForVehicle(new Vector3(x, 0, z), out _);
        // The player levels match the red values (0.95, 0.5, 0.1) and the vehicle levels match the
        // blue values (0.05, 0.9, 0.95).
        Assert.Equal(new[] { Level.Move, Level.Warn, Level.None, Level.None, Level.Warn, Level.Move },
            new[] { P(-1025, -525), P(-975, -525), P(-1025, -475), V(-1025, -525), V(-975, -525), V(-1025, -475) });
    }

    [Fact]
    public void MixedMasksAndNoInstance()
    {
        // With no instance, the result is None with a value of 0.
        Assert.Equal(Level.None, Scn_MapBoundaries.TestWPosForPlayer(new Vector3(-25, 0, -25), out var v));
        Assert.Equal(0, v);
        var b = Boundaries();
        b.playerThreshold.colorMask = ColorChannels.Red | ColorChannels.Blue;
        Assert.Equal(Level.Warn, Scn_MapBoundaries.TestWPosForPlayer(new Vector3(25, 0, -25), out v));
        // The SE texel has red 0.5 and blue 0.9, and the mixed mask averages them to 0.7.
        Assert.Equal(0.7, v, 5);
        b.playerThreshold.warn = 0;
        // With warn set to 0, the same 0.7 gives None.
        Assert.Equal(Level.None, Scn_MapBoundaries.TestWPosForPlayer(new Vector3(25, 0, -25), out _));
        var c = new Color(0.1f, 0.2f, 0.3f, 0.4f);
        // Green 0.2 and alpha 0.4 average to 0.3. A single channel returns its own value.
        Assert.Equal(0.3, b.playerThreshold.GetMaskedColorValue(c, ColorChannels.Green | ColorChannels.Alpha), 5);
        Assert.Equal(0.4f, b.playerThreshold.GetMaskedColorValue(c, ColorChannels.Alpha));
    }

    [Fact]
    public void PreviewQuadCreateUpdateHideClear()
    {
        var sampler = new GameObject("Sampler").AddComponent<Scn_MapPositionSampler>();
        sampler.mapSize = new Vector2d(200, 100);
        sampler.mapOffset = new Vector2d(-50, 20);
        var cube = GameObject.CreatePrimitive(PrimitiveType.Cube).GetComponent<Renderer>().sharedMaterial;
        var colour = cube.color;
        sampler.CreatePreviewQuad();
        // Creating the quad must not alter the shared material used by primitives.
        Assert.True(cube.color == colour);
        var quad = sampler.PreviewQuad;
        Assert.Same(sampler.transform, quad.transform.parent);
        // The centre is the offset plus half the size, at height 100: (-50 + 100, 100, 20 + 50).
        AssertNear(new Vector3(50, 100, 70), quad.transform.position);
        AssertNear(new Vector3(200, 100, 1), quad.transform.localScale);
        Assert.Null(quad.GetComponent<Collider>());

        quad.transform.position = new Vector3(10, 100, 20);
        quad.transform.localScale = new Vector3(40, 60, 1);
        sampler.UpdateFromPreviewQuad();
        // The size comes from the scale (40 × 60), and the offset is the centre minus half the
        // size: (10 − 20, 20 − 30).
        Assert.Equal((40.0, 60.0, -10.0, -10.0), (sampler.mapSize.x, sampler.mapSize.y, sampler.mapOffset.x, sampler.mapOffset.y));

        sampler.enabled = false;
        sampler.enabled = true;
        // Re-enabling the sampler hides the quad.
        Assert.False(quad.activeSelf);
        sampler.ClearPreviewQuad();
        // Clear destroys the quad, and Unity's overloaded == then treats it as null.
        Assert.True(sampler.PreviewQuad == null);
    }
}
