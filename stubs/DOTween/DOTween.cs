// Replacement for the DG.Tweening (DOTween) plugin, written from the game's calls: tweens that really change
// their target over time, run by a hidden runner component kept across scene loads. Not DOTween's code.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    /// <summary>
    /// This Ease enum has only these nine values, unlike DOTween's, which also has curves such as
    /// OutCubic and InOutBack.
    /// </summary>
    public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, OutBack }
    /// <summary>Fast takes the shortest way to the end angles; FastBeyond360 turns through the whole difference.</summary>
    public enum RotateMode { Fast, FastBeyond360 }

    public class Tween
    {
        internal object target;
        internal float duration, delay, elapsed;
        internal bool unscaled, started, finished;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal Action begin;
        internal Action<float> apply;

        internal void Step(float dt)
        {
            if (finished) return;
            if (target is UnityEngine.Object o && o == null) { finished = true; return; }
            if (delay > 0) { delay -= dt; if (delay > 0) return; dt = -delay; delay = 0; }
            if (!started) { started = true; begin?.Invoke(); }
            elapsed += dt;
            float t = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
            apply?.Invoke(Evaluate(t));
            if (t >= 1) Complete();
        }
        internal void Complete()
        {
            if (finished) return;
            if (!started) { started = true; begin?.Invoke(); }
            apply?.Invoke(1);
            finished = true;
            onComplete?.Invoke();
        }
        float Evaluate(float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1 - Mathf.Cos(t * Mathf.PI / 2);
                case Ease.OutSine: return Mathf.Sin(t * Mathf.PI / 2);
                case Ease.InOutSine: return -(Mathf.Cos(Mathf.PI * t) - 1) / 2;
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - Mathf.Pow(-2 * t + 2, 2) / 2;
                case Ease.OutBack: return 1 + 2.70158f * Mathf.Pow(t - 1, 3) + 1.70158f * Mathf.Pow(t - 1, 2);
                default: return 1 - (1 - t) * (1 - t);
            }
        }
    }
    public class Tweener : Tween { }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenRunner runner;

        internal static T Add<T>(T tween) where T : Tween
        {
            if (runner == null)
            {
                tweens.Clear();
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<DOTweenRunner>();
            }
            tweens.Add(tween);
            return tween;
        }
        public static int Kill(object targetOrId, bool complete = false)
        {
            List<Tween> hit = tweens.FindAll(t => Equals(t.target, targetOrId) && !t.finished);
            foreach (Tween t in hit) { if (complete) t.Complete(); t.finished = true; }
            return hit.Count;
        }
        internal static void Update()
        {
            foreach (Tween t in tweens.ToArray()) t.Step(t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime);
            tweens.RemoveAll(t => t.finished);
        }
        internal static Tweener To(object target, float duration, Action begin, Action<float> apply)
        {
            return Add(new Tweener { target = target, duration = duration, begin = begin, apply = apply });
        }
    }

    /// <summary>The hidden component that drives the tweens every frame.</summary>
    public class DOTweenRunner : MonoBehaviour
    {
        void Update() { DOTween.Update(); }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            return DOTween.Add(new Tween { delay = delay, duration = 0, unscaled = ignoreTimeScale, onComplete = callback, ease = Ease.Linear });
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return DOTween.To(target, duration, () => from = target.position, t => target.position = Vector3.LerpUnclamped(from, endValue, t));
        }
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            float from = 0;
            return DOTween.To(target, duration, () => from = target.localPosition.y,
                t => target.localPosition = new Vector3(target.localPosition.x, from + (endValue - from) * t, target.localPosition.z));
        }
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 from = Vector3.zero, by = Vector3.zero;
            return DOTween.To(target, duration, () =>
            {
                from = target.eulerAngles;
                by = endValue - from;
                if (mode == RotateMode.Fast) by = new Vector3(Mathf.Repeat(by.x + 180, 360) - 180, Mathf.Repeat(by.y + 180, 360) - 180, Mathf.Repeat(by.z + 180, 360) - 180);
            }, t => target.eulerAngles = from + by * t);
        }
        /// <summary>
        /// In this stub the scale jumps to a fresh random offset every frame and the offset fades
        /// linearly to nothing. DOTween's DOShakeScale instead shakes through a set number of
        /// vibrato points with a randomness angle, both taken as extra parameters.
        /// </summary>
        public static Tweener DOShakeScale(this Transform target, float duration, float strength = 1)
        {
            Vector3 from = Vector3.zero;
            return DOTween.To(target, duration, () => from = target.localScale, t =>
            {
                Vector3 shake = new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f));
                target.localScale = t >= 1 ? from : from + shake * strength * (1 - t);
            }).SetEase(Ease.Linear);
        }
        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            float from = 0;
            return DOTween.To(target, duration, () => from = target.color.a,
                t => { Color c = target.color; c.a = from + (endValue - from) * t; target.color = c; });
        }
    }
}
