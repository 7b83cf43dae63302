/*
 * Abstract MonoBehaviour that serves decal textures through static methods: the first instance to
 * wake becomes the shared one, and subclasses supply the ID-to-texture lookup.
 */
using BalsaCore.Scenery;
using UnityEngine;

namespace BalsaCore.Decals {
	public abstract class DecalBase : MonoBehaviour
	{
		[SerializeField] protected Texture2D blankTexture;
		protected static DecalBase baseInstance;
		protected abstract Texture2D OnGetDecalTexture(int decalID, ref Vector4 uv);

		/// <summary>
		/// Throws if no instance has woken yet, unlike GetDecalTexture, which returns null then.
		/// </summary>
		public static Texture2D BlankTexture => baseInstance.blankTexture;
		
		public static Texture2D GetDecalTexture(int decalID, ref Vector4 uv) {
			return baseInstance?.OnGetDecalTexture(decalID, ref uv);
		}

		public static DecalBase BaseInstance => baseInstance;
		protected void Awake() {
			if (baseInstance == null) baseInstance = this;
		}
	}
}
