/*
 * Renders a turntable GIF around a world point. GenerateSnapshot builds a temporary camera with a
 * GIFCamera. In play mode a coroutine orbits that camera one full turn, renders a frame per step
 * and encodes the result to the output file. It then runs the callback and removes the camera
 * object.
 */
using System;
using System.Collections;
using System.Threading;
using uGIF;
using UnityEngine;
using UnityEngine.Rendering;

namespace BalsaCore.Tools
{
  public class TurntableSnapshot
  {
    protected static Thread captureThread;
    #region Snapshot
    /// <summary>
    /// The capture only starts in play mode, because it runs as a coroutine. The camera object is
    /// destroyed after encoding, once OnComplete has run, or at once outside play mode.
    /// </summary>
    public static void GenerateSnapshot(
        Vector3 wPivot, 
        string outputFile,
        System.Action OnComplete=null)
    {
      //setup camera and renderer
      var cam = new GameObject("TurntableSnapshotCamera").AddComponent<Camera>();
      cam.cullingMask = BalsaLayers.Default.BitMask() | BalsaLayers.interior.BitMask() | BalsaLayers.vehicle_safe.BitMask() | BalsaLayers.parts_nonSelectable.BitMask();
      cam.clearFlags = CameraClearFlags.SolidColor;
      cam.backgroundColor = BalsaColors.DarkThemeSlate;
      cam.fieldOfView = 35f;
      var gCam = cam.gameObject.AddComponent<uGIF.GIFCamera>();
      gCam.cam = cam;

      // A 16:9 ratio on a 512 pixel width gives a 512 by 288 target.
      var arwh =  1920f / 1080f;
      var gifW = 512f;
      var rtDesc = new RenderTextureDescriptor()
      {
        dimension = TextureDimension.Tex2D,
        colorFormat = RenderTextureFormat.ARGB32,
        depthBufferBits = 0,
        height = (int)((gifW) / arwh),
        width = (int)gifW,
        vrUsage = VRTextureUsage.OneEye,
        volumeDepth = 1,
        msaaSamples = 1,
        sRGB = true
      };

      gCam.Init(rtDesc);

      if (Application.isPlaying)
      {
        gCam.StartCoroutine(TurntableCaptureCR(gCam, wPivot, outputFile, () =>
        {
          OnComplete?.Invoke();
          if (gCam != null)
          {
            if (Application.isPlaying)
              UnityEngine.Object.Destroy(gCam.gameObject);
            else
              UnityEngine.Object.DestroyImmediate(gCam.gameObject);
          }
        }));
      }
      else
      {
        // Outside play mode nothing is captured; the camera and its target texture are destroyed
        // at once.
        UnityEngine.Object.DestroyImmediate(cam.targetTexture);
        UnityEngine.Object.DestroyImmediate(cam.gameObject);
      }
    }

    private static IEnumerator TurntableCaptureCR(
        GIFCamera gCam,
        Vector3 wPivot,
        string outputFile,
        System.Action onDone,
        float duration = 5f,
        float fps = 16f,
        float a0 = 0f,
        float dist = 3f,
        float elevation = 25f
      )
    {

      // The defaults trace as 360/5 = 72 degrees per second and 72/16 = 4.5 degrees per frame,
      // giving 80 frames that play back as 5 seconds at 16 fps.
      float rotationSpeed = 1f / duration * 360f;

      float frameStep = rotationSpeed / fps;
      var wfa = 0f;
      while (wfa < 360f)
      {
        gCam.transform.SetPositionAndRotation(GetPosRotForFrame(wPivot, 
          a0 + wfa, dist, elevation
        ));
        gCam.RenderFrame();
        // Each step waits one rendered frame, not 1/fps seconds, so the capture time depends on
        // the frame rate.
        yield return null;
        wfa += frameStep;
      }
      
      gCam.Encode(outputFile, fps, 10);

      yield return null;
      onDone?.Invoke();
    }

    // angle (around circle), radius
    private static PosRot GetPosRotForFrame(Vector3 wPivot, float a, float dist, float elev)
    {
      // Yaw by a about the down axis, then tilt by elev about right, which lifts the camera above
      // the pivot.
      var q = Quaternion.AngleAxis(a, Vector3.down) * Quaternion.AngleAxis(elev, Vector3.right);
      // The offset is q times back, opposite to q's forward, so the camera always faces wPivot.
      var circlePos = q * Vector3.back * dist;
      return new PosRot(wPivot + circlePos, q);
    }
    #endregion

  }
}
