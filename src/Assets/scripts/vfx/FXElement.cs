/*
 * Base class for effect pieces that a controller drives with a 0–1 intensity and an on/off state.
 * Subclasses implement the init, intensity, enable and burst hooks. Awake runs init, and in edit
 * mode every inspector change runs init and reapplies the stored intensity so the effect previews
 * live.
 */
using NaughtyAttributes;
using UnityEngine;
using static Assets.scripts.vfx.FSCurve;


namespace Assets.scripts.vfx
{
    public abstract class FXElement : MonoBehaviour
    {
        public string fxSystemID;
        [SerializeField, Range(0, 1)] protected float _intensity;

        [SerializeField] protected bool useIntensityCurve;
        [SerializeField, ShowIf("useIntensityCurve")] protected FSCurve intensityResponseCurve =
            new FSCurve(CurvePrimitive.Exponential, 0f, 1f, 0f, 1f);


        private bool isEnabled;
        ///<summary>Should not be directly used by FX Controller handling FXSystem !</summary>
        protected abstract void OnInit();
        protected abstract void OnSetIntensity(float fxintensity);
        protected abstract void OnSetEnabled(bool enable);

        public abstract void Burst();


        public float Intensity { get => _intensity; protected set => _intensity = value; }
        protected void OnValidate()
        {
			// Play mode relies on Awake alone for init.
			if (!Application.isPlaying)
			{
				OnInit();
				SetIntensity(_intensity);
			}
        }
        public bool IsEnabled { get => isEnabled; protected set => isEnabled = value; }

        protected void Awake()
        {
            OnInit();
        }

        /// <summary>
        /// The raw value is stored, while the subclass receives the curve-mapped value.
        /// </summary>
        public void SetIntensity(float intensity)
        {
			_intensity = intensity;
            OnSetIntensity(GetFxIntensity(_intensity));
        }

        public float GetFxIntensity(float intensity)
        {
            // When the curve is off, intensity passes through unchanged, e.g. 0.3 stays 0.3.
            if (useIntensityCurve)
            {
                return intensityResponseCurve.curve.Evaluate(intensity);
            }
            return intensity;
        }

        public void SetEnabled(bool enable)
        {
            isEnabled = enable;
            OnSetEnabled(isEnabled);
        }
    }
}
