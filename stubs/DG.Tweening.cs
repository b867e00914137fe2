// Stand-in for DOTween: DOScale eases a transform's localScale over the frames, with the eases the
// game uses. A tween stops when its target is destroyed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        OutSine,
        OutBack
    }

    public class Tweener
    {
        private static readonly List<Tweener> running = new List<Tweener>();
        private readonly Transform target;
        private readonly Vector3 startValue;
        private readonly Vector3 endValue;
        private readonly float duration;
        private float elapsed;
        /// <summary>
        /// With no SetEase call the ease is OutSine here, the enum's first value, whereas DOTween's
        /// default ease is OutQuad.
        /// </summary>
        private Ease ease;

        internal Tweener(Transform target, Vector3 endValue, float duration)
        {
            this.target = target;
            startValue = target.localScale;
            this.endValue = endValue;
            this.duration = duration;
            running.Add(this);
        }

        public Tweener SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        private float Evaluate(float t)
        {
            const float s = 1.70158f;
            return ease == Ease.OutBack ? 1 + (s + 1) * (t - 1) * (t - 1) * (t - 1) + s * (t - 1) * (t - 1) : (float)Math.Sin(t * Math.PI / 2);
        }

        internal static void UpdateAll(float deltaTime)
        {
            foreach (Tweener tween in running.ToArray())
            {
                if (tween.target == null)
                {
                    running.Remove(tween);
                    continue;
                }
                tween.elapsed += deltaTime;
                float t = Math.Min(1, tween.elapsed / tween.duration);
                tween.target.localScale = tween.startValue + (tween.endValue - tween.startValue) * tween.Evaluate(t);
                if (t >= 1)
                {
                    running.Remove(tween);
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, Vector3.one * endValue, duration);
        }
    }
}
