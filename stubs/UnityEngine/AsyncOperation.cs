// Stand-in for the Unity engine, which cannot be had here: not the engine, only what this project calls.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Done on the frame after it starts, when its work is carried out.
    /// </summary>
    public class AsyncOperation
    {
        private readonly Action onDone;

        public bool isDone { get; private set; }

        internal AsyncOperation(Action onDone)
        {
            this.onDone = onDone;
            EngineHost.pending.Add(this);
        }

        internal void Finish()
        {
            isDone = true;
            onDone?.Invoke();
        }
    }
}
