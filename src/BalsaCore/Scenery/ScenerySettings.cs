/*
 * Exposes the first ScenerySettings to wake as a static singleton that carries the sea level and
 * the sun light reference.
 */
using UnityEngine;

namespace BalsaCore.Scenery
{
    public class ScenerySettings : MonoBehaviour
    {
        protected static ScenerySettings instance;
        public static ScenerySettings Instance => instance;

        public float SeaLevel = -0.1f;

        public Scn_SunLight SunLight;

        protected void Awake()
        {
            if(instance != null)
            {
                // Only this duplicate component is destroyed; its GameObject stays.
                Destroy(this);
                return;
            }

            instance = this;
        }
    }
}
