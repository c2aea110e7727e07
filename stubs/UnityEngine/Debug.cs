// Stand-in for the Unity engine, which cannot be had here: not the engine, only what this project calls.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>
        /// The engine's console: standard error, apart from what the program prints.
        /// </summary>
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }
}
