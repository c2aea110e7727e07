// Stand-in for DOTween (DG.Tweening), which no registry here serves: a small working replacement with only what this project calls.
using System;

namespace DG.Tweening
{
    /// <summary>
    /// A tween runs from the frame after it is made, with the frames. A loop count of -1 loops
    /// without end, each loop starting over.
    /// </summary>
    public abstract class Tween
    {
        internal float duration;
        internal int loops = 1;
        internal Ease ease = Ease.Unset;
        internal Action onComplete;
        internal bool isActive = true;
        private float elapsed;
        private int loopsDone;

        /// <summary>
        /// Puts the target where it is at this many seconds into one loop.
        /// </summary>
        internal abstract void Goto(float position);

        internal void Advance(float deltaTime)
        {
            elapsed += deltaTime;
            while (elapsed >= duration)
            {
                Goto(duration);
                loopsDone++;
                if (duration <= 0f || (loops >= 0 && loopsDone >= loops))
                {
                    Finish();
                    return;
                }
                elapsed -= duration;
            }
            Goto(elapsed);
        }

        internal void Finish()
        {
            isActive = false;
            onComplete?.Invoke();
        }
    }
}
