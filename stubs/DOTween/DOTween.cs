// Stand-in for DOTween (DG.Tweening), which no registry here serves: a small working replacement with only what this project calls.
using System.Collections.Generic;

namespace DG.Tweening
{
    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        /// <summary>
        /// Called by the engine stand-in once a frame.
        /// </summary>
        internal static void Step(float deltaTime)
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (tween.isActive)
                {
                    tween.Advance(deltaTime);
                }
            }
            tweens.RemoveAll(tween => !tween.isActive);
        }

        internal static void KillAll()
        {
            tweens.ForEach(tween => tween.isActive = false);
            tweens.Clear();
        }
    }
}
