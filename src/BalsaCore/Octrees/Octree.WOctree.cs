/*
 * Gives an octree a world position and rotation, mapping world points into local space for lookups
 * and local cells back out.
 */
using UnityEngine;

namespace BalsaCore.Octrees
{
  public class WOctree : Octree
  {
    public Vector3d position;
    public QuaternionD rotation;

    public WOctree(int lvl = 10) : base(lvl)
    {
      position = Vector3d.zero;
      rotation = QuaternionD.identity;
    }

    public Vector3d GetWorldPosition(ulong address)
    {
      int lvl = OctreeNav.GetLevel(address);
      return GetWorldPosition(address, lvl);
    }

    public Vector3d GetWorldPosition(ulong address, int level)
    {
      Vector3d lpos = GetLocalPosition(address, level);
      return rotation * lpos + position;
    }

    public ulong GetNearestAddress(Vector3d wpos, int atLevel)
    {
      // This is the inverse of the world mapping: undo the offset, then the rotation.
      Vector3d lpos = (QuaternionD.Inverse(rotation)) * (wpos - position);
      return base.GetNearestAddress(lpos, atLevel);
    }

    public void QuantizePoint(
      Vector3d p, 
      int atLevel, 
      out Vector3d pQtz, 
      out ulong address)
    {
      // A point outside the tree yields address 1, whose local position is rootOffset, so pQtz
      // becomes the root's transformed lower corner.
      address = GetNearestAddress(p, atLevel);
      pQtz = GetWorldPosition(address);
    }
  }
}
