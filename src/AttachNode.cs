/*
 * Marks an attachment point whose id, node type and profile string are set in the inspector, and
 * draws it as a gizmo while it is selected.
 */
using UnityEngine;

public class AttachNode : AttachBlob
{
    public enum NodeType
    {
        Stack,
        Surface
    };

    public NodeType type;

    [Tooltip("The Attachment shape profile")]
    public string profile;
    
    /// <summary>
    /// Colors the sphere and crosshairs magenta for Stack or cyan for Surface, then adds short
    /// arrows along the local forward and up axes.
    /// </summary>
    protected void OnDrawGizmosSelected()
    {
        switch(type)
        {
            case NodeType.Stack:
                Gizmos.color = Color.magenta;
                break;
            case NodeType.Surface:
                Gizmos.color = Color.cyan;
                break;
        }
        Gizmos.DrawWireSphere(transform.position, .02f);
        GizmoDrawUtil.DrawCrosshairs(transform.position, .02f, Gizmos.color);
        GizmoDrawUtil.DrawArrow(transform.position, transform.forward * .05f, XKCDColors.ElectricLime, .08f);
        GizmoDrawUtil.DrawArrow(transform.position, transform.up * .05f, XKCDColors.DarkGreyBlue, .08f);
    }
}
