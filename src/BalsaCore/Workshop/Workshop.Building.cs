/*
 * Opens and closes a workshop. SetOpenState fetches and nests the interior prefab on first use,
 * shows or hides it, drives the exterior objects, and disables the build-area trigger while open.
 * While the workshop is open, a coroutine polls the player and closes it once they are far away
 * and facing off.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BalsaCore.Scenery;
using UnityEngine;

namespace BalsaCore.Workshop
{
  public class WorkshopBuilding : MonoBehaviour
  {
    public Scn_BuildArea buildAreaTrigger;
    public Transform Trf_AutoCloseOrigin => trf_autoCloseOrigin != null ? trf_autoCloseOrigin : transform;
    [SerializeField] protected Transform trf_autoCloseOrigin;
    public bool IsOpen;
    public WorkshopInterior Interior;
    [Tooltip("toggleable/movable exterior objects (eg doors)")]
    public List<WorkshopExtObject> extObjects = new();
    /// <summary>
    /// A value of exactly -1 turns auto-close off.
    /// </summary>
    [SerializeField] protected float autoCloseDistance = 18f;
    public Action<bool> OnOpenStateChanged;

    /// <summary>
    /// Reapplies the inspector's IsOpen on each change; outside play mode only the exterior objects
    /// and the trigger are touched, and then is never called.
    /// </summary>
    public void OnValidate()
    {
      SetOpenState(IsOpen);
    }

    public void SetOpenState(bool openSt, System.Action then = null)
    {
      IsOpen = openSt;

      if (Application.isPlaying)
      {
        //create interior and parent it accordingly
        if (Interior == null)
        {
          // The interior arrives through a callback; if the prefab comes back null, none of the
          // steps inside run and then is not called.
          GameCore.GetWorkshopInteriorPrefab(wsIntPrefab =>
          {
            var intPrefab = wsIntPrefab;
            if (intPrefab != null)
            {
              Interior = Instantiate(intPrefab);
              Interior.transform.NestToParent(transform);
              Interior.gameObject.SetActive(openSt);
              OnOpenStateChanged?.Invoke(openSt);
              if (autoCloseDistance != -1f)
              {
                // Stopping every coroutine on this component leaves only one auto-close loop; the
                // distance is passed squared, so the default 18 becomes 324 to match sqrMagnitude.
                StopAllCoroutines();
                StartCoroutine(WorkshopAutoCloseCR(autoCloseDistance*autoCloseDistance));
              }

              foreach (WorkshopExtObject wsExtObj in extObjects)
              {
                wsExtObj.SetState(openSt);
              }
              then?.Invoke();
            }
          });
        }
        else
        {
          Interior.gameObject.SetActive(openSt);
          OnOpenStateChanged?.Invoke(openSt);

          if (autoCloseDistance != -1f)
          {
            StopAllCoroutines();
            StartCoroutine(WorkshopAutoCloseCR(autoCloseDistance*autoCloseDistance));
          }

          foreach (WorkshopExtObject wsExtObj in extObjects)
          {
            wsExtObj.SetState(openSt);
          }
          then?.Invoke();
        }
      }
      else
      {
        foreach (WorkshopExtObject wsExtObj in extObjects)
        {
          wsExtObj.SetState(openSt);
        }
      }

      // This runs right away, whether or not the interior callback has run yet.
      buildAreaTrigger.trigger.enabled = !openSt;
    }

    /// <summary>
    /// automatically close the workshop when moving away... but please be kind to the player, and do not do this when they are looking at the station.
    /// </summary>
    private IEnumerator WorkshopAutoCloseCR(float autoCloseDistSqr)
    {
      var wait = new WaitForSeconds(0.1f);
      var playerTrf = GameCore.GetPlayerTransform();
      yield return wait;
      // The player transform is read once. Closing from here calls SetOpenState, which restarts
      // this loop, and the new loop ends after its first wait because IsOpen is now false.
      while (IsOpen && playerTrf!=null && Trf_AutoCloseOrigin!=null)
      {
        //first check distance
        if ((playerTrf.position-Trf_AutoCloseOrigin.position).sqrMagnitude > autoCloseDistSqr)
        {
          //then check headlook dot product
          if (Vector3.Dot(playerTrf.position-Trf_AutoCloseOrigin.position,GameCore.GetViewTransform().forward) > 0.2f)
          {
            SetOpenState(false);
          }
        }

        yield return wait;
      }
    }

    public static WorkshopBuilding FindWorkshopExterior(Vector3 viewWpos)
    {
      // Zero workshops give null and a single one is returned directly; otherwise the nearest by
      // squared distance wins, and the first wins on a tie.
      var all = FindObjectsOfType<WorkshopBuilding>();
      if (all.Length == 0)
        return null;
      if (all.Length == 1)
        return all[0];

      //resolve to closest store
      var minRange = float.MaxValue;
      var ind = 0;
      for (int i = 0; i < all.Length; i++)
      {
        var diff = all[i].transform.position - viewWpos;
        if (diff.sqrMagnitude < minRange)
        {
          minRange = diff.sqrMagnitude;
          ind = i;
        }
      }

      return all[ind];
    }

  }
}
