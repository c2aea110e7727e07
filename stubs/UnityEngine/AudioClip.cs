// Stand-in for the Unity engine, which cannot be had here: not the engine, only what this project calls.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>
        /// Seconds, read from the WAV header.
        /// </summary>
        public float length { get; }

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }
}
