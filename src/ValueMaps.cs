/*
 * Serializable range maps in single and double precision that remap a value from an input range to
 * an output range with an exponent through UtilMath. ValueMap is the double form with the exponent
 * fixed at 1.
 */
using System;
using UnityEngine;

[Serializable]
public class ValueMap32
{		
	public float inMin;
	public float inMax;
	public float outMin;
	public float outMax;
	public float exp = 1.0f;

	public ValueMap32(float inMin, float inMax, float outMin, float outMax, float exp = 1)
	{
		this.inMin = inMin;
		this.inMax = inMax;
		this.outMin = outMin;
		this.outMax = outMax;
		this.exp = exp;
	}

	/// <summary>
	/// Uses UtilMath.Map by default and UtilMath.MapUnclamped when clamp is false.
	/// </summary>
	public float Map(float value, bool clamp = true)
	{
		if(!clamp)
			return UtilMath.MapUnclamped(value, inMin, inMax, outMin, outMax, exp);
		return UtilMath.Map(value, inMin, inMax, outMin, outMax, exp);
	}

	/// <summary>
	/// A map whose four range bounds are all zero counts as unset; exp is not checked.
	/// </summary>
	public bool IsValid()
	{
		return !((inMin == 0) && (inMax == 0) && (outMin == 0) && (outMax == 0));
	}

}

[Serializable]
public class ValueMap64
{
	public double inMin;
	public double inMax;
	public double outMin;
	public double outMax;
	public double exp = 1.0;

	public ValueMap64(double inMin, double inMax, double outMin, double outMax, double exp = 1)
	{
		this.inMin = inMin;
		this.inMax = inMax;
		this.outMin = outMin;
		this.outMax = outMax;
		this.exp = exp;
	}

	public double Map(double value, bool clamp = true)
	{
		if(!clamp)
			return UtilMath.MapUnclamped(value, inMin, inMax, outMin, outMax, exp);
		return UtilMath.Map(value, inMin, inMax, outMin, outMax, exp);
	}

	public bool IsValid()
	{
		return !((inMin == 0) && (inMax == 0) && (outMin == 0) && (outMax == 0));
	}
}

[Serializable]
public class ValueMap : ValueMap64
{
	/// <summary>
	/// Always passes an exponent of 1 to the base constructor.
	/// </summary>
	public ValueMap(double inMin, double inMax, double outMin, double outMax)
	: base(inMin, inMax, outMin, outMax, 1)
	{ }
}
