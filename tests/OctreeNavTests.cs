using System;
using UnityEngine;
using Xunit;

public class OctreeNavTests : SceneTest
{
    static void Decoded(ulong a, int level, ulong x, ulong y, ulong z)
    {
        OctreeNav.DecodeAddress(a, level, out var dx, out var dy, out var dz);
        Assert.Equal((x, y, z), (dx, dy, dz));
    }

    [Fact]
    public void AddressesCarryLevelPositionAndCells()
    {
        Assert.Equal(11, OctreeNav.GetLevel(OctreeNav.origin));
        Assert.Equal(2048, OctreeNav.rootsize);
        AssertNear(Vector3.zero, (Vector3)OctreeNav.GetPosition(OctreeNav.origin));
        ulong child = OctreeNav.GetChildAddress(1, 5);
        Assert.Equal(1, OctreeNav.GetLevel(child));
        Assert.Equal(1ul, OctreeNav.GetParentAddress(child));
        AssertNear(new Vector3(0, -1024, 0), (Vector3)OctreeNav.GetPosition(child));
        AssertNear(new Vector3(-512, -1024, -1024), (Vector3)OctreeNav.GetPosition(OctreeNav.GetChildAddress(1 << 3, 1)));
        ulong a = OctreeNav.EncodeAddress(3, 5, 6, 3);
        Assert.Equal(512, OctreeNav.GetOctelSize(a, 2));
        Assert.Equal(512, OctreeNav.GetOctelSize(3, 2));
        Decoded(a, 3, 3, 5, 6);
        Decoded(OctreeNav.Walk(a, WalkDirection.Right, 2), 3, 5, 5, 6);
        Decoded(OctreeNav.Walk(OctreeNav.Walk(OctreeNav.Walk(a, WalkDirection.Down), WalkDirection.Near), WalkDirection.Left), 3, 2, 4, 5);
        Decoded(OctreeNav.Walk(OctreeNav.Walk(a, WalkDirection.Up), WalkDirection.Far), 3, 3, 6, 7);
        const ulong max = (1 << 21) - 1;
        Decoded(OctreeNav.EncodeAddress(max, 0, max, 21), 21, max, 0, max);
        Assert.Throws<ArgumentException>(() => OctreeNav.GetLevel(0));
        Assert.Throws<ArgumentException>(() => OctreeNav.GetLevel(2));
    }

    [Fact]
    public void PointMapsToItsCellAndBackToTheCellCentre()
    {
        Assert.Equal(1ul, OctreeNav.GetNearestAddress(new Vector3d(1024, 0, 0), 11));
        Assert.Equal(1ul, OctreeNav.GetNearestAddress(new Vector3d(0, -1025, 0), 11));
        Assert.Equal(OctreeNav.EncodeAddress(1025, 1023, 1024, 11), OctreeNav.GetNearestAddress(new Vector3d(0.6, -0.6, 0.4), 11));
        var trf = new GameObject().transform;
        trf.position = new Vector3(100, 0, 0);
        trf.rotation = Quaternion.Euler(0, 90, 0);
        var p = trf.TransformPoint(new Vector3(3.2f, 0.5f, -1.9f));
        ulong a = OctreeNav.GetAddressAtPoint(p, trf, 2);
        Assert.Equal(OctreeNav.EncodeAddress(1025, 1024, 1023, 11), a);
        Assert.Equal(a, OctreeNav.GetAddressAtPoint(p, trf.position, trf.rotation, 2));
        var centre = OctreeNav.GetAddressPosition(a, trf.position, trf.rotation, out double size, 2);
        Assert.Equal(2, size);
        AssertNear(trf.TransformPoint(new Vector3(3, 1, -1)), (Vector3)centre);
    }
}
