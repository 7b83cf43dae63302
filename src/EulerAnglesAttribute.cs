using UnityEngine;

/// <summary>
/// Marks a Quaternion field to be edited as Euler angles in the inspector.
/// </summary>
public class EulerAnglesAttribute : PropertyAttribute
{
}
