/*
 * Network start position that, when selected in the editor, draws a purple ring and arrow showing
 * where it stands and which way it faces.
 */
using UnityEngine;
using UnityEngine.Networking;

namespace BalsaCore.Scenery {
    public class Scn_SpawnPoint : NetworkStartPosition
    {
        private void OnDrawGizmosSelected() {
            Gizmos.color = XKCDColors.ElectricPurple;
            //draw an arrow with an arc base
            GizmoDrawUtil.DrawArc(transform.position, Vector3.up, transform.forward, 5, 355, 0.5f, 12);
            // The arrow starts 0.3 ahead of the point and is 0.4 long.
            GizmoDrawUtil.DrawArrow(transform.position + transform.forward * 0.3f, transform.forward * 0.4f, XKCDColors.ElectricPurple, 0.08f);
        }
    }
}
