/*
 * Maps intensity onto a Light on the same object, lerping brightness and colour. Enabling toggles
 * the light, and a burst does nothing.
 */
using System;
using UnityEngine;

namespace Assets.scripts.vfx
{
    [Serializable,ExecuteAlways]
    public class FXLight : FXElement
    {
        [SerializeField] private Vector2 lightIntensity;
        [SerializeField] private Color colorMax;
        [SerializeField] private Color colorMin;

        private Light lightComp;
        protected override void OnInit()
        {
            lightComp = GetComponent<Light>();
        }

        protected override void OnSetEnabled(bool enable)
        {
            lightComp.enabled = enable;
        }

        protected override void OnSetIntensity(float intensity)
        {
            lightComp.intensity = Mathf.Lerp(lightIntensity.x, lightIntensity.y, intensity); 
            // At 0 the colour is colorMin and at 1 it is colorMax.
            lightComp.color = Color.Lerp(colorMin,colorMax,intensity);
        }

        public override void Burst()
        {
        }
    }
}
