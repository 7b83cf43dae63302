/*
 * Static helpers for height above sea level and the scenery below a world point, each casting down
 * no farther than that height.
 */
using BalsaCore.Scenery;
using UnityEngine;

namespace BalsaCore.Sim
{
	public class BalsaPhysics {
		public static float GetHeightFromTerrain(Vector3 wpos) {
			var alt = (float)GetAltitude(wpos);
			// The ray is only as long as the altitude, so scenery below sea level is never hit; -1
			// means at or below sea level or no hit.
			if (alt > 0 && Physics.Raycast(wpos, Vector3.down, out var hit, alt, BalsaLayers.scenery.BitMask(),
				    QueryTriggerInteraction.Ignore)) return hit.distance;
			return -1f;
		}

		public static Vector3 GetTerrainUnderPoint(Vector3 wpos)
		{
			var alt = (float)GetAltitude(wpos);
			if (alt > 0 && Physics.Raycast(wpos, Vector3.down, out var hit, alt, BalsaLayers.scenery.BitMask(),
				    QueryTriggerInteraction.Ignore)) return hit.point;
			// Without a hit, returns the sea-level point straight below.
			return wpos - Vector3.up * alt;
		}

		public static double GetAltitude(Vector3 point)
		{
			// Sea level counts as 0 when no ScenerySettings instance exists.
			return FloatingOrigin.GetAbsoluteWPos(point).y - (ScenerySettings.Instance?.SeaLevel ?? 0f);
		}

		public static double GetAltitude_AbsWS(Vector3d absoluteWpos)
		{
			return absoluteWpos.y - (ScenerySettings.Instance?.SeaLevel ?? 0f);
		}
	}
}
