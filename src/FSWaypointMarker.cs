/*
 * Route marker with inbound speed and reach threshold settings that draws itself and an arrow to
 * its next marker.
 */
using UnityEngine;
using DirectLineRendering;

public class FSWaypointMarker : FSMarker
{
    /// <summary>
    /// Clears from and next, but leaves fallback set.
    /// </summary>
    [ContextMenu("ClearLinks")]
    protected void ClearLinks()
    {
        from = null;
        next = null;
    }

    [ContextMenu("AutoRename")]
    protected void AutoRename()
    {
        // Names the marker from its sibling index, for example "waypoint 3" for the fourth child.
        name = "waypoint " + transform.GetSiblingIndex();
    }

    public float inboundSpeed = 25;
    public float threshold = 20;
    
    [SerializeField] protected Color wpColor = BalsaColors.NotSoGoodOrange;

    public override Vector3 GetPosition()
    {
        return transform.position;
    }

    public override void OnScenarioEditorDraw(BalsaCore.ScnObjectTypes objVisibilityMask)
    {
        if (!BalsaCore.ScnObjectTypesUtil.IsSet(objVisibilityMask, BalsaCore.ScnObjectTypes.Waypoints))
            return;

        DLR.DrawWireSphere(transform.position, 0.5f, wpColor, 4);
        DLR.DrawCrosshairs(transform.position, 1.0f, wpColor);
        if (next != null)
        {
            DrawLink(this, next);
        }
        
        DrawGroundStem(objVisibilityMask);
    }

    /// <summary>
    /// The direction is divided by the distance, floored at 1, and the arrow is the distance minus
    /// 1, floored at 1. Markers 10 apart get a 9-long arrow that stops short of the next marker.
    /// </summary>
    private void DrawLink(FSMarker w0, FSMarker w1)
    {
        Vector3 dpos = w1.GetPosition() - w0.GetPosition();
        float l = Mathf.Max(1.0f, dpos.magnitude);
        dpos /= l;
        DLR.DrawArrow2(w0.GetPosition(), dpos * Mathf.Max(1, (l - 1.0f)), Color.gray, 1);
    }
}
