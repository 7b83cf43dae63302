/*
 * Base class for scenario markers that link to other markers through from, next and fallback.
 * Subclasses can override how position and rotation are read and written, and each marker draws
 * itself in the scenario editor according to a visibility mask.
 */
using UnityEngine;
using UI.Handles;
using BalsaCore.Sim;

public abstract class FSMarker : MonoBehaviour, ITrfHandleable
{
    public FSMarker from;
    public FSMarker next;
    public FSMarker fallback;

    protected string transformURL;
    /// <summary>
    /// Computed on first read and then cached, so later reparenting or renaming does not change it.
    /// </summary>
    public string TransformURL
    {
        get
        {
            if (transformURL == null)
            {
                transformURL = transform.GetTransformPath();
            }
            return transformURL;
        }
    }
    
    public virtual Vector3 GetPosition()
    {
        return transform.position; 
    }

    public virtual Quaternion GetRotation()
    {
        return transform.rotation;
    }

    public virtual void SetPosition(Vector3 wpos)
    {
        transform.position = wpos;
    }

    public virtual void SetRotation(Quaternion wrot)
    {
        transform.rotation = wrot;
    }
    
    public virtual void OnScenarioEditorDraw(BalsaCore.ScnObjectTypes objVisibilityMask)
    {
        
    }

    /// <summary>
    /// Draws a selected marker in the Unity editor with every object type enabled.
    /// </summary>
    protected void OnDrawGizmosSelected()
    {
        OnScenarioEditorDraw(BalsaCore.ScnObjectTypes.All);
    }

    /// <summary>
    /// The stem runs from GetPosition, so subclasses that raise their position get a longer stem.
    /// </summary>
    protected virtual void DrawGroundStem(BalsaCore.ScnObjectTypes objVisibilityMask)
    {
        if (!BalsaCore.ScnObjectTypesUtil.IsSet(objVisibilityMask, BalsaCore.ScnObjectTypes.ScnObjectGroundStems))
            return;
        
        Vector3 at = GetPosition();
        DirectLineRendering.DLR.DrawLine(at, BalsaPhysics.GetTerrainUnderPoint(at), XKCDColors.A(XKCDColors.DarkGrey, .6f));
    }
}
