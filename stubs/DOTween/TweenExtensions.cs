// Stand-in for DOTween (DG.Tweening), which no registry here serves: a small working replacement with only what this project calls.
namespace DG.Tweening
{
    /// <summary>
    /// Kill and Complete do nothing on a null, killed or finished tween, and Complete nothing on
    /// one with endless loops.
    /// </summary>
    public static class TweenExtensions
    {
        public static void Kill(this Tween t)
        {
            if (t != null)
            {
                t.isActive = false;
            }
        }

        /// <summary>
        /// Jumps to the end and runs OnComplete.
        /// </summary>
        public static void Complete(this Tween t)
        {
            if (t != null && t.isActive && t.loops >= 0)
            {
                t.Goto(t.duration);
                t.Finish();
            }
        }

        /// <summary>
        /// Tweens play as soon as they are made, so this only hands the tween back.
        /// </summary>
        public static T Play<T>(this T t) where T : Tween
        {
            return t;
        }
    }
}
