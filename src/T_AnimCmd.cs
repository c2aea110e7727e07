using System;
using System.Collections.Generic;

namespace ObdeNia
{
    /// <summary>
    /// A list of steps run one a frame. Start runs OnStart; each Update runs the current step, and
    /// a step that returns true moves on to the next on the following frame. The Update after the
    /// last step runs OnEnd once, so a command that a step has replaced never reaches its OnEnd.
    /// </summary>
    public class T_AnimCmd
    {
        private readonly List<Func<bool>> steps = new List<Func<bool>>();
        private Action onStart;
        private Action onEnd;
        private bool isRunning;
        private int stepIndex;

        public T_AnimCmd OnStart(Action action)
        {
            onStart = action;
            return this;
        }

        public T_AnimCmd Append(Func<bool> step)
        {
            steps.Add(step);
            return this;
        }

        public T_AnimCmd OnEnd(Action action)
        {
            onEnd = action;
            return this;
        }

        public void Start()
        {
            isRunning = true;
            stepIndex = 0;
            onStart?.Invoke();
        }

        public void Update()
        {
            if (!isRunning)
            {
                return;
            }
            if (stepIndex < steps.Count)
            {
                if (steps[stepIndex]())
                {
                    stepIndex++;
                }
                return;
            }
            isRunning = false;
            onEnd?.Invoke();
        }
    }
}
