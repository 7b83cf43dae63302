/*
 * Shared enums and trigger-callback interfaces: attachment methods, grab anchors, fire modes and
 * colour channels, plus interfaces with enter and exit callbacks for build-area and teleport
 * triggers.
 */
using System;
using FMODUnity;
using NaughtyAttributes;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace BalsaCore {
    #region Attachments

    public enum AttachmentMethod {
        Node,
        Internal
    }

    #endregion
    #region Parts

    public interface IBuildAreaTriggerActivator {
        void OnBuildAreaTriggerEnter(Scenery.Scn_BuildArea buildArea);
        void OnBuildAreaTriggerExit(Scenery.Scn_BuildArea buildArea);
    }

    public interface ITeleportTriggerActivator {
        bool OnTeleportEnter(Scenery.Scn_TeleportTrigger teleport);
        void OnTeleportExit(Scenery.Scn_TeleportTrigger teleport);
    }

    public enum GrabAnchor {
        Default_CoM,
        SrfNode,
        PartOrigin,
    }

    #region Aerodynamics

    public enum FireMode {
        Semi,
        FullAuto
    }

    #endregion
        
    /// <summary>
    /// Bit flags: channels combine with bitwise OR, for example Red | Blue is 5, and None (0)
    /// selects no channel.
    /// </summary>
    [Flags]
    public enum ColorChannels {
        None = 0,
        Red = 1,
        Green = 2,
        Blue = 4,
        Alpha = 8
    }

    #endregion
}
