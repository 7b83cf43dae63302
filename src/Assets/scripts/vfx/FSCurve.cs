using System;
using UnityEngine;

namespace Assets.scripts.vfx
{
    /// <summary>
    /// A response curve built from a primitive shape spanning an input and an output range.
    /// </summary>
    [Serializable]
    public class FSCurve
    {
        public enum CurvePrimitive
        {
            /// <summary>
            /// Rises from (inMin, outMin) to (inMax, outMax), flat at the start: the quadratic
            /// outMin + (outMax - outMin) * t², with t the position in the input range.
            /// </summary>
            Exponential
        }

        public AnimationCurve curve;

        public FSCurve(CurvePrimitive primitive, float inMin, float inMax, float outMin, float outMax)
        {
            switch (primitive)
            {
                case CurvePrimitive.Exponential:
                    // Hermite end tangents 0 and 2 * rise / run make the segment exactly quadratic.
                    float slope = 2f * (outMax - outMin) / (inMax - inMin);
                    curve = new AnimationCurve(
                        new Keyframe(inMin, outMin, 0f, 0f),
                        new Keyframe(inMax, outMax, slope, slope));
                    break;
            }
        }
    }
}
