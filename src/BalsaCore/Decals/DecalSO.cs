/*
 * Asset holding a named decal texture, created from the editor's asset menu.
 */
using UnityEngine;

namespace BalsaCore.Decals {
	[CreateAssetMenu(fileName = "NewDecal", menuName = "Balsa/Decal")]
	public class DecalSO : ScriptableObject
	{
		public string name;
		public Texture2D decal;
	}
}
