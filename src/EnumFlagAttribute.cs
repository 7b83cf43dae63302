using UnityEngine;

/// <summary>
/// Marks a [Flags] enum field to be edited as a set of flags in the inspector.
/// </summary>
public class EnumFlagAttribute : PropertyAttribute
{
}
