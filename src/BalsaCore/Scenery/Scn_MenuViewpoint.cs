using BalsaCore.Workshop;
using UnityEngine;

namespace BalsaCore.Scenery
{
	/// <summary>
	/// The menu needs a default location to point the camera. This is it. 
	/// </summary>
    public class Scn_MenuViewpoint : MonoBehaviour
    {
    	/// <summary>
    	/// Left null, the menu uses a plain viewpoint.
    	/// </summary>
    	[Tooltip("If set to a workshop object, will cause the workshop interior to spawn when used as the menu POV")]
    	public WorkshopBuilding workshop;
    }
}
