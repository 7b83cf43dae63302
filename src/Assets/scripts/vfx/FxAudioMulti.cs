/*
 * Like the single-clip audio effect, but picks each clip from an array. Every enable and every
 * burst advances to the next clip, either in order or at random. Pitch and volume follow
 * intensity, and a configure callback can be applied now or deferred to init.
 */
using System;
using UnityEngine;

namespace Assets.scripts.vfx
{
    [Serializable, ExecuteAlways]
    public class FXAudioMulti : FXElement
    {
        [SerializeField] private Vector2 pitch;
        [SerializeField] private Vector2 volume;
        [SerializeField] private float burstPitch;
        [SerializeField] private float burstVolume;
        [SerializeField] private AudioClip[] audioClips;
        [SerializeField] private bool randomizeSequence;

        private AudioSource audioSource;

        private int currClip;

        protected Action<AudioSource> configureCB;

        protected override void OnInit()
        {
            audioSource = GetComponent<AudioSource>();
            configureCB?.Invoke(audioSource);
        }

        protected override void OnSetIntensity(float intensity)
        {
            audioSource.pitch = Mathf.Lerp(pitch.x, pitch.y, intensity);
            audioSource.volume = Mathf.Lerp(volume.x, volume.y, intensity);
        }

        protected override void OnSetEnabled(bool enable)
        {
            if (enable)
            {
                audioSource.clip = audioClips[ NextClip() ];
                audioSource.Play();
            }
            else
            {
                audioSource.Stop();
            }
        }
        public override void Burst()
        {
            audioSource.pitch = burstPitch;
            audioSource.volume = burstVolume;
            audioSource.PlayOneShot(audioClips[ NextClip() ]);
        }

        /// <summary>
        /// currClip starts at 0, so in order mode the first clip played is index 1. With 3 clips
        /// the sequence is 1, 2, 0, 1…
        /// </summary>
        protected int NextClip()
        {
            if(randomizeSequence)
            {
                // The upper bound is exclusive, so any index in the array can come up, including a
                // repeat of the last one.
                currClip = UnityEngine.Random.Range(0, audioClips.Length);
            }
            else
            {
                currClip = (currClip + 1) % audioClips.Length;
            }
            return currClip;
        }

        public void SetAudioConfigureCallback(Action<AudioSource> cb)
        {
            // Uses UnityEngine.Object's bool conversion, which is false for a null or destroyed
            // source.
            if (audioSource)
            {
                cb(audioSource);
            }
            else configureCB = cb;
        }
    }
}
