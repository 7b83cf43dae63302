using System;
using UnityEngine;

namespace BalsaCore.Scenery
{
	/// <summary>
	/// Use an Ocean Water Preset to generate a surface mesh, with surface FX applied
	/// </summary>
	[ExecuteAlways]
	public class Scn_OceanWater : MonoBehaviour
	{
		[SerializeField] protected OceanWaterPresetSO preset;
		public OceanWaterPresetSO Preset => preset;

		[SerializeField, Range(0f,1f)] protected float previewOpacity = 0.85f;
		protected Mesh previewMesh;
		protected ScenerySettings scnSettings;
		protected Material mat;
		[SerializeField, HideInInspector] protected Shader previewShader;
		
		/// <summary>
		/// Draws a 20 km transparent quad at sea level each frame, following the camera on XZ so it
		/// always seems endless. No object is created for it.
		/// </summary>
		public void LateUpdate() {
			//runs in edit mode, so we need to be careful with the resources we load
			if (!previewShader) previewShader = Shader.Find("Standard");
			// Without a shader nothing can be drawn, so the component disables itself.
			if (!previewShader) {
				enabled = false;
				return;
			}
			//app runs in editor too, so we need to be careful 
			if (scnSettings == null) scnSettings = gameObject.GetComponentUpwards<ScenerySettings>();
			// Sea level comes from ScenerySettings on this object or a parent.
			if (scnSettings == null) {
				Debug.LogError($"[{nameof(Scn_OceanWater)}] Ocean Water needs a Scenery Settings component to function.");
				enabled = false;
				return;
			}
			
			//generate a simple quad mesh to act as our ocean
			if (previewMesh == null) {
				previewMesh = new Mesh();
				previewMesh.vertices = new Vector3[] {
					new Vector3(-10000f, 0, 10000f),
					new Vector3(10000, 0, 10000),
					new Vector3(-10000, 0, -10000),
					new Vector3(10000, 0, -10000),
				};
				previewMesh.triangles = new int[] {
					0, 1, 2,
					1, 3, 2,
				};
				previewMesh.RecalculateBounds();
				previewMesh.RecalculateNormals();
				previewMesh.RecalculateTangents();
				mat = new Material(previewShader);
				mat.SetOverrideTag("RenderType", "Transparent");
				mat.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
				mat.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
				mat.SetInt("_ZWrite", 1); 
				mat.DisableKeyword("_ALPHATEST_ON");
				mat.EnableKeyword("_ALPHABLEND_ON");
				mat.DisableKeyword("_ALPHAPREMULTIPLY_ON");
				// 3000 is the transparent queue; _Mode 3 selects the Standard shader's transparent
				// mode.
				mat.renderQueue = 3000;
				mat.SetFloat("_Mode", 3);
			}
			mat.color = GetPreviewWaterColour();
			var cam = Camera.current;
			var camwpos = cam == null ? Vector3.zero : cam.transform.position.XZ();
			Graphics.DrawMesh(
				previewMesh,
				camwpos + Vector3.up * scnSettings.SeaLevel,
				Quaternion.identity,
				mat,
				BalsaLayers.Water.Value()
			);
		}

		[ContextMenu("reset preview mesh")]
		private void OnDisable() {
			if (previewMesh != null) {
				DestroyImmediate(previewMesh);
				DestroyImmediate(mat);
			}
		}

		/// <summary>
		/// Darkens the preset water colour to 60% and uses previewOpacity as alpha. Throws if
		/// preset is null.
		/// </summary>
		private Color GetPreviewWaterColour() {
			return XKCDColors.A(preset.surfaceFX.waterColor*0.6f, previewOpacity);
		}
	}
}
