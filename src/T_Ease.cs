using System;
using UnityEngine;

namespace ObdeNia
{
    /// <summary>
    /// A value that runs from 0 to 1 over a length of seconds.
    /// </summary>
    public class T_Ease
    {
        public enum eType
        {
            Linear,
        }

        private float length;
        private float time;

        public void StartEase(eType type, float length)
        {
            this.length = length;
            time = 0f;
        }

        /// <summary>
        /// Advances by the frame's time times speed.
        /// </summary>
        public void Update(float speed)
        {
            time += Time.deltaTime * speed;
        }

        public float GetValueNow()
        {
            return (length > 0f) ? Math.Min(time / length, 1f) : 1f;
        }

        public bool IsEaseEnd()
        {
            return time >= length;
        }
    }
}
