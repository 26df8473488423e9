// Stand-in for DOTween (DG.Tweening), iTween and TweenScale: tweens run over frames to their end value
// (linear, whatever the ease) and fire OnComplete; a tween whose target is destroyed is dropped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum Ease { InOutElastic }

    public class Tween
    {
        internal UnityEngine.Object target;
        internal Func<Vector3> get;
        internal Action<Vector3> set;
        internal Vector3 from, to;
        internal float duration, delay, elapsed;
        internal bool started, isFrom;
        internal TweenCallback onComplete;
    }
    public class Tweener : Tween { }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween => t;
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static Tweener From(this Tweener t)
        {
            t.isFrom = true;
            return t;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        public static int KillAll()
        {
            int n = tweens.Count;
            tweens.Clear();
            return n;
        }

        internal static Tweener To(UnityEngine.Object target, Func<Vector3> get, Action<Vector3> set, Vector3 to, float duration)
        {
            Tweener t = new Tweener { target = target, get = get, set = set, to = to, duration = duration };
            tweens.Add(t);
            return t;
        }

        internal static void Tick()
        {
            foreach (Tween t in tweens.ToList())
            {
                if (!t.target) { tweens.Remove(t); continue; }
                if (!t.started)
                {
                    t.started = true;
                    t.from = t.get();
                    if (t.isFrom)
                    {
                        (t.from, t.to) = (t.to, t.from);
                        t.set(t.from);
                    }
                }
                t.elapsed += Time.deltaTime;
                float k = t.duration <= 0 ? 1 : Mathf.Clamp01((t.elapsed - t.delay) / t.duration);
                if (t.elapsed >= t.delay) t.set(Vector3.LerpUnclamped(t.from, t.to, k));
                if (k >= 1 && tweens.Remove(t)) t.onComplete?.Invoke();
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform t, Vector3 to, float duration) =>
            DOTween.To(t, () => t.localScale, v => t.localScale = v, to, duration);
        public static Tweener DOLocalMove(this Transform t, Vector3 to, float duration) =>
            DOTween.To(t, () => t.localPosition, v => t.localPosition = v, to, duration);
        public static Tweener DOAnchorPos(this RectTransform t, Vector2 to, float duration) =>
            DOTween.To(t, () => t.anchoredPosition, v => t.anchoredPosition = v, to, duration);
    }
}

namespace UnityEngine
{
    using DG.Tweening;

    public static class iTween
    {
        public enum EaseType { linear }

        public static void ScaleTo(GameObject go, Vector3 scale, float time) => go.transform.DOScale(scale, time);
        /// <summary>
        /// Only the scale, time and delay keys are read. iTween's other keys, such as oncomplete or
        /// easetype, are ignored here, so no completion message is ever sent.
        /// </summary>
        public static void ScaleTo(GameObject go, Hashtable args) =>
            go.transform.DOScale((Vector3)args["scale"], Convert.ToSingle(args["time"] ?? 1f)).SetDelay(Convert.ToSingle(args["delay"] ?? 0f));
        public static void ScaleFrom(GameObject go, Vector3 scale, float time) => go.transform.DOScale(scale, time).From();
        public static void MoveTo(GameObject go, Vector3 position, float time) =>
            DOTween.To(go, () => go.transform.position, v => go.transform.position = v, position, time);
        public static void RotateFrom(GameObject go, Vector3 euler, float time) =>
            DOTween.To(go, () => go.transform.localEulerAngles, v => go.transform.localEulerAngles = v, euler, time).From();
    }

    /// <summary>A scale tween behaviour: only switched on and off by the code.</summary>
    public class TweenScale : Behaviour { }
}
