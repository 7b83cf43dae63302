/*
 * Tests AttachPlane's mapping of world points onto its source and destination quads, and its
 * carrying of quads between local and world space. Also tests how FSQuad is built from three
 * points, and its containment, one-sided raycasts and matrices.
 */
using UnityEngine;
using Xunit;

public class AttachPlaneTests : SceneTest
{
    [Fact]
    public void PlaneMapsWorldPointsOntoItsQuads()
    {
        var t = new GameObject("wall").transform;
        t.SetPositionAndRotation(new Vector3(10, 0, 0), Quaternion.Euler(0, 90, 0));
        t.localScale = Vector3.one * 2;
        var plane = t.gameObject.AddComponent<AttachPlane>();
        Set(plane, "atQuad", new FSQuad(Vector3.zero, Vector3.forward, Vector3.up, new Vector2(2, 1)));
        Set(plane, "dstQuad", new FSQuad(new Vector3(0, 0, 1), Vector3.forward, Vector3.up, new Vector2(8, 2)));
        // Locally the point sits at (0.5, 0.25) on the 2 × 1 source quad and 0.3 in front of it.
        // Projecting drops the 0.3. Mapping to the 8 × 2 destination scales x by 4 and y by 2 and
        // places the point on that quad's plane at z = 1.
        var wpos = t.TransformPoint(new Vector3(0.5f, 0.25f, 0.3f));
        AssertNear(t.TransformPoint(new Vector3(0.5f, 0.25f, 0)), plane.MapWposToAtQuad(wpos));
        AssertNear(t.TransformPoint(new Vector3(2, 0.5f, 1)), plane.MapWposToDstQuad(wpos));

        Assert.Equal(new Vector2(2, 1), plane.GetSrfQuad().size);
        Set(plane, "constrainedToArea", true);
        var w = plane.GetWSrfQuad();
        Assert.Equal(new Vector2(8, 2), w.size);
        // The destination centre (0, 0, 1), rotated 90° about Y and scaled by 2, lands 2 along
        // world X from (10, 0, 0). The quad's up carries that scale of 2, while its size stays in
        // the quad's own units.
        AssertNear(new Vector3(12, 0, 0), w.position);
        AssertNear(Vector3.right, w.normal);
        AssertNear(new Vector3(0, 2, 0), w.up);
        var back = plane.InverseTransformQuad(w);
        AssertNear(new Vector3(0, 0, 1), back.position);
        AssertNear(Vector3.up, back.up);
    }

    [Fact]
    public void QuadFromThreePointsContainsAndIsHitFromItsFront()
    {
        var q = FSQuad.From3Points(Vector3.zero, new Vector3(2, 0, 0), new Vector3(0.5f, 4, 0));
        // The width of 2 comes from the first two points, and the height of 4 from the third
        // point's distance to that edge; the third point's x of 0.5 does not shift the quad.
        Assert.Equal((new Vector3(1, 2, 0), Vector3.forward, Vector3.down, new Vector2(2, 4)), (q.position, q.normal, q.up, q.size));
        Assert.True(q.Contains(new Vector3(1.9f, 3.9f, 0)));
        foreach (var p in new[] { new Vector3(2.1f, 1, 0), new Vector3(-0.1f, 1, 0), new Vector3(1, 4.1f, 0), new Vector3(1, -0.1f, 0) })
            Assert.False(q.Contains(p));

        var behind = new Ray(new Vector3(1, 1, -5), Vector3.forward);
        // The front is the side the +Z normal points to. From behind, the ray only hits when the
        // last argument is true, and a miss sets z to -1.
        Assert.False(q.Raycast(behind, out _, out var z, false));
        Assert.Equal(-1, z);
        Assert.True(q.Raycast(behind, out var hit, out z, true) && z == 5 && hit == new Vector3(1, 1, 0));
        Assert.True(q.Raycast(new Ray(new Vector3(1, 3, 5), Vector3.back), out hit, out _, false) && hit == new Vector3(1, 3, 0));
        Assert.False(q.Raycast(new Ray(new Vector3(3, 1, 5), Vector3.back), out _, out _, true));
        Assert.False(q.Raycast(new Ray(new Vector3(1, 1, 5), Vector3.forward), out _, out _, true));

        Assert.Equal((new Vector2(4.5f, 4), new Vector2(2, 4)), (q.WithSizeOffset(new Vector4(2, 1, 0.5f, 0)).size, q.size));
        AssertNear(new Vector3(2, 4, 1), q.GetLocalToWorldMatrix().MultiplyPoint(new Vector3(0.5f, 0.5f, 1)));
        AssertNear(new Vector3(0.5f, 0.5f, 1), q.GetWorldToLocalMatrix().MultiplyPoint(new Vector3(2, 4, 1)));
    }
}
