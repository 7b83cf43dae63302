using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Static helpers for octree addresses packed into a ulong. Each level takes 3 bits, with x in bit
/// 0, y in bit 1 and z in bit 2. A single marker bit sits above the deepest group, so the same cell
/// at different depths gets a distinct address.
/// </summary>
public static class OctreeNav
{
    //
    // The default tree origin; A reference point for all other addreses
    // if you decode 16106127360, you will get 0,0,0
    //

    public const ulong origin = 16106127360;
    public const int originLevel = 11;

    public static double rootsize;
    public static Vector3d rootOffset;

    /// <summary>
    /// The root size is 2^level of the origin address, and the tree spans from -rootsize/2 to
    /// +rootsize/2 on each axis. Every other method measures from this, so changing the origin
    /// constant rescales the whole tree.
    /// </summary>
    static OctreeNav()
    {
        var lvl = GetLevel(origin);
        rootsize = 1 * System.Math.Pow(2, lvl);
        rootOffset = -Vector3d.one * rootsize * 0.5f;
    }

    /// <summary>
    /// decodes position from octree address, relative to it's parent
    /// </summary>
    public static Vector3d GetPosition(ulong address)
    {
        int lvl = GetLevel(address);
        return GetPosition(address, lvl);
    }

    /// <summary>
    /// The level must be the address's own depth. Each loop pass takes the lowest 3-bit group, the
    /// deepest one, and scales it by rootsize / 2^(level - i). The loop stops when only the marker
    /// bit (value 1) is left.
    /// </summary>
    public static Vector3d GetPosition(ulong address, int level)
    {
        // addresses encode the 0,0,0 position of the nodes, starting
        // from root+1 and going lower 'till target (using << with codes)
        Vector3d pos = rootOffset;
        int i = 0;
        while (address > 1)
        {
            var nd = System.Math.Pow(2, level - i);
            var ns = rootsize / nd;
            pos = pos + GetLocalPosition(address, ns);
            address >>= 3;
            i++;
        }
        return pos;
    }

    // gets the local position of a node from an address
    public static Vector3d GetLocalPosition(ulong address, double nodeSize)
    {
        // Only the lowest 3 bits are read, so the caller shifts deeper groups off first.
        uint x = (uint)(address & 1);
        uint y = (uint)((address & 2) >> 1);
        uint z = (uint)((address & 4) >> 2);
        return new Vector3d(x * nodeSize, y * nodeSize, z * nodeSize);
    }

    /// <summary>
    /// navigation related functions
    /// 
    /// octree addresses encode all their children at the positions represented
    /// after their addresses, octree system is then recursive;
    /// </summary>
    public static ulong GetChildAddress(ulong parentAddress, ulong childAddress)
    {
        // The child code is expected to be 0..7. A larger value would overwrite bits of the
        // parent.
        return (parentAddress << 3) | childAddress;
    }

    public static ulong GetParentAddress(ulong address)
    {
        return address >> 3;
    }

    /// <summary>
    /// walks through addresses using morton code 'cells'
    /// </summary>
    public static ulong Walk(ulong address, WalkDirection wd, uint offset=1)
    {
        // The offset is counted in cells of the morton grid. Each axis is changed independently,
        // and the result is re-encoded without any bounds check.
        ulong x, y, z;
        mortonDecode_magicbits(address, out x, out y, out z);
        // linearize from requested walking direction & offset
        switch(wd)
        {
            case WalkDirection.Left:
                x -= offset;
                break;
            case WalkDirection.Right:
                x += offset;
                break;
            case WalkDirection.Up:
                y += offset;
                break;
            case WalkDirection.Down:
                y -= offset;
                break;
            case WalkDirection.Near:
                z -= offset;
                break;
            case WalkDirection.Far:
                z += offset;
                break;
        }
        return mortonEncode_magicbits(x, y, z);
    }

    /// <summary>
    /// returns 'address' level, tree 'depth'
    /// assuming addresses are of same length, so
    /// returned level will our 'effective' tree depth
    /// </summary>
    /// <param name="address"></param>
    /// <returns></returns>
    public static int GetLevel(ulong address)
    {
        // Counts 3-bit groups until only the marker bit is left. For example, address 1 is level 0
        // and address 13 (binary 1 101) is level 1. An address of 0, or one whose marker bit is
        // not on a 3-bit boundary, reaches 0 and throws.
        int level = 0;
        while (address != 1)
        {
            address >>= 3;
            level++;
            if (address == 0)
                throw new ArgumentException(
                    "Invalid address! Addresses must all contain the root as the level bit.");
        }
        return level;
    }

