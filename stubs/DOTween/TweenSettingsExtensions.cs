// Stand-in for DOTween (DG.Tweening), which no registry here serves: a small working replacement with only what this project calls.
using System;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T OnComplete<T>(this T t, Action action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            s.Add(t);
            return s;
        }
    }
}
