/*
 * Plays a single clip on the object's AudioSource. Pitch and volume follow intensity, enabling
 * loops the clip, and a burst fires a one-shot at fixed settings. Callers can configure the source
 * before or after init.
 */
using System;
using UnityEngine;

namespace Assets.scripts.vfx
{
    [Serializable, ExecuteAlways]
    public class FXAudio : FXElement
    {
        [SerializeField] private Vector2 pitch;
        [SerializeField] private Vector2 volume;
        [SerializeField] private float burstPitch;
        [SerializeField] private float burstVolume;
        [SerializeField] private AudioClip audioClip;

        private AudioSource audioSource;

        protected Action<AudioSource> configureCB;

        protected override void OnInit()
        {
            audioSource = GetComponent<AudioSource>();
            configureCB?.Invoke(audioSource);
        }

        protected override void OnSetIntensity(float intensity)
        {
            // Each value is interpolated between its x and y ends, e.g. pitch (0.8, 1.2) at 0.5
            // gives 1.0.
            audioSource.pitch = Mathf.Lerp(pitch.x, pitch.y, intensity);
            audioSource.volume = Mathf.Lerp(volume.x, volume.y, intensity);
        }

        protected override void OnSetEnabled(bool enable)
        {
            if (enable)
            {
                audioSource.clip = audioClip;
                audioSource.Play();
            }
            else
            {
                audioSource.Stop();
            }
        }
        public override void Burst()
        {
            // These fixed values stay on the source until the next SetIntensity call.
            audioSource.pitch = burstPitch;
            audioSource.volume = burstVolume;
            audioSource.PlayOneShot(audioClip);
        }

        /// <summary>
        /// If init has already found the source, the callback runs at once. Otherwise it is stored
        /// for OnInit, and a later call before init replaces it.
        /// </summary>
        public void SetAudioConfigureCallback(Action<AudioSource> cb)
        {
            if (audioSource != null)
            {
                cb(audioSource);
            }
            else configureCB = cb;
        }
    }
}
