/*
 * Holds a list of octree addresses on a GameObject, tagged as internal space or footprint, and
 * exposes list-style add, remove, lookup and enumeration over it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using NaughtyAttributes;

namespace BalsaCore
{
  public class OctreeVolume : MonoBehaviour, IEnumerable<ulong>
  {
    public enum VolumeType
    {
      InternalSpace,
      Footprint
    }
    public OctreeVolume.VolumeType type;

    [ReadOnly]
    public List<ulong> octels = new List<ulong>();

    /// <summary>
    /// Duplicates are kept; Remove drops only the first match, and Contains is a linear scan.
    /// </summary>
    public void Add(ulong addr) => octels.Add(addr);
    public void Remove(ulong addr) => octels.Remove(addr);
    public bool Contains(ulong addr) => octels.Contains(addr);
    public void Clear() => octels.Clear();
    public IEnumerator<ulong> GetEnumerator() => octels.GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => octels.GetEnumerator();
  }
}
