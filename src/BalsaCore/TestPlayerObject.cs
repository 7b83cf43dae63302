using UnityEngine;
using BalsaCore.Scenery;

namespace BalsaCore
{
    /// <summary>
    /// activator for this part of the system, to be put onto the players
    /// actual ship, not on the view transform (though they should match)
    /// 
    /// supposedly, its better if this is placed into the engine Module to reuse the
    /// state interface, but wont matter much
    /// </summary>
    public class TestPlayerObject : MonoBehaviour, IAmbienceTriggerActivator, Scenery.IBuildAreaTriggerActivator, ITeleportTriggerActivator
    {
        /// <summary>
        /// Entering a build area opens its workshop.
        /// </summary>
        public void OnBuildAreaTriggerEnter(Scn_BuildArea buildArea)
        {
            if (buildArea.workshopExterior != null) buildArea.workshopExterior.SetOpenState(true);
        }

        public void OnBuildAreaTriggerExit(Scn_BuildArea buildArea) { }

        /// <summary>
        /// Moves the player to the destination's pose; without a destination it stays.
        /// </summary>
        public bool OnTeleportEnter(Scn_TeleportTrigger teleport)
        {
            if (teleport.destination == null) return false;
            transform.SetPositionAndRotation(teleport.destination.position, teleport.destination.rotation);
            return true;
        }

        public void OnTeleportExit(Scn_TeleportTrigger teleport) { }
    }
}
