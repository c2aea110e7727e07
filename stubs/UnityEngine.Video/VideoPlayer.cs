// Stand-in for the Unity engine, which cannot be had here: not the engine, only what this project calls.
using System.Collections.Generic;

namespace UnityEngine.Video
{
    /// <summary>
    /// Shows no picture: while its object is active it plays the clip from the start, and at the
    /// clip's end it raises loopPointReached, then starts over or stops.
    /// </summary>
    public class VideoPlayer : MonoBehaviour
    {
        public delegate void EventHandler(VideoPlayer source);

        private readonly Dictionary<ushort, float> audioVolumes = new Dictionary<ushort, float>();
        private bool ended;

        public VideoClip clip;
        public bool isLooping;
        public RenderTexture targetTexture;
        private double time;

        public event EventHandler loopPointReached;

        public void SetDirectAudioVolume(ushort trackIndex, float volume)
        {
            audioVolumes[trackIndex] = volume;
        }

        public float GetDirectAudioVolume(ushort trackIndex)
        {
            return audioVolumes.TryGetValue(trackIndex, out float volume) ? volume : 1f;
        }

        private void OnDisable()
        {
            time = 0;
            ended = false;
        }

        private void Update()
        {
            if (clip == null || ended)
            {
                return;
            }
            time += Time.deltaTime;
            if (time < clip.length)
            {
                return;
            }
            time = 0;
            ended = !isLooping;
            loopPointReached?.Invoke(this);
        }
    }
}
