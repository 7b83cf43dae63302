using System.Collections.Generic;
using UnityEngine;

namespace BalsaCore.Decals {
	/// <summary>
	/// The scene's decal provider: a decal ID is an index into its list of decals.
	/// </summary>
	public class DecalLibrary : DecalBase
	{
		public List<DecalSO> decals = new List<DecalSO>();

		/// <summary>
		/// The whole texture is used, so uv is (0, 0, 1, 1). An ID outside the list gets the blank
		/// texture.
		/// </summary>
		protected override Texture2D OnGetDecalTexture(int decalID, ref Vector4 uv) {
			uv = new Vector4(0f, 0f, 1f, 1f);
			if (decalID < 0 || decalID >= decals.Count || decals[decalID] == null) return blankTexture;
			return decals[decalID].decal;
		}
	}
}
