/*
 * Generic trigger area that tracks one activator of type T at a time: a collider on a layer in
 * objectMask with a T on itself or a parent starts it, and only that same collider's exit ends it.
 * Subclasses react through the two abstract hooks.
 */
using UnityEngine;

namespace BalsaCore.Scenery
{
    public abstract class Scn_TriggerAreaBase<T> : MonoBehaviour where T : class
    {
		public Collider trigger {
			get {
				if (_trigger == null) _trigger = GetComponent<Collider>();
				return _trigger;
			}
		}
		[SerializeField] protected Collider _trigger;
		protected T activator;
		protected Collider enterer;
		[SerializeField] protected LayerMask objectMask;

		protected void OnTriggerEnter(Collider c) {
			// Tests the collider's layer bit against the mask, e.g. layer 8 is bit 256.
			if (((1 << c.gameObject.layer) & objectMask) != 0) {
				var entering = c.gameObject.GetComponentInParent<T>();
				if (entering != null) {
					// A second entrant replaces the tracked one, so the first one's later exit is
					// ignored.
					activator = entering;
					enterer = c;
					OnActivatorEnter(c, activator);
				}
			}
		}

		protected void OnTriggerExit(Collider c) {
			if (c == enterer) {
				OnActivatorExit(c, activator);
				enterer = null;
				activator = default(T);
			}
		}

		protected abstract void OnActivatorEnter(Collider collider, T activator);
		protected abstract void OnActivatorExit(Collider collider, T activator);
	}
}
