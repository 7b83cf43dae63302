using System;

/// <summary>
/// Time at which an add-on should invoke itself.
/// </summary>
public enum AddonInvokeTime {
	/// <summary>
	/// Invoke at scene load.
	/// </summary>
	OnLoaded,
	/// <summary>
	/// Invoke when main menu state is entered. 
	/// </summary>
	MainMenu,
	/// <summary>
	/// Invoke when a flight scene has loaded.
	/// </summary>
	Flight
}

/// <summary>
/// Receives the shift to add to world positions and the origin after the shift.
/// </summary>
public interface IOriginFloater {
    void onOriginShift(Vector3d shift, Vector3d origin);
}

/// <summary>
/// Bit flags so one binding can drive several axes; values must stay powers of two.
/// </summary>
[Serializable, Flags]
public enum FSInputAxis {
    NONE = 0,
    PITCH = 1,
    YAW = 2,
    ROLL = 4,
    THROTTLE = 8,
    ChA = 16,
    ChB = 32,
    ChC = 64,
    ChD =128
}

[Serializable, Flags]
public enum FSChannels {
    None = 0,
    T1 = 1,
    T2 = 2,
    T3 = 4,
    T4 = 8
}

/// <summary>
/// Stores unity layer as enums.
/// </summary>
public enum BalsaLayers {
    /// <summary>
    /// The default system-side layer, of no special significance. Nothing should be set to this if it can help it.
    /// </summary>
    Default,

    /// <summary>
    /// System-side layer. Don't use unless necessary.
    /// </summary>
    TransparentFX = 1,

    /// <summary>
    /// Layer intended for colliders used for raycasts that should still allow us to move. e.g Radar Altimeters.
    /// </summary>
    Ignore_Raycast = 2,

    /// <summary>
    /// Layer intended for water surfaces.
    /// </summary>
    Water = 4,

    /// <summary>
    /// Internal Unity UI layer.
    /// </summary>
    UI = 5,

    /// <summary>
    /// Layers 8 and up are project-defined; the numbers must match the project layer settings.
    /// </summary>
    self = 8,

    /// <summary>
    /// UI layer for important message popups.
    /// </summary>
    UI_popup = 9,
    
    /// <summary>
    /// UI to be used in a 3D environment.
    /// </summary>
    UI_world = 10,

    ownHead = 11,

    player = 12,

    /// <summary>
    /// Layer for target markers and reticles which may appear over targets in flight.
    /// </summary>
    reticles = 13,

    /// <summary>
    /// Layer for scenery which registered as interactable.
    /// </summary>
    scenery_interactable = 14,

    scenery = 15,

    scenery_far = 16,

    vegetation = 17,

    mapObjects = 18,

    /// <summary>
    /// Layer for character ragdolls.
    /// </summary>
    characters = 19,
    
    playerbounds = 20,

    /// <summary>
    /// Landed parts.
    /// </summary>
    parts_nonSelectable = 21,

    /// <summary>
    /// Layer with colliders within a Balsa visual interior.
    /// </summary>
    interior = 22,

    /// <summary>
    /// Layer with graphics components in a Balsa visual interior. Exclude this from reflection probes.
    /// </summary>
    interiorfx = 23,


    OOI = 24,

    /// <summary>
    /// Layer with ground for vehicles that should be invulnerable.
    /// </summary>
    vehicle_safe = 25,


    UI_screen = 29,

    UI_overlay = 30,

    UI_topMost = 31,
}

#region Queries

#endregion

#region Terrain

public enum WalkDirection {
    Left,
    Right,
    Up,
    Down,
    Near,
    Far
}

#endregion

#region UI

#endregion

#region Units

#endregion

#region Input


#endregion

#region FlightComputer

#endregion
