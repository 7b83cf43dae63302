/*
 * Marks the scene's sun and exposes its Light component, fetched on first access and cached
 * afterwards.
 */
using UnityEngine;

namespace BalsaCore.Scenery {
	[RequireComponent(typeof(Light))]
	public class Scn_SunLight : MonoBehaviour
	{
		protected Light _light;
		public Light light {
			get {
				if (_light == null) _light = GetComponent<Light>();
				return _light;
			}
		}
	}
}
