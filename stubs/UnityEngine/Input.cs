// Stand-in for the Unity engine, which cannot be had here: not the engine, only what this project calls.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keys and buttons pressed through EngineHost count as down for one frame. The host sets the
    /// mouse position (pixels, origin bottom-left).
    /// </summary>
    public static class Input
    {
        internal static HashSet<object> pressedNow = new HashSet<object>();
        internal static HashSet<object> pressedNext = new HashSet<object>();

        public static Vector3 mousePosition { get; set; }

        public static bool GetKeyDown(KeyCode key)
        {
            return pressedNow.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return pressedNow.Contains(button);
        }
    }
}
