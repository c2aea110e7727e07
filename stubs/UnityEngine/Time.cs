// Stand-in for the Unity engine, which cannot be had here: not the engine, only what this project calls.
namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Set by EngineHost.Step for each frame.
        /// </summary>
        public static float deltaTime { get; internal set; } = EngineHost.FrameTime;
    }
}
