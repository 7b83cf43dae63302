/*
 * Marks a map location with a radius, shown in the editor as a wire sphere of that size.
 */
using UnityEngine;

namespace BalsaCore.Scenery {
    public class Scn_MapLocation : MonoBehaviour
    {
        public float radius;
        private void OnDrawGizmos() {
            GizmoDrawUtil.DrawWireSphere(transform.position, radius, XKCDColors.DarkPeriwinkle);
        }
    }
}
