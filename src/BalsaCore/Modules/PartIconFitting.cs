/*
 * Serializable placement settings for a part's icon, namely center, size, rotation and a phase
 * angle held to 0 to 360 in the inspector, read from and written to config nodes by key.
 */
using System;
using UnityEngine;

namespace BalsaCore.Modules {
	[Serializable]
	public class PartIconFitting : IConfigNodeAdv {
		public Vector3 center = Vector3.zero;
		public float size = 1f;

		[EulerAngles]
		public Quaternion rotation = Quaternion.identity;

		[Range(0f, 360f)] 
		public float phase = 0;

		/// <summary>
		/// Every key is optional on load, so missing ones keep the defaults: zero center, size 1,
		/// identity rotation, phase 0.
		/// </summary>
		public void Load(ConfigNode node, CfgFields.CfgContext context) {
			if (node.HasValue("center")) center = RWUtil.ParseVector3(node.GetValue("center"));
			if (node.HasValue("size")) size = float.Parse(node.GetValue("size"));
			if (node.HasValue("rotation")) rotation = RWUtil.ParseQuaternion(node.GetValue("rotation"));
			if (node.HasValue("phase")) phase = float.Parse(node.GetValue("phase"));
		}

		/// <summary>
		/// All four values are written every time, whether or not they were loaded.
		/// </summary>
		public void Save(ConfigNode node, CfgFields.CfgContext context) {
			node.AddValue("center", RWUtil.WriteVector(center));
			node.AddValue("size", size);
			node.AddValue("rotation", RWUtil.WriteQuaternion(rotation));
			node.AddValue("phase", phase);
		}
	}
}
