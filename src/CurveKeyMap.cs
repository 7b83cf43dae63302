/*
 * Drives one keyframe of a curve from a single input value, using a separate range map for each
 * keyframe property.
 */
using System;
using UnityEngine;

[Serializable]
public class CurveKeyMap
{
	public int keyIndex;
	public ValueMap32 time;
	public ValueMap32 value;
	public ValueMap32 inTangent;
	public ValueMap32 outTangent;
	public ValueMap32 inWeight;
	public ValueMap32 outWeight;

	/// <summary>
	/// Writes into curveKeys[keyIndex] in place and skips any property whose map has all four range
	/// bounds at zero; an out-of-range keyIndex throws.
	/// </summary>
	public void Map(float v, Keyframe[] curveKeys)
	{
		if (this.value.IsValid())
			curveKeys[this.keyIndex].value = this.value.Map(v);
		if (this.time.IsValid())
			curveKeys[this.keyIndex].time = this.time.Map(v);
		if (this.inTangent.IsValid())
			curveKeys[this.keyIndex].inTangent = this.inTangent.Map(v);
		if (this.outTangent.IsValid())
			curveKeys[this.keyIndex].outTangent = this.outTangent.Map(v);
		if (this.inWeight.IsValid())
			curveKeys[this.keyIndex].inWeight = this.inWeight.Map(v);
		if (this.outWeight.IsValid())
			curveKeys[this.keyIndex].outWeight = this.outWeight.Map(v);
	}
}
