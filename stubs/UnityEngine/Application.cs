// Stand-in for the Unity engine, which cannot be had here: not the engine, only what this project calls.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        internal static bool quitRequested;

        public static ThreadPriority backgroundLoadingPriority = ThreadPriority.BelowNormal;

        /// <summary>
        /// The Assets folder that the build copies beside the program.
        /// </summary>
        public static string dataPath => Path.Combine(AppContext.BaseDirectory, "Assets");

        public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");

        /// <summary>
        /// Recorded for the host, which ends the program.
        /// </summary>
        public static void Quit()
        {
            quitRequested = true;
        }
    }
}
