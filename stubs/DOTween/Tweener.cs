// Stand-in for DOTween (DG.Tweening), which no registry here serves: a small working replacement with only what this project calls.
using System;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Tweens a Vector3 value from where it is when the tween starts to the end value. A punch
    /// shakes about the start along the punch vector and ends where it started; elasticity scales
    /// its swings back past the start (0 keeps it between the start and the punch).
    /// </summary>
    public sealed class Tweener : Tween
    {
        private readonly Func<Vector3> getter;
        private readonly Action<Vector3> setter;
        private readonly Vector3 endValue;
        private readonly int vibrato;
        private readonly float elasticity;
        private Vector3 startValue;
        private bool started;

        internal Tweener(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration, int vibrato = 0, float elasticity = 1f)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.vibrato = vibrato;
            this.elasticity = elasticity;
            DOTween.tweens.Add(this);
        }

        internal override void Goto(float position)
        {
            if (!started)
            {
                startValue = getter();
                started = true;
            }
            float t = duration > 0f ? Math.Min(position / duration, 1f) : 1f;
            if (vibrato > 0)
            {
                float shake = t >= 1f ? 0f : (1f - t) * MathF.Sin(MathF.PI * vibrato * t);
                if (shake < 0f)
                {
                    shake *= elasticity;
                }
                setter(startValue + endValue * shake);
                return;
            }
            float eased = ease == Ease.Linear ? t : t * (2f - t);
            setter(startValue + (endValue - startValue) * eased);
        }
    }
}
