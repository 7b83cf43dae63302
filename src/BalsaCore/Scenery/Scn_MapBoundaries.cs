using System;
using NaughtyAttributes;
using UnityEngine;

namespace BalsaCore.Scenery {
	/// <summary>
	/// Map Boundaries are used to restrict the movement of vehicles and the player rigidbody
	/// Maybe I'll make it more general in future, but for now it's singular and belongs in
	/// the Scenery project.
	/// </summary>
	public class Scn_MapBoundaries : Scn_MapPositionSampler
	{
		/// <summary>
		/// The first instance to wake becomes the singleton; later ones are ignored, and the
		/// reference is never cleared here.
		/// </summary>
		protected static Scn_MapBoundaries instance;
		public static Scn_MapBoundaries Instance => instance;
		protected void Awake() {
			if (instance == null) instance = this;
		}

		[System.Serializable]
		public class Threshold
		{
			[EnumFlag] public ColorChannels colorMask;
			[Tooltip("threshold value above which a warning appears on screen. 0 or neg to disable ")]
			public float warn = 0.1f;
			[Tooltip("Threshold value above which action is taken to move object back to a valid location")]
			public float move = 0.9f;
			public enum Level{None,Warn,Move}

			public Threshold(ColorChannels colorMask) {
				this.colorMask = colorMask;
			}

			/// <summary>
			/// Move is checked first, so a value above both thresholds reports Move. Comparisons
			/// are strict, so a value equal to a threshold does not trigger that level. A warn
			/// threshold of 0 or less never warns.
			/// </summary>
			public Level Test(Color c, out float value) {
				value = GetMaskedColorValue(c, colorMask);
				
				if (value > move) return Level.Move;
				else if (warn > 0 && value > warn) return Level.Warn;
				else return Level.None;
			}

			/// <summary>
			/// A single channel returns that channel directly; a combined mask returns the mean of
			/// the selected channels, e.g. Red|Blue with r=0.8, b=0.2 gives 0.5.
			/// </summary>
			public float GetMaskedColorValue(Color c, ColorChannels mask) {
				switch(mask) {
					case ColorChannels.None:
						return 0;
					case ColorChannels.Red:
						return c.r;
					case ColorChannels.Green:
						return c.g;
					case ColorChannels.Blue:
						return c.b;
					case ColorChannels.Alpha:
						return c.a;
					default:
						float value = 0;
						float count = 0;
						if ((mask & ColorChannels.Red) != ColorChannels.None) {
							value += c.r;
							count++;
						}
						if ((mask & ColorChannels.Green) != ColorChannels.None) {
							value += c.g;
							count++;
						}
						if ((mask & ColorChannels.Blue) != ColorChannels.None) {
							value += c.b;
							count++;
						}
						if ((mask & ColorChannels.Alpha) != ColorChannels.None) {
							value += c.a;
							count++;
						}
						return value/count;
				}
			}
		}

		[Space]
		public Threshold playerThreshold;
		public Threshold vehicleThreshold;
		
		/// <summary>
		/// Defaults: players are tested against the red channel, vehicles against blue.
		/// </summary>
		public Scn_MapBoundaries() {
			playerThreshold = new Threshold(ColorChannels.Red);
			vehicleThreshold = new Threshold(ColorChannels.Blue);
		}
		
		/// <summary>
		/// With no boundaries instance, everything counts as in bounds, with value 0.
		/// </summary>
		public static Threshold.Level TestWPosForPlayer(Vector3 wpos, out float value) {
			value = 0;
			if (instance == null) return Threshold.Level.None;
			var c = instance.SampleMapAtWpos(wpos);
			
			return instance.playerThreshold.Test(c, out value);
		}
		
		public static Threshold.Level TestWposForVehicle(Vector3 wpos, out float value) {
			value = 0;
			if (instance == null) return Threshold.Level.None;
			var c = instance.SampleMapAtWpos(wpos);
			
			return instance.vehicleThreshold.Test(c, out value);
		}
	}
}
