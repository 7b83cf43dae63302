/*
 * Holds the mesh root of a build surface. When the object is selected in the editor, it draws a
 * gizmo arrow and arc on a plane 0.15 units below the transform along its local up axis.
 */
using UnityEngine;

namespace BalsaCore.Scenery 
{
    public class Scn_BuildSurface : MonoBehaviour
    {
        [Tooltip("The root object for build surface meshes. Objects in its hierarchy will be opacity controlled based on view direction.")]
        public GameObject surfaceGO;

        protected void OnDrawGizmosSelected()
        {
            Vector3 posOnTable = transform.position + transform.up * -0.15f;
            //first draw arrow
            GizmoDrawUtil.DrawArrow(posOnTable + transform.forward * 1f, transform.forward * 1.8f, XKCDColors.TealBlue);

            GizmoDrawUtil.DrawArc(posOnTable, transform.up, transform.forward, 5f, 355f, 1.8f, 64);
        }
    }
}
