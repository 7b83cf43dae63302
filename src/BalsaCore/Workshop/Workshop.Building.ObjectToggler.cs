/*
 * Moves an exterior piece such as a door between two stored states, open and closed. It either
 * fires an Animator trigger or sets the stored local pose, and sets the object's active flag from
 * the state.
 */
using UnityEngine;
using UnityEngine.Serialization;
using NaughtyAttributes;

namespace BalsaCore.Workshop {
	public class WorkshopExtObject : MonoBehaviour {
		public bool open { get; protected set; }
		[SerializeField] protected Animator animator;
		public State Open;
		public State Closed;

		[System.Serializable]
		public class State {
			public bool useAnimation;
			[DisableIf("useAnimation")] public Vector3 localPosition;
			[DisableIf("useAnimation")] public Quaternion localRotation;
			[EnableIf("useAnimation")] public string animTriggerName;
			/// <summary>
			/// Also loads values serialized under the name enabled.
			/// </summary>
			[FormerlySerializedAs("enabled")] public bool GOEnabled;
		}

		public void SetState(bool open) {
			if (open) {
				// The trigger is used only when the state asks for animation, names a trigger and
				// an animator is assigned; otherwise the stored pose is applied.
				if (Open.useAnimation && !Open.animTriggerName.IsNullOrEmpty() && animator != null) {
					//play back animation
					animator.ResetTrigger(Closed.animTriggerName);
					// The opposite trigger is reset first so a pending one cannot fire after this
					// one.
					animator.SetTrigger(Open.animTriggerName);
				} else {
					transform.localPosition = Open.localPosition;
					transform.localRotation = Open.localRotation;
				}

				gameObject.SetActive(Open.GOEnabled);
			} else {
				if (Closed.useAnimation && !Closed.animTriggerName.IsNullOrEmpty() && animator != null) {
					//play back animation
					animator.ResetTrigger(Open.animTriggerName);
					animator.SetTrigger(Closed.animTriggerName);
				} else {
					transform.localPosition = Closed.localPosition;
					transform.localRotation = Closed.localRotation;
				}

				gameObject.SetActive(Closed.GOEnabled);
			}

			this.open = open;
		}

		[ContextMenu("SetAsOpen")]
		public void SetAsOpen() {
			Open.localPosition = transform.localPosition;
			Open.localRotation = transform.localRotation;
			// Captures the current pose and active flag; animation is switched on exactly when a
			// trigger name is set.
			Open.useAnimation = !Open.animTriggerName.IsNullOrEmpty();
			Open.GOEnabled = gameObject.activeSelf;
		}

		[ContextMenu("SetAsClosed")]
		public void SetAsClosed() {
			Closed.localRotation = transform.localRotation;
			Closed.localPosition = transform.localPosition;
			Closed.useAnimation = !Closed.animTriggerName.IsNullOrEmpty();
			Closed.GOEnabled = gameObject.activeSelf;
		}

		[ContextMenu("ToggleState")]
		public void ToggleState() {
			SetState(!open);
		}
	}
}
