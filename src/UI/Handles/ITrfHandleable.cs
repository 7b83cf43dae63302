using BalsaCore;
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.Events;

namespace UI.Handles {
	/// <summary>
	/// Get and set pair for an object's world-space position and rotation.
	/// </summary>
	public interface ITrfHandleable {
		Vector3 GetPosition();
		void SetPosition(Vector3 wpos);
		Quaternion GetRotation();
		void SetRotation(Quaternion wrot);
	}
}
