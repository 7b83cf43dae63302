/*
 * Turns a BalsaLayers value into its integer index or a single-bit layer mask.
 */
using UnityEngine;

public static class BalsaLayersExtensions
{
    public static int BitMask(this BalsaLayers bl)
    {
        return 1 << (int) bl;
    }
    
    public static int Value(this BalsaLayers bl)
    {
        return (int) bl;
    }
}
