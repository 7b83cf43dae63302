/*
 * At Start, routes this GameObject's AudioSource, if it has one, to the world sound mixer group.
 * GetComponent overwrites the serialized reference.
 */
using UnityEngine;
using UnityEngine.Audio;

namespace BalsaCore.Scenery
{
    public class Scn_3DSound : MonoBehaviour
    {
        [SerializeField]
        protected AudioSource audioSource;

        protected void Start()
        {
            audioSource = GetComponent<AudioSource>();

            if(audioSource != null)
                audioSource.outputAudioMixerGroup = GameCore.GetWorldSoundChannel();
        }
    }
}