	/// <summary>
	/// Size = rootsize / 2^level * baseSize. Each extra level halves the cell edge.
	/// </summary>
	public static double GetOctelSize(ulong a, double baseSize) => rootsize / System.Math.Pow(2, GetLevel(a)) * baseSize;

	public static double GetOctelSize(int atLevel, double baseSize) => rootsize / System.Math.Pow(2, atLevel) * baseSize;

	/// <summary>
	/// calculates nearest address from a given world point, relative to an octree parent transform
	/// </summary>
	public static ulong GetAddressAtPoint(Vector3d wpos, Transform octreeTrf,
        double baseSize, int octreeLevel=11)
    {
        // assuming address level +1 matches octree level
        var nodeSize = OctreeNav.GetOctelSize(octreeLevel, baseSize);
        // Works in the octree transform's local space. Half a cell is subtracted so that rounding
        // in GetNearestAddress lands on the nearest cell rather than always truncating down.
        var targetPos = octreeTrf.InverseTransformPoint((Vector3)wpos);
        Vector3d targetPoint = targetPos - Vector3d.one * nodeSize * 0.5;
        return GetNearestAddress(targetPoint / baseSize, octreeLevel);
    }

	public static ulong GetAddressAtPoint(Vector3d wpos, Vector3d octreeWpos, Quaternion octreeWrot,
			double baseSize, int octreeLevel = 11)
	{
		// assuming address level +1 matches octree level
		var nodeSize = OctreeNav.GetOctelSize(octreeLevel, baseSize);
		// Same as the overload above, but takes a raw position and rotation instead of a
		// Transform.
		var targetPos = octreeWrot.Inverse() * (Vector3)(wpos - octreeWpos);
		Vector3d targetPoint = targetPos - Vector3d.one * nodeSize * 0.5;
		return GetNearestAddress(targetPoint / baseSize, octreeLevel);
	}

	/// <summary>
	/// Calculates absolute world-position of an address position, under same transform as used for
	/// address generation
	/// </summary>
	/// <param name="address"></param>
	/// <returns></returns>
	public static Vector3d GetAddressPosition(ulong address, Vector3d wpos, Quaternion wrot,
        out double size, double baseSize)
    {
        // The inverse of GetAddressAtPoint. It returns the cell centre rather than its corner, and
        // outputs the cell edge length through size.
        int level = OctreeNav.GetLevel(address);
        size = OctreeNav.GetOctelSize(level, baseSize);
        var nodePos = OctreeNav.GetPosition(address, level) * baseSize;
        Vector3d centerOffset = Vector3d.one * size * 0.5;
        Vector3d localPos = nodePos + centerOffset;
        return wpos + wrot * (Vector3)localPos;
    }

    /// <summary>
    /// Calculates address at specified level and local-root position
    /// </summary>
    /// <param name="rpos"></param>
    /// <param name="atLevel"></param>
    /// <returns></returns>
    public static ulong GetNearestAddress(Vector3d rpos, int atLevel)
    {
        ulong address = 1;
        // Shifts into root-corner space so that valid coordinates run from 0 to rootsize. Any
        // point outside the root returns 1, the bare root address.
        rpos = rpos - rootOffset;
        if (!(System.Math.Min(System.Math.Min(rpos.x, rpos.y), rpos.z) >= 0))
            return address;
        if (!(System.Math.Max(System.Math.Max(rpos.x, rpos.y), rpos.z) < rootsize))
            return address;
        /// calculate size of node at the address level
        /// each node at level has :
        /// size = root node size / 2^d
        /// where d = level
        var d = System.Math.Pow(2, atLevel);
        var nodeSize = rootsize / d;
        // Adds half a cell before truncating, which undoes the half-cell subtraction done by
        // callers. For example, with atLevel 2 the node size is rootsize/4.
        rpos = rpos + Vector3d.one * nodeSize * 0.5;
        // Within half a cell of the upper faces the last cell is taken.
        ulong last = (ulong)d - 1;
        ulong x = System.Math.Min((ulong)(rpos.x / nodeSize), last);
        ulong y = System.Math.Min((ulong)(rpos.y / nodeSize), last);
        ulong z = System.Math.Min((ulong)(rpos.z / nodeSize), last);
        address = OctreeNav.EncodeAddress(x, y, z, atLevel);
        // add level marker, first set bit would be our level marker
        address |= 1ul << (atLevel * 3);
        return address;
    }

