using BalsaCore;
using BalsaCore.Octrees;
using UnityEngine;
using Xunit;

public class OctreeTests : SceneTest
{
    [Fact]
    public void WOctreeQuantizesToTheNearestCornerInItsFrame()
    {
        var tree = new WOctree { position = new Vector3d(10, 20, 30), rotation = new QuaternionD(0, 0.7071067811865476, 0, 0.7071067811865476) };
        Assert.Equal(1024, tree.Rootsize);
        Assert.Equal(10, tree.OriginLevel);
        AssertNear(Vector3.zero, (Vector3)tree.GetLocalPosition(tree.origin));
        AssertNear(new Vector3(10, 20, 30), (Vector3)tree.GetWorldPosition(tree.origin));
        tree.QuantizePoint(new Vector3d(10.2, 19.7, 27.4), 10, out var q, out var a);
        Assert.Equal(OctreeNav.EncodeAddress(515, 512, 512, 10), a);
        AssertNear(new Vector3(10, 20, 27), (Vector3)q);
        tree.QuantizePoint(new Vector3d(10.2, 19.7, 27.4), 9, out q, out a);
        Assert.Equal(OctreeNav.EncodeAddress(257, 256, 256, 9), a);
        AssertNear(new Vector3(10, 20, 28), (Vector3)q);
        Assert.Equal(1ul, tree.GetNearestAddress(new Vector3d(10, 20, 30 + 513), 10));
        Assert.Equal(1ul, new Octree(10).GetNearestAddress(new Vector3d(0, 512, 0), 10));
        Assert.Equal(OctreeNav.EncodeAddress(1023, 512, 512, 10), new Octree(10).GetNearestAddress(new Vector3d(511.8, 0, 0), 10));
    }

    [Fact]
    public void VolumeKeepsDuplicatesAndRemovesOneAtATime()
    {
        var vol = new GameObject().AddComponent<OctreeVolume>();
        vol.Add(9);
        vol.Add(5);
        vol.Add(9);
        vol.Remove(9);
        Assert.True(vol.Contains(9));
        Assert.Equal(new ulong[] { 5, 9 }, vol);
        vol.Clear();
        Assert.False(vol.Contains(5));
    }
}
