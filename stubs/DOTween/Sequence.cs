// Stand-in for DOTween (DG.Tweening), which no registry here serves: a small working replacement with only what this project calls.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    /// <summary>
    /// Plays its tweens one after another.
    /// </summary>
    public sealed class Sequence : Tween
    {
        private readonly List<Tween> parts = new List<Tween>();
        private float lastPosition = -1f;

        internal Sequence()
        {
            DOTween.tweens.Add(this);
        }

        internal void Add(Tween part)
        {
            DOTween.tweens.Remove(part);
            parts.Add(part);
            duration += part.duration;
        }

        /// <summary>
        /// Moves each part whose time span was reached since the last position.
        /// </summary>
        internal override void Goto(float position)
        {
            if (position < lastPosition)
            {
                lastPosition = -1f;
            }
            float offset = 0f;
            foreach (Tween part in parts)
            {
                if (position >= offset && lastPosition < offset + part.duration)
                {
                    part.Goto(Math.Min(position - offset, part.duration));
                }
                offset += part.duration;
            }
            lastPosition = position;
        }
    }
}
