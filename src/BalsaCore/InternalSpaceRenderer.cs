namespace BalsaCore
{
	/// <summary>
	/// Base for renderers that react to internal and external view switches through a static,
	/// shared event.
	/// </summary>
	public abstract class InternalSpaceRenderer : UnityEngine.MonoBehaviour
	{
		/// <summary>
		/// Notified from Ship.cs when a change from IntSp-ExtSp happens.
		/// This needs to be hooked by all scene renderers that depend on
		/// knowing a new scene reenderer will start (disabling all ext renderers and
		/// changing overlay cams) - not necessary in hooks that use 'built on top' internal view
		/// </summary>
		public static UnityEngine.Events.Generic.GUnityEvent<bool> OnInternalViewToggle = new UnityEngine.Events.Generic.GUnityEvent<bool>();
		/// <summary>
		/// Listening only while enabled keeps disabled renderers from receiving toggles. The
		/// matching removal is in OnDisable.
		/// </summary>
		protected void OnEnable()
		{
			OnInternalViewToggle.AddListener(onInternalViewToggle);
		}

		protected virtual void onInternalViewToggle(bool ivEnabled) { }

		protected void OnDisable()
		{
			OnInternalViewToggle.RemoveListener(onInternalViewToggle);
		}
	}
}
