using UnityEngine;

namespace BalsaCore
{
    /// <summary>
    /// activator for this part of the system, to be put onto the players
    /// actual ship, not on the view transform (though they should match)
    /// 
    /// supposedly, its better if this is placed into the engine Module to reuse the
    /// state interface, but wont matter much
    /// </summary>
    public class TestPlayerObject : MonoBehaviour, IAmbienceTriggerActivator
    {

    }
}
