/*
 * Components that keep scene content in place when the floating origin shifts. Each registers with
 * FloatingOrigin in OnEnable, unregisters in OnDisable, and receives onOriginShift with the shift
 * vector while registered. FloatWithOrigin moves its transform at once. The particle and trail
 * variants only record the shift, then rewrite particle or trail-point positions in their next
 * LateUpdate.
 */
using UnityEngine;

namespace BalsaCore.Sim.FloatingOriginBehaviours {
    public class FloatWithOrigin : MonoBehaviour, IOriginFloater {
        Transform trf;

        public bool bypass;
        public bool shiftWhileDisabled;

        /// <summary>
        /// Absolute world position recorded at disable time; null while enabled.
        /// </summary>
        protected Vector3d? aPos;


        public void SetBypass(bool value) {
            bypass = value;
        }

        protected void OnEnable() {
            trf = transform;
            // Shifts made while the object was unregistered were not applied, so the stored
            // absolute position is converted back under the current origin. It is then cleared so
            // it is not reused.
            if (aPos != null) {
				if (!bypass && shiftWhileDisabled) {
					trf.position = FloatingOrigin.GetWPos(aPos.Value);
				}
                aPos = null;
            }
            FloatingOrigin.Register(this);
        }

        protected void OnDisable() {
            aPos = FloatingOrigin.GetAbsoluteWPos(trf.position);
            FloatingOrigin.Unregister(this);
        }

        public void onOriginShift(Vector3d shift, Vector3d origin) {
            // Adds the shift directly to the world position, unless bypass is set.
            if (!bypass) trf.position = (Vector3)(trf.position + shift);
        }
    }

    public class FloatingParticleFX : MonoBehaviour, IOriginFloater {
        [SerializeField] public ParticleSystem pfx;

        protected bool needUpdate;
        protected Vector3 offset;

        /// <summary>
        /// Reusable buffer sized to the system's maxParticles, allocated in whichever of Init or
        /// OnEnable runs first.
        /// </summary>
        protected ParticleSystem.Particle[] particles;

        public void Init(ParticleSystem particleSystem) {
            pfx = particleSystem;
            if (particles == null && pfx != null) {
                particles = new ParticleSystem.Particle[pfx.main.maxParticles];
            }
        }

        protected void OnEnable() {
            if (particles == null && pfx != null) {
                particles = new ParticleSystem.Particle[pfx.main.maxParticles];
            }
            FloatingOrigin.Register(this);
        }

        protected void OnDisable() {
            FloatingOrigin.Unregister(this);
        }

        void IOriginFloater.onOriginShift(Vector3d shift, Vector3d origin) {
            needUpdate = true;
            // Only the latest shift is stored and is applied in the next LateUpdate.
            offset = (Vector3)shift;
        }

        protected void LateUpdate() {
            // Local-space particles already move with their transform, so only world-space systems
            // are handled; otherwise the component disables itself.
            if (pfx == null || pfx.main.simulationSpace != ParticleSystemSimulationSpace.World) {
                enabled = false;
                return;
            }
            if (needUpdate) {
                needUpdate = false;
                ShiftParticles(offset);
            }
        }


        protected void ShiftParticles(Vector3 offset) {
            if (pfx == null) {
                return;
            }
            // GetParticles returns how many live particles were copied; only those are offset and
            // written back.
            var nParts = pfx.GetParticles(particles);
            for (var i = 0; i < nParts; i++) {
                particles[i].position += offset;
            }
            pfx.SetParticles(particles, nParts);
        }


        
    }


    public class FloatingTrail : MonoBehaviour, IOriginFloater {
        [SerializeField] protected TrailRenderer trail;
        /// <summary>
        /// Fixed 128-point buffer that GetPositions fills.
        /// </summary>
        protected Vector3[] trailPts = new Vector3[128];
        protected int nPts;
        private Vector3 offset;
        private bool needUpdate;


        protected void OnEnable() {
            FloatingOrigin.Register(this);
        }

        protected void OnDisable() {
            FloatingOrigin.Unregister(this);
        }

        void IOriginFloater.onOriginShift(Vector3d shift, Vector3d origin) {
            offset = (Vector3)shift;
            needUpdate = true;
        }

        void LateUpdate() {
            if (needUpdate) {
                needUpdate = false;
                nPts = trail.GetPositions(trailPts);
                // Shifts the nPts live points and sets up to two following slots to the last
                // point. For example, with nPts = 10, slots 0–9 are shifted and slots 10 and 11
                // copy point 9.
                for (int i = 0; i < Mathf.Min(nPts + 2, trailPts.Length); i++) {
                    if (i < nPts) {
                        trailPts[i] += offset;
                    } else if (nPts > 0) {
                        trailPts[i] = trailPts[nPts - 1];
                    } 
                }
                // Passes the whole buffer back to the trail.
                trail.SetPositions(trailPts);
            }
        }
    }
}
