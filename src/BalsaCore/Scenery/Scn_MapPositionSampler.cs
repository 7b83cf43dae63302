/*
 * Maps world positions onto a texture laid flat over the XZ plane and reads its color there.
 * mapOffset is the world XZ of the texture's bottom-left corner and mapSize its world extent.
 * CreatePreviewQuad builds a translucent quad showing the map where it lies; after the quad is
 * moved or scaled by hand, UpdateFromPreviewQuad reads size and offset back from it, and
 * ClearPreviewQuad removes it.
 */
using UnityEngine;

namespace BalsaCore.Scenery {
	public class Scn_MapPositionSampler : MonoBehaviour
	{
		public Texture2D map;
		[Tooltip("size of the map in world space. (independent of resolution)")] 
		public Vector2d mapSize = new Vector2d(100, 100);
		[Tooltip("worldspace offset of the map origin --origin is at texture bottom-left")]
		public Vector2d mapOffset = new Vector2d(-50, -50);
		
		public virtual Color SampleMapAtWpos(Vector3 wpos) {
			// With no map, every channel of the result is zero.
			if (map == null) return Color.clear;
			var uv = WPosToUV(wpos, mapSize, mapOffset);
			// UVs outside 0 to 1 are resolved by the texture's wrap mode.
			return map.GetPixelBilinear(uv.x, uv.y);
		}

		protected virtual Vector2 WPosToUV(Vector3 wpos, Vector2d mapSize, Vector2d mapBLoffset)
		{
			// Uses the absolute position, so the sample stays put when the floating origin shifts;
			// e.g. absolute x 0 with offset -50 and size 100 gives u 0.5.
			var absWPos = FloatingOrigin.GetAbsoluteWPos(wpos);
			return new Vector2(
				(float) ((absWPos.x - mapBLoffset.x) / mapSize.x),
				(float) ((absWPos.z - mapBLoffset.y) / mapSize.y)
			);
		}

		[SerializeField] protected GameObject previewQuad;
		public GameObject PreviewQuad => previewQuad;
		
		//this stuff is for the editor controller script
		public void CreatePreviewQuad() {
			if (previewQuad != null) DestroyImmediate(previewQuad);
			previewQuad = GameObject.CreatePrimitive(PrimitiveType.Quad); //add a preview quad
			previewQuad.transform.NestToParent(transform); //make it child of the Scn_MapPositionSampler gameobject
			// Centred over the middle of the map, 100 units up.
			previewQuad.transform.position = new Vector3((float)mapOffset.x + (float)mapSize.x*0.5f, 100, (float)mapOffset.y + (float)mapSize.y*0.5f);
			// Points the quad's local Z down and its local Y along world Z, so it lies flat and
			// the texture's vertical axis runs along world Z as in WPosToUV.
			previewQuad.transform.rotation = Quaternion.LookRotation(Vector3.down, Vector3.forward);
			previewQuad.transform.localScale = new Vector3((float)mapSize.x, (float)mapSize.y, 1);
			var previewQuadRenderer = previewQuad.GetComponent<Renderer>();
			// The quad gets its own copy of the default material, switched to alpha-blended
			// transparency.
			previewQuadRenderer.sharedMaterial = new Material(previewQuadRenderer.sharedMaterial);
			previewQuadRenderer.sharedMaterial.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
			previewQuadRenderer.sharedMaterial.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
			previewQuadRenderer.sharedMaterial.SetInt("_ZWrite", 0);
			previewQuadRenderer.sharedMaterial.DisableKeyword("_ALPHATEST_ON");
			previewQuadRenderer.sharedMaterial.EnableKeyword("_ALPHABLEND_ON");
			previewQuadRenderer.sharedMaterial.DisableKeyword("_ALPHAPREMULTIPLY_ON");
			previewQuadRenderer.sharedMaterial.renderQueue = (int)UnityEngine.Rendering.RenderQueue.Transparent;
			previewQuadRenderer.sharedMaterial.mainTexture = map;
			previewQuadRenderer.sharedMaterial.color = XKCDColors.A(Color.white, 0.75f);
			// Removing the collider keeps the preview out of physics and raycasts.
			DestroyImmediate(previewQuad.GetComponent<Collider>());
		}

		public void UpdateFromPreviewQuad() {
			if (previewQuad == null) return;
			// Size comes from the quad's local scale and the centre from its world position.
			mapSize = new Vector2d(
				previewQuad.transform.localScale.x,
				previewQuad.transform.localScale.y
			);
			mapOffset = new Vector2d(
				previewQuad.transform.position.x,
				previewQuad.transform.position.z
			);
			// Shifts from the centre back to the bottom-left corner, e.g. centre 0 and size 100
			// give offset -50.
			mapOffset -= mapSize * 0.5;
		}

		public void ClearPreviewQuad() {
			// The is-null test skips Unity's destroyed-object check, so a destroyed but still
			// referenced quad is passed on.
			if (previewQuad is null) return;
			previewQuad.DestroyGameObjectImmediate();
		}
		
		public void OnEnable() {
			// The preview is hidden, not destroyed, whenever the component is enabled.
			if (previewQuad != null) previewQuad.gameObject.SetActive(false);
		}
	}
}
