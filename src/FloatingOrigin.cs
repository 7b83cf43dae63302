using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves registered objects so the viewer stays near fixedOffset. _origin accumulates the total
/// absolute offset, so absolute position = _origin + world position.
/// </summary>
public class FloatingOrigin : MonoBehaviour
{
    // note: is only applied if there's something for the origin to track
    //      no origin tracking targets == no origin threshold !
    [SerializeField] protected bool bypass = false;

    protected static FloatingOrigin instance;
    public static FloatingOrigin Instance { get { return instance; } }

    // stores all registered behaviors
	protected static List<IOriginFloater> originFloatObjects = new List<IOriginFloater>();

    // SAVE NOTE: serialized here ONLY so it saves, do NOT modify it anywhere but
    // in onOriginShift, and always during a shift event, if not the whole
    // module will be inconsistent !!!
    [SerializeField] protected Vector3d _origin;

    [SerializeField] protected float threshold;

    [SerializeField] protected UpdateMoment updateOn = UpdateMoment.Update;

    [SerializeField, Tooltip("A permanent offset from origin, for centering at somewhere other than 0,0,0")]
    protected Vector3d fixedOffset = Vector3d.zero;

    public delegate void OriginShiftDelegate(Vector3d shift, Vector3d origin);

    public static OriginShiftDelegate OnOriginShift;
    protected float sqrThreshold { get { return threshold * threshold; } }

    protected void Awake()
    {
        // The first FloatingOrigin to wake becomes the instance, and later ones are never used by
        // the static API.
        if (instance == null) instance = this;
	}
	// absolute position management

	public static void Register( IOriginFloater floatingObj ) => originFloatObjects.Add(floatingObj);

	public static void Unregister( IOriginFloater floatingObj ) => originFloatObjects.Remove(floatingObj);

	public static Vector3d GetAbsoluteWPos( Vector3 wpos ) => origin + (Vector3d)wpos;
	
	public static Vector3 GetWPos( Vector3d absPos ) => (Vector3)(absPos - origin);
	
	public static void ResetOrigin()
    {
        // Shifting by the current origin brings _origin back to zero. For example, an origin of
        // (100,0,0) is shifted by (100,0,0) and ends at 0.
        if (instance != null) instance.Shift(instance._origin);
    }

    /// <summary>
    /// From anywhere, returns Vector3d.zero if there is no origin instance
    /// </summary>
    public static Vector3d origin
    {
        get
        {
            return instance?._origin ?? Vector3d.zero;
        }
    }

	protected virtual void FixedUpdate()
    {
        if (updateOn == UpdateMoment.FixedUpdate)
            OriginUpdate();
    }

	protected virtual void Update()
    {
        if (updateOn == UpdateMoment.Update)
            OriginUpdate();
    }
	protected virtual void LateUpdate()
    {
        if (updateOn == UpdateMoment.LateUpdate)
            OriginUpdate();
    }
	protected virtual void OriginUpdate()
    {
		var v = GameCore.GetViewTransform();
		if (v == null || bypass) return;
		TrackTarget(v);
	}

	protected virtual void TrackTarget( Transform tgtTrf )
	{
		// The shift places the view target exactly at fixedOffset. It triggers only once the
		// target is more than threshold away.
		if ((fixedOffset - tgtTrf.position).sqrMagnitude > sqrThreshold)
			Shift(fixedOffset - tgtTrf.position);
	}

	protected virtual void Shift( Vector3d shift )
    {
        // The origin is updated before the listeners run, so every receiver sees the new value.
        _origin -= shift;
        // Iterating backwards lets null entries be removed during the loop without skipping any
        // elements.
        for (int i = originFloatObjects.Count - 1; i >= 0; i--)
        {
            IOriginFloater of = originFloatObjects[i];
            if (of == null)
            { // remove null references, if they exist
                originFloatObjects.RemoveAt(i);
                continue;
            }
            of.onOriginShift(shift, _origin);
        }

        // invoke also main shift receiver
        OnOriginShift?.Invoke(shift, _origin);
    }
}
