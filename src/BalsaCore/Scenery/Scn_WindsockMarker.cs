/*
 * Map marker for a windsock, drawn in the editor as a 4-unit orange pole with three shrinking
 * rings stepped back from it at 3 units up, plus a small grey ring at its base.
 */
using UnityEngine;

namespace BalsaCore.Scenery {
    public class Scn_WindsockMarker : Scn_MapNodeMarkerBase
    {
	    private void OnDrawGizmos() {
		    GizmoDrawUtil.DrawArrow(transform.position, Vector3.up*4f, XKCDColors.BrightOrange, 0.08f);
		    GizmoDrawUtil.DrawArc(transform.position + Vector3.up*3f, Vector3.forward, Vector3.up, 0, 360, 0.15f, 8);
		    GizmoDrawUtil.DrawArc(transform.position + Vector3.up*3f + Vector3.back*0.2f, Vector3.forward, Vector3.up, 0, 360, 0.12f, 8);
		    GizmoDrawUtil.DrawArc(transform.position + Vector3.up*3f + Vector3.back*0.4f, Vector3.forward, Vector3.up, 0, 360, 0.08f, 8);
		    
		    // Setting the color here makes the base ring grey.
		    Gizmos.color = XKCDColors.DarkGrey;
		    GizmoDrawUtil.DrawArc(transform.position, Vector3.up, Vector3.forward, 0, 360, 0.1f, 6);
	    }
    }
}
