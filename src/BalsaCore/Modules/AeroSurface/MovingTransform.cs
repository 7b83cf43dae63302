/*
 * Serializable link to a model transform with an influence weight and mirror axis, read from and
 * written to config nodes. SetZero records the current local rotation as the rest pose, and
 * DeltaRot then reports how far the transform has turned from it, so SetZero must run first.
 */
using System;
using System.Reflection.Emit;
using UnityEngine;

namespace BalsaCore.Modules.AeroSurface {
	[Serializable]
	public class MovingTransform : IConfigNodeAdv
	{
		public ModelTransform transform = new ModelTransform();
		[Range(0f,1f)] public float influence = 1f;
		public Vector3 mirrorAxis = Vector3.zero;
		[SerializeField] protected Quaternion r0;

		public void SetZero() {
			if (transform.transform != null) r0 = transform.localRotation;
		}

		/// <summary>
		/// Inverse of the rest rotation times the current local rotation; identity when no
		/// transform is bound.
		/// </summary>
		public Quaternion DeltaRot => transform.transform == null ? Quaternion.identity : r0.Inverse() * transform.localRotation;

		public void Load(ConfigNode node, CfgFields.CfgContext context) {
			// Each key is optional; a missing one keeps the field's current value.
			if (node.HasValue("transform")) transform.Parse(node.GetValue("transform"));
			if (node.HasValue("influence")) influence = float.Parse(node.GetValue("influence"));
			if (node.HasValue("mirror")) mirrorAxis = RWUtil.ParseVector3(node.GetValue("mirror"));
		}

		public void Save(ConfigNode node, CfgFields.CfgContext context) {
			node.AddValue("transform", transform.Write());
			node.AddValue("influence", influence);
			node.AddValue("mirror", RWUtil.WriteVector(mirrorAxis));
		}
	}
	
}
