/*
 * Empty abstract base shared by map node markers such as the fast-travel and windsock markers.
 */
using UnityEngine;

namespace BalsaCore.Scenery {
    public abstract class Scn_MapNodeMarkerBase : MonoBehaviour
    {
        
    }
}
