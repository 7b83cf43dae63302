/*
 * Trigger area that tells an entering teleport activator about itself, with a destination
 * transform and caption, and tells it again when it leaves.
 */
using UnityEngine;

namespace BalsaCore.Scenery
{
    public class Scn_TeleportTrigger : Scn_TriggerAreaBase<ITeleportTriggerActivator>
    {
        [SerializeField] public Transform destination;
        [SerializeField] public string caption = string.Empty;
        
		protected override void OnActivatorEnter(Collider collider, ITeleportTriggerActivator activator) {
			activator.OnTeleportEnter(this);
		}

		protected override void OnActivatorExit(Collider collider, ITeleportTriggerActivator activator) {
			activator.OnTeleportExit(this);
		}
    }
}
