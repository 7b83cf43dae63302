using NaughtyAttributes;
using System;
using UnityEngine;

namespace Assets.scripts.vfx
{
    [Serializable, ExecuteAlways]
    public class FXMaterialColour : FXElement
    {
		[SerializeField] protected Renderer renderer;
		[System.Serializable]
		public class MaterialGradient
		{
			public string colourPropName = "_Color";
            //Colors stored at the point of init, to revert
            [HideInInspector, ColorUsage(true, true)] public Color c0 = Color.clear;
			[GradientUsage(true)] public Gradient gradient = new Gradient();
		}
		[ReadOnly] protected Material mat;

		public MaterialGradient[] colourGradients;


		public override void Burst()
		{
		}

		[Button("Init", EButtonEnableMode.Always)]
		protected override void OnInit()
		{
			// Edit mode edits the shared material. Play mode takes renderer.material, which is a
			// per-renderer instance. Colours already taken from the same material are kept, since
			// an intensity may have been applied to it since.
			var prior = mat;
			if (!Application.isPlaying)
				mat = renderer?.sharedMaterial;
			else
				mat = renderer.material;

			if (colourGradients.IsNullOrEmpty() || mat == null || mat == prior) return;

			foreach (var item in colourGradients)
			{
				if (mat.HasProperty(item.colourPropName))
				{
					// The starting colours are captured here so that Revert can restore them.
					item.c0 = mat.GetColor(item.colourPropName);
				}
			}
		}

		protected void OnDestroy()
		{
			// The play-mode instance belongs to this effect.
			if (Application.isPlaying && mat != null) Destroy(mat);
		}

		protected override void OnSetEnabled(bool enable)
		{
		}
		
		protected override void OnSetIntensity(float fxintensity)
		{
			if (colourGradients.IsNullOrEmpty() || mat == null) return;

			for ( int i = 0 ; i < colourGradients.Length; i++ )
			{
				// Properties the material lacks are skipped silently.
				if (mat.HasProperty(colourGradients[i].colourPropName))
					mat.SetColor(colourGradients[i].colourPropName,
						colourGradients[i].gradient.Evaluate(fxintensity));
			}
		}

		[Button("Revert", EButtonEnableMode.Always)] 
		public void Revert()
		{
			if (colourGradients.IsNullOrEmpty() || mat == null) return;

			foreach ( var grad in colourGradients )
			{
				if(mat.HasProperty(grad.colourPropName))
					mat.SetColor(grad.colourPropName, grad.c0);
			}
			// Clearing the material means later intensity changes do nothing until Init runs
			// again.
			mat = null;
		}
	}
}
