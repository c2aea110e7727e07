// Stand-in for the Unity engine, which cannot be had here: not the engine, only what this project calls.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Plays nothing aloud: the play position advances with the frames, wraps when looping, and a
    /// clip that is not looping stops at its end. Giving it another clip stops it.
    /// </summary>
    public class AudioSource : MonoBehaviour
    {
        private float volumeValue = 1f;
        private float panValue;
        private AudioClip clipValue;

        public bool loop;
        public bool playOnAwake = true;
        public float time;

        public bool isPlaying { get; private set; }

        public AudioClip clip
        {
            get => clipValue;
            set
            {
                if (value != clipValue)
                {
                    Stop();
                }
                clipValue = value;
            }
        }

        public float volume
        {
            get => volumeValue;
            set => volumeValue = Math.Clamp(value, 0f, 1f);
        }

        public float panStereo
        {
            get => panValue;
            set => panValue = Math.Clamp(value, -1f, 1f);
        }

        public void Play()
        {
            isPlaying = clip != null;
        }

        public void Stop()
        {
            isPlaying = false;
            time = 0f;
        }

        private void Update()
        {
            if (!isPlaying)
            {
                return;
            }
            time += Time.deltaTime;
            if (time < clip.length)
            {
                return;
            }
            if (loop && clip.length > 0f)
            {
                time %= clip.length;
            }
            else
            {
                Stop();
            }
        }
    }
}
