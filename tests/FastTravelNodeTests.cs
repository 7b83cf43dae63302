/*
 * Exercises Scn_FastTravelNodeMarker's choice between built-in and custom settings by calling its
 * inspector change hooks through reflection, then checks the arrival pose computed from the chosen
 * settings.
 */
using System;
using System.Reflection;
using BalsaCore.Scenery;
using UnityEngine;
using Xunit;

public class FastTravelNodeTests : SceneTest
{
    // What the inspector calls when a field's value changes.
    static void Changed(Scn_FastTravelNodeMarker m, string method) =>
        typeof(Scn_FastTravelNodeMarker).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(m, null);

    [Fact]
    public void BuiltInChoiceAndArrival()
    {
        var marker = new GameObject("Node").AddComponent<Scn_FastTravelNodeMarker>();
        marker.transform.SetPositionAndRotation(new Vector3(10, 0, 5), Quaternion.Euler(0, 90, 0));
        // OnValidate fills builtInOptions, and the SnowCat entry is at index 1.
        marker.SendMessage("OnValidate");
        Assert.Equal("FastTravelVehicles.SnowCat", Get<string[]>(marker, "builtInOptions")[1]);
        marker.builtInPrefab = "FastTravelVehicles.SnowCat";
        // Choosing a built-in entry copies its settings, including the transport name.
        Changed(marker, "onBuiltInPrefabChg");
        Assert.Equal("Your Transport", marker.Settings.transportName);
        var arrival = marker.GetArrivalLocation();
        // For this marker, at (10, 0, 5) and turned 90 degrees, arrival is 2.2 units along world
        // +z and turned a further 23 degrees.
        AssertNear(new Vector3(10, 0, 7.2f), arrival.pos);
        Assert.True(Quaternion.Euler(0, 113, 0) == arrival.rot);
    }

    [Fact]
    public void CustomUnknownAndEmptyChoices()
    {
        var marker = new GameObject("Node").AddComponent<Scn_FastTravelNodeMarker>();
        marker.Settings = new Scn_FastTravelNodeMarker.PrefabData { prefabName = "Mine" };
        var mine = marker.Settings;
        Changed(marker, "onNodeDataChg");
        // Custom settings set by hand are labelled "Custom" once the data-change hook runs.
        Assert.Equal("Custom", marker.builtInPrefab);
        Changed(marker, "onBuiltInPrefabChg");
        marker.builtInPrefab = "NoSuchVehicle";
        Changed(marker, "onBuiltInPrefabChg");
        // Both "Custom" and an unknown name leave the existing Settings object in place.
        Assert.Same(mine, marker.Settings);
        marker.builtInPrefab = "";
        marker.SendMessage("OnValidate");
        // An empty choice clears Settings on OnValidate. GetArrivalLocation then throws rather
        // than returning a default.
        Assert.Null(marker.Settings);
        Assert.Throws<NullReferenceException>(() => marker.GetArrivalLocation());
    }
}
