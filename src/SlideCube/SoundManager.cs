/*
 * Routes clips to two AudioSources through a static Instance set in Awake. PlaySound plays on the
 * sound source, layering a one-shot by default, while the music methods start, stop and restart
 * the music source.
 */
using UnityEngine;

namespace SlideCube
{
    /// <summary>
    /// Plays sounds on one AudioSource and the background music on another.
    /// </summary>
    public class SoundManager : MonoBehaviour
    {
        public static SoundManager Instance { get; private set; }

        public AudioClip background;
        public AudioClip getPoint;
        public AudioClip getMegaPoint;
        public AudioClip pushingBoxes;
        public AudioClip destroyBox;
        public AudioClip gameOver;

        public AudioSource soundSource;
        public AudioSource musicSource;

        private void Awake()
        {
            Instance = this;
        }

        public void PlaySound(AudioClip clip, bool loop = false, bool oneShot = true, float volume = 1)
        {
            if (oneShot)
            {
                soundSource.PlayOneShot(clip, volume);
            }
            else
            {
                // This path overwrites the sound source's clip, loop and volume. Since PlayOneShot
                // scales by the source's volume, later one-shots are affected too.
                soundSource.clip = clip;
                soundSource.loop = loop;
                soundSource.volume = volume;
                soundSource.Play();
            }
        }

        public void PlayMusic(AudioClip clip, bool loop)
        {
            musicSource.clip = clip;
            musicSource.loop = loop;
            musicSource.Play();
        }

        public void StopMusic()
        {
            musicSource.Stop();
        }

        /// <summary>
        /// Plays the last music clip again.
        /// </summary>
        public void ResumeMusic()
        {
            // After StopMusic, Play starts the clip again from its beginning.
            musicSource.Play();
        }
    }
}
