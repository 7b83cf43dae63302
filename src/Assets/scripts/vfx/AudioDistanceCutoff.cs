using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.scripts.vfx
{
    /// <summary>
    /// Dynamically varies a low-pass filter cutoff based on its distance from player camera,
    /// must be set to global object mode OR manually parented to camera (for thruster sound effects in-cockpit)
    /// </summary>
    [RequireComponent(typeof(AudioLowPassFilter))]
    public class AudioDistanceCutoff : MonoBehaviour
    {
        [SerializeField] private float maxDistance = 500;
        [SerializeField] private Vector2 cutoff = new Vector2(22000, 1000);
        [SerializeField] AnimationCurve cutoffCurve;

        private AudioLowPassFilter filter;
        private Transform target;

        private float sqrMaxDistance;

        private float sqrDistance;
        private float dScalar;

        protected IEnumerator Start()
        {
            filter = GetComponent<AudioLowPassFilter>();
            sqrMaxDistance = maxDistance * maxDistance;
            while (Camera.main == null) yield return null;
            target = Camera.main.transform;
        }

        protected void Update()
        {
            if (target == null) return;

            sqrDistance = (target.position - transform.position).sqrMagnitude;
            // Uses squared distance over squared max, so the curve input is 0.25 at half of
            // maxDistance and goes above 1 beyond it.
            dScalar = cutoffCurve.Evaluate(sqrDistance / sqrMaxDistance);
            filter.cutoffFrequency = Mathf.Lerp(cutoff.x, cutoff.y, dScalar);
        }
    }
}
