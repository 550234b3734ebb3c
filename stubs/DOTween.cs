/*
 * Stand-in for the tweening library (DG.Tweening): linear tweens of a transform's position,
 * rotation and scale, driven by scaled frame time, with OnComplete and Kill. A tween whose target
 * is destroyed stops silently.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class Tween
    {
        internal Transform target;
        internal float duration, elapsed;
        internal Action<float> apply;
        internal Action onComplete;
        internal bool done;

        public void Kill() => done = true;
    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        internal static Tweener Start(Transform target, float duration, Action<float> apply)
        {
            Tweener t = new Tweener { target = target, duration = duration, apply = apply };
            tweens.Add(t);
            return t;
        }

        internal static void Step(float deltaTime)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.done || (t.done = t.target == null))
                    continue;
                t.elapsed += deltaTime;
                // Tweens run linearly here; DOTween's default ease is OutQuad.
                float k = t.duration <= 0 ? 1 : Math.Min(1, t.elapsed / t.duration);
                t.apply(k);
                if (t.done = k >= 1)
                    t.onComplete?.Invoke();
            }
            tweens.RemoveAll(t => t.done);
        }
    }

    public static class ShortcutExtensions
    {
        static float Lerp(float a, float b, float k) => a + (b - a) * k;

        /// <summary>
        /// snapping is ignored here, while DOTween rounds values to whole numbers when it is true.
        /// </summary>
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 from = t.position;
            return DOTween.Start(t, duration, k => t.position = from + (endValue - from) * k);
        }

        public static Tweener DOMoveX(this Transform t, float endValue, float duration, bool snapping = false)
        {
            float from = t.position.x;
            return DOTween.Start(t, duration, k => t.position = new Vector3(Lerp(from, endValue, k), t.position.y, t.position.z));
        }

        public static Tweener DOMoveY(this Transform t, float endValue, float duration, bool snapping = false)
        {
            float from = t.position.y;
            return DOTween.Start(t, duration, k => t.position = new Vector3(t.position.x, Lerp(from, endValue, k), t.position.z));
        }

        public static Tweener DOScaleY(this Transform t, float endValue, float duration)
        {
            float from = t.localScale.y;
            return DOTween.Start(t, duration, k => t.localScale.y = Lerp(from, endValue, k));
        }

        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration)
        {
            Vector3 from = t.localEulerAngles;
            return DOTween.Start(t, duration, k => t.localEulerAngles = from + (endValue - from) * k);
        }

        /// <summary>
        /// Rotates locally here; DOTween's DORotate sets the world rotation.
        /// </summary>
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration) => t.DOLocalRotate(endValue, duration);

        /// <summary>Turns the transform in the plane so that it faces the point.</summary>
        public static Tweener DOLookAt(this Transform t, Vector3 towards, float duration)
        {
            Vector3 d = towards - t.position;
            // Only the z angle is set here; DOTween's DOLookAt turns the transform's forward axis
            // toward the point.
            return t.DOLocalRotate(new Vector3(0, 0, (float)(Math.Atan2(d.y, d.x) * 180 / Math.PI)), duration);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, Action action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}
