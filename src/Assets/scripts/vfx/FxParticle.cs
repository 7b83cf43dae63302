/*
 * Drives a ParticleSystem on the same object from intensity. Each control flag chooses whether
 * intensity sets lifetime, speed, start colour and emission rate. With emission control, intensity
 * also starts and stops emission in play mode, and without it the enable state does. A
 * floating-origin helper is attached on first init.
 */
using BalsaCore.Sim.FloatingOriginBehaviours;
using System;
using UnityEngine;

namespace Assets.scripts.vfx
{
    [Serializable, ExecuteAlways]
    public class FXParticle : FXElement
    {
        [SerializeField] private Color colorMin;
        [SerializeField] private Color colorMax;

        [SerializeField] private Vector2 emission;

        [SerializeField] private Vector2 lifetime;
        [SerializeField] private Vector2 speed;
        [SerializeField] private int burstCount;
        [SerializeField] protected bool pauseOnFXDisabled;
        [SerializeField] protected bool playStopChildSystems = false;
        [SerializeField] protected bool controlColour = true;
        [SerializeField] protected bool controlEmission = true;
        [SerializeField] protected bool controlSpeed = true;
        [SerializeField] protected bool controlLifetime = true;
        [SerializeField] protected float randomIntensityJitter = 0;
 
        private ParticleSystem pSystem;
        private ParticleSystem.MainModule mMain;
        private ParticleSystem.EmissionModule mEmission;
        [SerializeField] private FloatingParticleFX _floatingPfx;

        protected override void OnInit()
        {
            pSystem = GetComponent<ParticleSystem>();
            // OnInit runs from both Awake and OnValidate, so the null check adds the helper once
            // and applies the current intensity only then.
            if(_floatingPfx == null)
            {
                _floatingPfx = gameObject.AddComponent<FloatingParticleFX>();
                _floatingPfx.Init(pSystem);
                OnSetIntensity(GetFxIntensity(Intensity));
            }
        }

        protected override void OnSetIntensity(float fxi)
        {
            // Jitter applies only in play mode and only to a non-zero intensity. It is uniform
            // within ±half the jitter, then clamped to at least 1e-5 so the result stays above the
            // stop threshold, e.g. jitter 0.2 turns 0.5 into 0.4–0.6.
            if (Application.isPlaying &&  randomIntensityJitter != 0 && fxi > 1e-5f)
            {
                fxi += UnityEngine.Random.Range(-randomIntensityJitter * 0.5f, randomIntensityJitter * 0.5f);
                fxi = Mathf.Clamp(fxi, 1e-5f, 1);
            }

            // Module structs are fetched again on each call, and setting their properties writes
            // through to the particle system.
            mMain = pSystem.main;
            mEmission = pSystem.emission;
            if(controlLifetime)
                mMain.startLifetimeMultiplier = Mathf.Lerp(lifetime.x, lifetime.y, fxi);
			if (controlSpeed)
				mMain.startSpeedMultiplier = Mathf.Lerp(speed.x, speed.y, fxi);
			if (controlColour)
				mMain.startColor = Color.Lerp(colorMin, colorMax, fxi);
			if (controlEmission)
			{
				mEmission.rateOverTimeMultiplier = Mathf.Lerp(emission.x, emission.y, fxi);

				if (Application.isPlaying)
				{
					// Stopping with StopEmitting lets live particles finish. The false argument
					// leaves child systems untouched.
					if (fxi >= 1e-5f)
						pSystem.Play(false);
					else pSystem.Stop(false, ParticleSystemStopBehavior.StopEmitting);
				} //everything above stuff necessary only during play mode
			} //emission control
        }

        protected override void OnSetEnabled(bool enable)
        {
            // With emission control on, intensity already handles play and stop, so the enable
            // state acts only when it is off.
            if(!controlEmission)
            {
                if (enable)
                    pSystem.Play(false);
                else if (pauseOnFXDisabled)
					pSystem.Pause(false);
				else pSystem.Stop(false, ParticleSystemStopBehavior.StopEmitting);
			}
		}

        /// <summary>
        /// Emits burstCount particles at once, whatever the enabled state.
        /// </summary>
        public override void Burst()
        {
            pSystem.Emit(burstCount);
        }
    }
}
