/*
 * Marks where a craft hangs below an anchor and draws that spot in the editor when selected.
 */
using UnityEngine;

namespace BalsaCore.Workshop
{
  public class WorkshopHangingCraft : MonoBehaviour
  {
    public float hang_length=1f;
    
    [EulerAngles]
    public Quaternion craftRotation;
    public Vector3 size = Vector3.one;
    public GameObject craftGO;

    public void OnDrawGizmosSelected()
    {
      var pr = GetHangPosRot();
      Gizmos.color = XKCDColors.DarkGrey;
      Gizmos.DrawLine(this.transform.position, pr.pos);
      GizmoDrawUtil.DrawCoordinateSystemAdv(pr.pos, 
        pr.rot * Vector3.right * size.x * 0.5f, 
        pr.rot * Vector3.up * size.y * 0.5f, 
        pr.rot * Vector3.forward * size.z * 0.5f, 
        1f);
      
      GizmoDrawUtil.DrawWireCubeAdv(pr.pos,size, pr.rot, Color.gray);
    }
    
    public PosRot GetHangPosRot()
    {
      // The hang point is hang_length straight down in world space, and craftRotation is used as
      // is, ignoring this object's own rotation.
      return new PosRot(transform.position + Vector3.down * hang_length, craftRotation);
    }

  }
}
