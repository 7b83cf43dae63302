using FMODUnity;
using UnityEngine;
using UnityEngine.Serialization;

namespace BalsaCore.Sim {
    #region Enums
    /// <summary>
    /// Lift model choices: standard surface or control surface.
    /// </summary>
    public enum LiftModel {
        Standard, ControlSurface
    }


    #endregion
}
