/*
 * Drives an FMOD Studio event emitter on the same object. Intensity is written to every listed
 * event parameter, enabling starts the event, and disabling the effect or the component stops it.
 * The emitter is fetched once and cached, and each call checks for its absence.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.scripts.vfx
{
    [System.Serializable, ExecuteAlways]
    public class FXAudioFMod : FXElement
    {
        [System.Serializable]
        public class FXParam
        {
            public string name = string.Empty;
        }
        [SerializeField] protected List<FXParam> fxParams = new List<FXParam>();

        protected FMODUnity.StudioEventEmitter _fmodSrc;
        /// <summary>
        /// Looks the emitter up on first use and caches it. While none is found it stays null and
        /// the lookup repeats on the next access.
        /// </summary>
        public FMODUnity.StudioEventEmitter fmodSrc
        {
            get
            {
                if (_fmodSrc == null)
                {
                    _fmodSrc = GetComponent<FMODUnity.StudioEventEmitter>();
                }
				return _fmodSrc;
            }
        }

        protected Rigidbody rb;

		protected override void OnInit()
		{
			if (fmodSrc != null) { }
		}

		public void LateUpdate()
		{
		}

		protected override void OnSetIntensity(float intensity)
        {
            if (fmodSrc != null)
            {
                // Every listed parameter gets the same value, already passed through the base
                // class's optional response curve.
                foreach ( var fxp in fxParams )
                {
                    fmodSrc.SetParameter(fxp.name, intensity);
                }
            }
        }

        protected override void OnSetEnabled(bool enable)
        {
            if (fmodSrc == null) return;
            // The playing checks keep Play from being called on a running event and Stop from
            // being called on an idle one.
            if (enable)
            {
                if (!fmodSrc.IsPlaying())
                    fmodSrc.Play();
            }
            else
            {
                if (fmodSrc.IsPlaying())
                    fmodSrc.Stop();
            }
        }

        public override void Burst()
        {
            if (fmodSrc != null)
                fmodSrc.Play();
        }


        private void OnDisable()
        {
            if (fmodSrc != null && fmodSrc.IsPlaying())
                fmodSrc.Stop();
        }
    }
}
