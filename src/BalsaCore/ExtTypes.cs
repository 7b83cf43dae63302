/*
 * Bit-flag enums for filtering scenery objects by kind and for selecting teams, with combined
 * masks.
 */
using System;
using BalsaCore.Scenery;
using UnityEngine;

namespace BalsaCore {
	#region Enums

	[Flags]
	public enum ScnObjectTypes {
		None = 0,
		Waypoints = 1 << 0,
		SpawnPoints = 1 << 1,
		DespawnPoints = 1 << 2,
		LoiterPoints = 1 << 3,

		/// <summary>
		/// All four marker bits together, 1 | 2 | 4 | 8 = 15.
		/// </summary>
		AllMarkers = Waypoints | SpawnPoints | DespawnPoints | LoiterPoints,

		PlayerSpawns = 1 << 4,
		ScnAreas = 1 << 5,
		Props = 1 << 6,

		ScnObjectGroundStems = 1 << 20,
		/// <summary>
		/// -1 sets every bit, so this also matches ScnObjectGroundStems.
		/// </summary>
		All = -1
	}

    [Flags]
    public enum TeamFlags {
        None = 0,
        BLU = 1 << 0,
        RED = 1 << 1,
        /// <summary>
        /// -1 sets every bit, covering both teams.
        /// </summary>
        All = -1,
    }

	#endregion
}