    /// <summary>
    /// x, y and z are cell indices at this level and must fit in 21 bits each. The marker bit at
    /// level*3 is set here.
    /// </summary>
    public static ulong EncodeAddress(ulong x, ulong y, ulong z, int level)
    {
        return mortonEncode_magicbits(x, y, z) | (1ul << (level * 3));
    }

    public static void DecodeAddress(ulong address, int level, out ulong x, out ulong y, out ulong z)
    {
        // remove level marker
        address = address ^ (1ul << (level * 3));
        mortonDecode_magicbits(address, out x, out y, out z);
    }

    // using 64 bit unsigned long achieves :
    // - 2097151 unique address bits for each axis ( total of 2^21)
    // - can therefor describe an axis of 2^21 length (bits missing from address wont be encoded)

    // NODE :
    // IF the morton encoding is not used, all truncation to fit 64 bit space must be done manually,
    // ( 21 bits not assigned for each address; can be used as "bit maks"!

    // Contains a valid bit, marks root (origin point) & level!
    // FIRST BIT of address always is Level bit, allowing for
    // arbitrary deepnests, but at a cost of wasting 1 potential
    // bit for each address part!!!!!!!!!!!
    // 1 bit (level + 1) + 3 * 21 - level = 63 bits

    private static ulong mortonEncodeAxis(ulong a)
    {
        // Keeps the low 21 bits and spreads them so that each source bit ends up 3 positions
        // apart. For example, 0b11 becomes 0b1001.
        ulong B = (a & 0x1fffff) | ((a & 0x1fffff) << 32); B &= 0x1f00000000ffff;
        ulong C = (B | B << 16); C &= 0x1f0000ff0000ff;
        ulong D = (C | C << 8); D &= 0x100f00f00f00f00f;
        ulong E = (D | D << 4); E &= 0x10c30c30c30c30c3;
        return (E | E << 2) & 0x1249249249249249;
    }
    // where x is 21 bits, y is 21 bits and z is 21 bits
    public static ulong mortonEncode_magicbits( ulong x, ulong y, ulong z)
    {          
        ulong answer = 0;
        // y and z are offset by 1 and 2 so that the three axes interleave as z,y,x in each 3-bit
        // group.
        answer |= (mortonEncodeAxis(x) | (mortonEncodeAxis(y) << 1) | (mortonEncodeAxis(z) << 2));
        return answer;
    }

    private static ulong mortonDecodeAxis(ulong x)
    {
        // The reverse of mortonEncodeAxis. It gathers every third bit starting at bit 0 back into
        // a contiguous value.
        x &= 0x9249249249249249;
        x = (x | (x >> 2)) & 0x30c30c30c30c30c3;
        x = (x | (x >> 4)) & 0xf00f00f00f00f00f;
        x = (x | (x >> 8)) & 0x00ff0000ff0000ff;
        x = (x | (x >> 16)) & 0xffff00000000ffff;
        x = (x | (x >> 32)) & 0x00000000ffffffff;
        return x;
    }
    public static void mortonDecode_magicbits(ulong address, out ulong x, out ulong y, out ulong z)
    {
        x = mortonDecodeAxis(address);
        y = mortonDecodeAxis(address >> 1);
        z = mortonDecodeAxis(address >> 2);
    }

    /// <summary>
    /// Bit i of each axis comes from 3-bit group i, lowest group first. It returns the number of
    /// groups found before the marker.
    /// </summary>
    private static int DecomposeAxes(ulong address, out ulong x, out ulong y, out ulong z)
    {
        x = 0; y = 0; z = 0;
        int lvl = 0;
        while (address > 1)
        {
            x |= ((address & 1) << lvl);
            y |= ((address & 2) >> 1) << lvl;
            z |= ((address & 4) >> 2) << lvl;
            address >>= 3;
            lvl++;
        }
        return lvl;
    }

    /// <summary>
    /// The inverse of DecomposeAxes. It places the marker at lvl*3 and writes lvl groups beneath
    /// it.
    /// </summary>
    private static ulong RecompileAddress(ulong x, ulong y, ulong z, int lvl)
    {
        ulong addr = 1ul << (lvl * 3);
        for (int i = 0; i < lvl; i++)
        {
            addr |= (x & 1) << ((i) * 3);
            addr |= (y & 1) << ((i) * 3 + 1);
            addr |= (z & 1) << ((i) * 3 + 2);
            x >>= 1;
            y >>= 1;
            z >>= 1;
        }
        return addr;
    }
}
