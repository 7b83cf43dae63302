/// <summary>
/// Which of the engine's per-frame messages a behaviour does its work in.
/// </summary>
public enum UpdateMoment
{
    Update,
    FixedUpdate,
    LateUpdate
}
