/*
 * A tagged trigger volume that raises enter and exit events for IAmbienceTriggerActivator objects.
 * Scn_AmbientSounds subscribes to those events in Start and unsubscribes in OnDestroy.
 */
using UnityEngine;

namespace BalsaCore.Scenery
{
    public interface IAmbienceTriggerActivator
    {

    }

    public class Scn_AmbienceTrigger : Scn_TriggerAreaBase<IAmbienceTriggerActivator>
    {
        public string channelTag;

        protected void Start()
        {
            // If no Scn_AmbientSounds instance exists at Start, this trigger is never registered,
            // because nothing retries later.
            Scn_AmbientSounds.Instance?.RegisterTrigger(this);
        }

        protected void OnDestroy()
        {
            Scn_AmbientSounds.Instance?.UnregisterTrigger(this);
        }

        /// <summary>
        /// The empty default handlers let the events be raised without a null check.
        /// </summary>
        public event Callback<Scn_AmbienceTrigger> OnAreaEnter = s => { };
        public event Callback<Scn_AmbienceTrigger> OnAreaExit = s => { };

        protected override void OnActivatorEnter(Collider collider, IAmbienceTriggerActivator activator)
        {
            OnAreaEnter(this);
        }

        protected override void OnActivatorExit(Collider collider, IAmbienceTriggerActivator activator)
        {
            OnAreaExit(this);
        }
    }
}
