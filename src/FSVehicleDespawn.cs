/*
 * Waypoint marker whose editor drawing adds a sphere with a radius equal to threshold.
 */
using UnityEngine;
using BalsaCore;
using DirectLineRendering;

public class FSVehicleDespawn : FSWaypointMarker
{
    public override void OnScenarioEditorDraw(ScnObjectTypes objVisibilityMask)
    {
        base.OnScenarioEditorDraw(objVisibilityMask);
        
        if (!ScnObjectTypesUtil.IsSet(objVisibilityMask, ScnObjectTypes.DespawnPoints))
            return;
        
        // The segment count is threshold truncated to int, with a minimum of 4, so a threshold of
        // 20 gives 20 segments.
        DLR.DrawWireSphere(transform.position, threshold, BalsaColors.NotSoGoodOrange, (int)Mathf.Max(4, threshold));
        DrawGroundStem(objVisibilityMask);
    }
}
