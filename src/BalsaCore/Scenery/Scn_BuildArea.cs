/*
 * A trigger volume that marks a build area. When an IBuildAreaTriggerActivator enters or leaves,
 * it is passed this area through OnBuildAreaTriggerEnter or OnBuildAreaTriggerExit. The
 * inspector-set name, player spots, exit spots and workshop building are public for that code to
 * read.
 */
using System.Collections.Generic;
using UnityEngine;
using BalsaCore.Workshop;

namespace BalsaCore.Scenery
{
    public interface IBuildAreaTriggerActivator
    {
        public void OnBuildAreaTriggerEnter(Scn_BuildArea buildArea);
        public void OnBuildAreaTriggerExit(Scn_BuildArea buildArea);
    }

    public class Scn_BuildArea : Scn_TriggerAreaBase<IBuildAreaTriggerActivator>
    {
        //---set in inspector---//

        public string areaName = "Build Area";

        public List<Transform> playerSpots;
        public List<Transform> exitSpots;

        public WorkshopBuilding workshopExterior;


        protected override void OnActivatorEnter(Collider collider, IBuildAreaTriggerActivator activator)
        {
            activator.OnBuildAreaTriggerEnter(this);
        }

        protected override void OnActivatorExit(Collider collider, IBuildAreaTriggerActivator activator)
        {     
            // On exit, a null activator is skipped rather than called.
            if(activator != null)
                activator.OnBuildAreaTriggerExit(this);
        }

        protected void OnDrawGizmosSelected()
        {
            // Player spots draw as blue arrows and exit spots as orange ones, each half a unit
            // along the spot's forward axis. Both lists must be assigned for the gizmo to draw.
            foreach (Transform spot in playerSpots)
            {
                GizmoDrawUtil.DrawArrow(spot.position, spot.forward * 0.5f, XKCDColors.CornflowerBlue);
            }
            foreach (Transform spot in exitSpots)
            {
                GizmoDrawUtil.DrawArrow(spot.position, spot.forward * 0.5f, XKCDColors.RustOrange);
            }
        }
    }


}
