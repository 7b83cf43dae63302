/*
 * Switches the chosen materials of one skinned mesh renderer between two render settings when the
 * internal view is turned on or off.
 */
using UnityEngine;

namespace BalsaCore
{
  public class SkinnedMeshInternalSpaceRenderer: InternalSpaceRenderer
  {
    [SerializeField] protected SkinnedMeshRenderer SMR;

    [SerializeField] protected int[] SMRMaterialIndices;

    protected override void onInternalViewToggle(bool ivEnabled)
    {
      if (ivEnabled)
      {
        // An index outside SMR's material array throws.
        for (int i = SMRMaterialIndices.Length - 1; i >= 0; i--)
        {
          Material mat = SMR.materials[SMRMaterialIndices[i]];
          mat.renderQueue = 3001;
          mat.SetInt("_Cull", 2);
          mat.SetInt("_ZWrite", 1);
          // Only the queue and _ZTest differ from the off branch: 3001 and 8 here, against 3000
          // and 4.
          mat.SetInt("_ZTest", 8);
        }
      }
      else
      {
        for (int i = SMRMaterialIndices.Length - 1; i >= 0; i--)
        {
          Material mat = SMR.materials[SMRMaterialIndices[i]];
          mat.renderQueue = 3000;
          mat.SetInt("_Cull", 2);
          mat.SetInt("_ZWrite", 1);
          mat.SetInt("_ZTest", 4);
        }
      }
    }
  }

}
