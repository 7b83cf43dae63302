/*
 * Marks a point on an object as a port for a named resource. It carries an id for lookup and a
 * side flag for point-to-point pairing.
 */
using UnityEngine;
using BalsaCore;
namespace FSResources.Core
{
    public class ResourcePortNode   :   MonoBehaviour
    {
        public string resourceName = string.Empty;
        [Tooltip("An identifier for the node, so modules can find it")]
        public string id = string.Empty;

        [Tooltip("For resource types that use point-to-point connectivity on automatic connections, " +
            "this represents which side of a pair this node is. Unused otherwise." +
            "\neg: For drive power nodes, propellers have this flag set, while engines don't," +
            " so engines can be paired to props, but not to other engines")]
        public bool p2pPairingFlag = false;
        /// <summary>
        /// When the object is selected in the editor, draws a green wire sphere of radius 0.02 at
        /// the node and an icon whose file name is the resource name plus ".png".
        /// </summary>
        protected void OnDrawGizmosSelected()
        {
            Gizmos.color = BalsaColors.TharkGreen;
            Gizmos.DrawWireSphere(transform.position, 0.02f);
            Gizmos.DrawIcon(transform.position, resourceName + ".png" );
        }
    }
}
