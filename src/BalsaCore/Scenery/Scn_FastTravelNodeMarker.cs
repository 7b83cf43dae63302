/*
 * Map marker for a fast-travel stop that lets the editor pick one of several built-in vehicle
 * presets or a custom setup. Choosing a preset from the dropdown copies its data into Settings,
 * while editing Settings directly switches the choice to Custom. The arrival pose in Settings is
 * local to the marker; GetArrivalLocation turns it into world space, and the gizmos draw it next
 * to the vehicle's box.
 */
using System;
using System.Linq;
using NaughtyAttributes;
using UnityEngine;
using XDPaint;

namespace BalsaCore.Scenery {
	public class Scn_FastTravelNodeMarker : Scn_MapNodeMarkerBase
	{
		/// <summary>
		/// The dropdown lists builtInOptions, which OnValidate fills with the preset names, Custom
		/// included.
		/// </summary>
		[NaughtyAttributes.Dropdown("builtInOptions"), OnValueChanged("onBuiltInPrefabChg")] public string builtInPrefab = "None";
		protected string[] builtInOptions;
		[OnValueChanged("onNodeDataChg")] public PrefabData Settings;

		public void OnValidate() {
			//rebuild settings options
			builtInOptions = builtInPrefabs.Select(bp => bp.prefabName).ToArray();
			// An empty selection clears Settings, which also stops gizmo drawing.
			if (builtInPrefab.IsNullOrEmpty()) Settings = null;
		}

		/// <summary>
		/// Shared by all markers; picking an entry copies its values rather than handing this
		/// object out. The Custom entry sets only a name and relies on the PrefabData defaults.
		/// </summary>
		private static PrefabData[] builtInPrefabs = new PrefabData[]{
			new() {
				prefabName = "FastTravelVehicles.WirrawayRover", //Wirraway Rover
				gizmoSize = 
					new Vector3(2f, 2f, 3f),
				gizmoColor = XKCDColors.LightGreyBlue, 
				arrival = new PosRot {
					pos = new Vector3(-2f, 0f, -0.02f),
					rot = Quaternion.Euler(0f, 23f, 0f),
				}
			},
			new() {
				prefabName = "FastTravelVehicles.SnowCat", //wirraway snowcat
				gizmoSize = new Vector3(2f, 3f, 3f),
				gizmoColor = XKCDColors.BurntRed,
				transportName = "Your Transport",
				arrival = new PosRot {
					pos = new Vector3(-2.2f, 0f, 0f),
					rot = Quaternion.Euler(0f, 23f, 0f),
				}
			},
			new() {
				prefabName = "FastTravelVehicles.CityCar", //long shot hatchback
				gizmoSize = new Vector3(2f, 2f, 2f),
				gizmoColor = XKCDColors.CanaryYellow,
				arrival = new PosRot {
					pos = new Vector3(-1.8f, 0f, 0f),
					rot = Quaternion.Euler(0f, 23f, 0f),
				}
			},
			new() {
				prefabName = "Custom", //custom transport
			},
		};
		/// <summary>
		/// Picking a built-in entry assigns a copy of that shared static PrefabData, so edits made
		/// through Settings leave the built-in entry as it is.
		/// </summary>
		private void onBuiltInPrefabChg()
		{
			// Picking Custom keeps whatever Settings already holds as a base for editing; a name
			// not found in the list also leaves Settings unchanged.
			if (builtInPrefab != "Custom") {
				var prefabToCopy = builtInPrefabs.FirstOrDefault(bip => bip.prefabName == builtInPrefab);
				if (prefabToCopy != null) Settings = new PrefabData {
					prefabName = prefabToCopy.prefabName, transportName = prefabToCopy.transportName,
					gizmoSize = prefabToCopy.gizmoSize, gizmoColor = prefabToCopy.gizmoColor,
					arrival = prefabToCopy.arrival,
				};
			}
		}

		private void onNodeDataChg() {
			builtInPrefab = "Custom";
		}

		[Serializable]
		public class PrefabData
		{
			public string prefabName;
			public string transportName = "Your Car";
			[HideInInspector] public Vector3 gizmoSize = Vector3.one * 2f;
			[HideInInspector] public Color gizmoColor = Color.gray;
			
			/// <summary>
			/// Pose relative to the marker's transform.
			/// </summary>
			public PosRot arrival = new PosRot {
				pos = Vector3.zero,
				rot = Quaternion.identity
			};
			
			/// <summary>
			/// Position goes through TransformPoint, so the marker's scale affects it; rotation is
			/// the marker's rotation followed by the local one, e.g. marker yaw 90 with arrival yaw
			/// 23 gives world yaw 113.
			/// </summary>
			public PosRot GetArrivalLocation(Transform trf) {
				return new PosRot
				{
					pos = trf.TransformPoint(arrival.pos),
					rot = trf.rotation * arrival.rot
				};
			}
		}

		/// <summary>
		/// Requires Settings to be set, which it is not after an empty dropdown selection.
		/// </summary>
		public PosRot GetArrivalLocation() {
			return Settings.GetArrivalLocation(transform);
		}

		private void OnDrawGizmos() {
			if (Settings == null) return;
			
			// The box is raised by half its height so it sits on the marker's origin instead of
			// being centred on it.
			GizmoDrawUtil.DrawWireCubeAdv(transform.position + Vector3.up * (Settings.gizmoSize.y*0.5f), Settings.gizmoSize, transform.rotation, Settings.gizmoColor);
			// The facing arrow is 0.6 times the box's length.
			GizmoDrawUtil.DrawArrow(transform.position, transform.forward * Settings.gizmoSize.z*0.6f, Settings.gizmoColor, 0.08f);

			// Color is set before the ring, which takes no color argument.
			Gizmos.color = XKCDColors.Orange;
			// An orange ring of radius 0.8 and an arrow mark the arrival point and its facing.
			GizmoDrawUtil.DrawArc(transform.TransformPoint(Settings.arrival.pos), Vector3.up, (transform.rotation * Settings.arrival.rot)*Vector3.forward, 0, 360, 0.8f, 4);
			GizmoDrawUtil.DrawArrow(transform.TransformPoint(Settings.arrival.pos), (transform.rotation * Settings.arrival.rot)*Vector3.forward, XKCDColors.Orange, 0.08f);
		}
	}
}
