// Stand-in for the Unity engine, which cannot be had here: not the engine, only what this project calls.
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal readonly IEnumerator routine;

        internal Coroutine(IEnumerator routine)
        {
            this.routine = routine;
        }
    }
}
