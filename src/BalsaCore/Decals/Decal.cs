/*
 * A serializable record of one painted decal: which texture by ID, its tint, placement, target
 * object, size, angle, depth, two-sidedness, clipping mode and blend values, most of them tagged
 * for saving in config. The texture and its UV rect are not tagged for saving; they are looked up
 * through DecalBase by ID whenever SetDecal runs. GetUVPaintBlendMode maps XDPaint blend modes to
 * the float values kept in blendingMode.
 */
using System;
using UnityEngine;
using XDPaint;

namespace BalsaCore.Decals {
	[Serializable]
	public class Decal
	{
		[CfgField(CfgFields.CfgContext.Save)] [SerializeField] protected int decalID;
		[CfgField(CfgFields.CfgContext.Save)] public Color color;
		[CfgField(CfgFields.CfgContext.Save)] public Vector3 rP;
		[CfgField(CfgFields.CfgContext.Save)] public Quaternion rQ;
		public GameObject targetGO;
		[CfgField(CfgFields.CfgContext.Save)] public float angle;
		[CfgField(CfgFields.CfgContext.Save)] public float size;
		[CfgField(CfgFields.CfgContext.Save)] public int depth;
		[CfgField(CfgFields.CfgContext.Save)] public bool twoSided;
		[CfgField(CfgFields.CfgContext.Save)] public float alpha;
		[CfgField(CfgFields.CfgContext.Save)] public float depthAlpha;
		[CfgField(CfgFields.CfgContext.Save)] public float blendingMode;
		[SerializeField] protected Texture2D decal;
		[SerializeField] protected Vector4 decalUV;
		[CfgField(CfgFields.CfgContext.Save)] public Clipping clipping = Clipping.Set;
		public bool visible = true;
		/// <summary>
		/// Leaves decalID at 0, the texture null, clipping at Set and visible true; a later
		/// SetDecal(0) still loads because the texture is null.
		/// </summary>
		public Decal(){}
		public Decal(int decalID, Color color, Vector3 rP, Quaternion rQ, GameObject targetGO, float angle, float size, int depth, bool twoSided, Clipping clipping, float alpha = 1f, float depthAlpha = 1f, float blendingMode = 0f){
			// SetDecal runs first; on a fresh instance the texture is null, so the lookup happens
			// even when decalID is 0.
			SetDecal(decalID);
			this.color = color;
			this.rP = rP;
			this.rQ = rQ;
			this.targetGO = targetGO;
			this.angle = angle;
			this.size = size;
			this.depth = depth;
			this.twoSided = twoSided;
			this.clipping = clipping;
			this.alpha = alpha;
			this.depthAlpha = depthAlpha;
			this.blendingMode = blendingMode;
		}

		public int DecalID => decalID;

		/// <summary>
		/// Reloads the texture when the ID changes or no texture is loaded yet.
		/// </summary>
		public void SetDecal(int decalID) {
			// The null check makes a call with the same ID retry the lookup if an earlier one
			// returned nothing, for example when no DecalBase existed yet.
			if (decalID != this.decalID || decal == null) {
				this.decalID = decalID;
				// decalUV is filled through ref; when no DecalBase instance exists the call is
				// skipped, the texture stays null and decalUV keeps its old value.
				this.decal = DecalBase.GetDecalTexture(decalID, ref decalUV);
			}
		}

		public static float GetUVPaintBlendMode(ColorBlendingMode blendingMode, bool inverse = false){
			switch(blendingMode){
				case global::XDPaint.ColorBlendingMode.Lerp: return 0f;
				case global::XDPaint.ColorBlendingMode.Usual: return 1f;
				// Mask gives 2, or 3 when inverse is true, which is the same value DarkAtBack
				// gets.
				case global::XDPaint.ColorBlendingMode.Mask: return inverse ? 3f : 2f;
				case global::XDPaint.ColorBlendingMode.DarkAtBack: return 3f;
				case global::XDPaint.ColorBlendingMode.DarkAtFront: return 4f;
			}
			// Any other mode falls back to 0, the same value as Lerp.
			return 0f;
		}

		public enum Clipping{
			All = 0,
			Set = 1,
			Tgt = 2,
		}
	}
}
