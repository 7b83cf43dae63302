using System;
using BalsaCore;
using UnityEngine;

namespace BalsaCore.Octrees
{
  /// <summary>
  /// Octree addressed by ulong codes. Each level adds three bits, bit 0 for x, bit 1 for y and bit
  /// 2 for z, under a leading marker bit.
  /// </summary>
  public class Octree
  {
    public ulong origin;

    private double rootsize; //total extents
    public double Rootsize => rootsize;
    private Vector3d rootOffset; //unity coords
    public Vector3d RootOffset => rootOffset;
    protected int originLevel;
    public int OriginLevel => originLevel;

    #region Constructor
    /// <summary>
    /// 15 is the marker bit followed by octant 7, placed at the top level. The root spans
    /// 2^originLevel units and is centred on zero: a level of 10 gives rootsize 1024 and an offset
    /// of -512 on each axis.
    /// </summary>
    public Octree(int lvl = 10)
    {
      //start in middle
      origin = 15ul << (lvl - 1) * 3;
      originLevel = OctreeNav.GetLevel(origin);
      rootsize = 1 * Math.Pow(2, originLevel);

      var halfroot = rootsize * 0.5f;
      rootOffset = new Vector3d(-halfroot, -halfroot, -halfroot);
    }
    #endregion

    /// <summary>
    /// Given an octree address, we can define the location of its node in terms of child nodes all the way down to the root node.
    /// </summary>
    public Vector3d GetLocalPosition(ulong a)
    {
      var lvl = OctreeNav.GetLevel(a);
      return GetLocalPosition(a, lvl);
    }
    /// <summary>
    /// Walks from the deepest octant up to the marker bit, adding each octant's offset scaled to
    /// its level's cell size. The loop stops once only the marker bit (1) is left.
    /// </summary>
    public Vector3d GetLocalPosition(ulong a, int level)
    {
      Vector3d pos = rootOffset;
      int ct = 0;
      while (a > 1)
      {
        double p = Math.Pow(2, level - ct);
        pos += GetCellPosition(a, rootsize/p);
        a = a >> 3; //go to parent
        ct += 1;
      }
      return pos;
    }

    ///we can also probe directly at a given cell level to find its continuous value. This is helpful in cases where we want to reference a position, but don't want to explicitly encode/decode everything back into the octree
    public Vector3d GetCellPosition(ulong address, double nodeSize)
    {
      // Only the lowest three bits are read, so the caller must shift the address so the wanted
      // level sits at the bottom.
      uint xOctant = (uint)(address & 0b_01);
      uint yOctant = (uint)((address & 0b_10) >> 1);
      uint zOctant = (uint)((address & 0b_100) >> 2);

      return new Vector3d(xOctant * nodeSize, yOctant * nodeSize, zOctant * nodeSize);
    }

    public ulong GetNearestAddress(Vector3d pos, int atLevel)
    {
      //given a position, determine its codes for each axis and then bitwise combine and get an address for it; this does not strictly enforce a correspondence between cell/node size and address
      ulong address = 1;
      var nn = pos;
      nn -= RootOffset; //recenter so positions are continuously in the range of (0, rootsize)

      // Positions outside the root cube return 1, the bare marker.
      if (Math.Min(Math.Min(nn.x, nn.y), nn.z) < 0 ||
          Math.Max(Math.Max(nn.x, nn.y), nn.z) >= Rootsize)
      {
        return address;
      }

      double p = Math.Pow(2, atLevel);
      double cell_size = Rootsize / p;

      // The half-cell shift rounds to the nearest cell corner rather than flooring. With cell size
      // 1, x = 2.6 becomes 3.1, which gives 3.
      nn += Vector3d.one * cell_size * 0.5f; //now positions are allowed in the range of (0, rootsize+1*cell_size), and we normalize into addresses by dividing the ranges by cell sizes at the given level
      // Within half a cell of the upper faces the nearest corner is the face itself, so the last
      // cell is taken.
      ulong last = (ulong)p - 1;
      ulong x = Math.Min((ulong)(nn.x / cell_size), last);
      ulong y = Math.Min((ulong)(nn.y / cell_size), last);
      ulong z = Math.Min((ulong)(nn.z / cell_size), last);

      //ideally, our lookups require just the inputs of a position and a level ; and multiple positions should be able to resolve to the same address if they are within the same cell.
      address = OctreeNav.EncodeAddress(x, y, z, atLevel);
      // Sets the marker bit above the 3*atLevel octant bits, so the address also records its
      // level.
      address = address | ((ulong)1 << (atLevel * 3));
      return address;
    }
  }
}
