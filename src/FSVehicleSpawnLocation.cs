/*
 * Waypoint marker with a team flag mask, defaulting to all teams, that draws a unit sphere and a
 * forward arrow when spawn points are visible.
 */
using DirectLineRendering;
using UnityEngine;
using BalsaCore;

public class FSVehicleSpawnLocation : FSWaypointMarker
{
    [EnumFlag]
    public TeamFlags teamFlag = TeamFlags.All;

    public override void OnScenarioEditorDraw(ScnObjectTypes objVisiblityMask)
    {
        base.OnScenarioEditorDraw(objVisiblityMask);
        
        if (!ScnObjectTypesUtil.IsSet(objVisiblityMask, ScnObjectTypes.SpawnPoints))
            return;
        
        DLR.DrawWireSphere(transform.position, 1.0f, BalsaColors.TrainingBlue, 4);
        DLR.DrawArrow(transform.position, transform.forward, BalsaColors.TharkGreen, .08f);
    }
}
