/*
 * Holds scene references for a workshop interior: a home viewpoint, six stations each pairing a
 * highlight root with a view pivot, display renderers, a light and the craft hang points. It has
 * no behaviour of its own.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

namespace BalsaCore.Workshop
{
  public class WorkshopInterior : MonoBehaviour
  {
    public Transform homePOV;
    
    [Serializable]
    public class Station
    {
      public GameObject highlighterRoot;
      public Transform viewPivot;
    }
    
    public Station station_buildArea;
    public Station station_events;
    public Station station_figures;
    public Station station_vehicle;
    public Station station_sceneries;
    public Station station_freeflight;
    
    public MeshRenderer sceneryPosterRenderer;
    public MeshRenderer eventsScreenRenderer;
    public Light workshopLight;
    public WorkshopHangingCraft[] craftHangPoints;

  }
}
