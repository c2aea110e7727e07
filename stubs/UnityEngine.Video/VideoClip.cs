// Stand-in for the Unity engine, which cannot be had here: not the engine, only what this project calls.
namespace UnityEngine.Video
{
    public class VideoClip : Object
    {
        /// <summary>
        /// Seconds.
        /// </summary>
        public double length { get; }

        public VideoClip(string name, double length)
        {
            this.name = name;
            this.length = length;
        }
    }
}
