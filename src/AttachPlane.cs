/*
 * Defines a rectangular attachment area in the object's local space and can remap positions on it
 * onto a second quad. TransformQuad lifts a local quad into world space, and MapWposToQuad uses it
 * to turn a world position into size-relative coordinates on the source quad and then back out on
 * the destination quad. GetSrfQuad picks dstQuad when constrainedToArea is on, and atQuad
 * otherwise.
 */
using UnityEngine;
using NaughtyAttributes;

/**
 * The component for defining a 3D object as atachment plane that parts can attach to.
 */
public class AttachPlane : AttachBlob
{
    [Tooltip("The quad that is displayed and usable as an attachment area")]
    public FSQuad atQuad = new FSQuad(Vector3.zero, Vector3.forward, Vector3.up, Vector2.one);
    [Tooltip("If enabled, parts will be constrained to a dst quad")] 
    public bool constrainedToArea = false;
    [ShowIf("constrainedToArea")]
    [Tooltip("Attachments on atQuad are then remapped to this quad.")]
    public FSQuad dstQuad;
    [Tooltip("If enabled, allows parts to attach from both sides.")]
    public bool twoSided = false;
    [Tooltip("Controls whether this plane is used for internal attachment")] 
    public bool isInternal = false;

    /// <summary>
    /// True whenever twoSided is off; no other field is checked.
    /// </summary>
    public bool isWallPlane => !twoSided;

    public void OnDrawGizmosSelected()
    {
        GizmoDrawUtil.DrawXQuad(transform.TransformPoint(atQuad.position),
            transform.TransformDirection(atQuad.normal),
            transform.TransformDirection(atQuad.up),
            atQuad.size, BalsaColors.TharkGreen);

        // The arrow is half the quad's diagonal long, so a size of (2,2) gives an arrow about 1.41
        // long.
        GizmoDrawUtil.DrawArrow(transform.TransformPoint(atQuad.position),
            transform.TransformDirection(atQuad.normal) * atQuad.size.magnitude * 0.5f, BalsaColors.TharkGreen, .08f);

        if (constrainedToArea)
        {
            GizmoDrawUtil.DrawXQuad(transform.TransformPoint(dstQuad.position),
                transform.TransformDirection(dstQuad.normal),
                transform.TransformDirection(dstQuad.up),
                dstQuad.size, BalsaColors.TharkGreen);
            
            GizmoDrawUtil.DrawArrow(transform.TransformPoint(dstQuad.position),
                transform.TransformDirection(dstQuad.normal) * dstQuad.size.magnitude * 0.5f, BalsaColors.TharkGreen, .08f);
        }
    }

    /// <summary>
    /// Position and up go through the full transform, scale included, while normal is only rotated;
    /// size is copied unchanged, so it stays in local units.
    /// </summary>
    public FSQuad TransformQuad(FSQuad q)
    {
        return new FSQuad()
        {
            position = transform.TransformPoint(q.position),
            normal = transform.TransformDirection(q.normal),
            up = transform.TransformVector(q.up),
            size = q.size
        };
    }
    
    public FSQuad InverseTransformQuad(FSQuad q)
    {
        return new FSQuad()
        {
            position = transform.InverseTransformPoint(q.position),
            normal = transform.InverseTransformDirection(q.normal),
            up = transform.InverseTransformVector(q.up),
            size = q.size
        };
    }

    public Vector3 MapWposToAtQuad(Vector3 wpos)
    {
        return MapWposToQuad(wpos, atQuad, atQuad);
    }
    
    public Vector3 MapWposToDstQuad(Vector3 wpos)
    {
        return MapWposToQuad(wpos, atQuad, dstQuad);
    }

    /// <summary>
    /// Projects wpos onto inQuad's plane, divides by inQuad's size, scales by outQuad's size and
    /// places the result on outQuad. Example: both quads share a center, inQuad is 2 wide and
    /// outQuad is 1 wide; a point 0.5 along x becomes 0.25, which lands 0.25 along x on outQuad. A
    /// zero size component gives non-finite results.
    /// </summary>
    protected Vector3 MapWposToQuad(Vector3 wpos, FSQuad inQuad, FSQuad outQuad)
    {
        FSQuad wIn = TransformQuad(inQuad);
        FSQuad wOut = TransformQuad(outQuad);
            
        Vector3 pLocSrfBase = Quaternion.Inverse(wIn.GetRotation()) * (wpos - wIn.position);

        pLocSrfBase.x = pLocSrfBase.x / wIn.size.x;
        pLocSrfBase.y = pLocSrfBase.y / wIn.size.y;
        // Dropping z discards the distance from the plane, so points in front of it and behind it
        // map to the same spot.
        pLocSrfBase.z = 0;
            
        Vector3 pLocDstBase = pLocSrfBase;
        pLocDstBase.x *= wOut.size.x;
        pLocDstBase.y *= wOut.size.y;
            
        
        return wOut.position + wOut.GetRotation() * pLocDstBase;
    }

    public FSQuad GetSrfQuad()
    {
        if (constrainedToArea)
        {
            return dstQuad;
        }
        return atQuad;
    }
    
    public FSQuad GetWSrfQuad()
    {
        return TransformQuad(GetSrfQuad());
    }
}
