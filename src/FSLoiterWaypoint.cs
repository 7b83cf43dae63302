/*
 * Marker that stores loiter settings and sits height units above its transform; in the scenario
 * editor it draws the loiter circle at that raised point.
 */
using DirectLineRendering;
using UnityEngine;

/**
 * A waypoint that assigns a loiter command
 */
public class FSLoiterWaypoint : FSMarker
{
    [SerializeField] public float loiterRadius = 80;
    [SerializeField] public float speed = 24;
    [SerializeField] public float height = 45;
    [SerializeField] public float leadTime = 3;
    [SerializeField] public float roundabouts = 1;
    [SerializeField] public bool ccw = false;
    
    public override void OnScenarioEditorDraw(BalsaCore.ScnObjectTypes objVisibilityMask)
    {
        base.OnScenarioEditorDraw(objVisibilityMask);
        
        if (!BalsaCore.ScnObjectTypesUtil.IsSet(objVisibilityMask, BalsaCore.ScnObjectTypes.LoiterPoints))
            return;

        // The segment count is twice the radius truncated to int, with a minimum of 12, so radius
        // 80 gives 160 segments and radius 3 gives 12.
        DLR.DrawCircle(GetPosition(), Vector3.up, loiterRadius, XKCDColors.LightPeriwinkle, Mathf.Max((int)loiterRadius * 2, 12));
        DrawGroundStem(objVisibilityMask);
    }

    public override Vector3 GetPosition()
    {
        return base.GetPosition() + Vector3.up * height;
    }
}
