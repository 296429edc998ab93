// Replacement for the Holoville.HOTween plugin, written from the game's calls: To() tweens a named field or
// property of its target by reflection (Vector3 values, or only y through PlugVector3Y), with loops, delay,
// ease and OnComplete, run by a hidden runner component kept across scene loads. Not HOTween's code.
using System;
using System.Collections.Generic;
using System.Reflection;
using Holoville.HOTween.Plugins.Core;
using UnityEngine;

namespace Holoville.HOTween
{
    public enum UpdateType { Update, LateUpdate, FixedUpdate, TimeScaleIndependentUpdate }
    public enum LoopType { Restart, Yoyo, YoyoInverse, Incremental }
    public enum EaseType { Linear, EaseInSine, EaseOutSine, EaseInOutSine, EaseInQuad, EaseOutQuad, EaseInOutQuad, EaseInExpo, EaseOutExpo, EaseInOutExpo }
    public class TweenDelegate { public delegate void TweenCallback(); }

    public class TweenParms
    {
        internal readonly List<KeyValuePair<string, ABSTweenPlugin>> props = new List<KeyValuePair<string, ABSTweenPlugin>>();
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType;
        internal EaseType ease = EaseType.EaseOutExpo;
        internal UpdateType updateType;
        internal TweenDelegate.TweenCallback onComplete;

        public TweenParms Prop(string propName, ABSTweenPlugin plugin) { return Prop(propName, plugin, false); }
        public TweenParms Prop(string propName, ABSTweenPlugin plugin, bool isRelative)
        {
            if (isRelative) plugin.relative = true;
            props.Add(new KeyValuePair<string, ABSTweenPlugin>(propName, plugin));
            return this;
        }
        public TweenParms Prop(string propName, object endValue) { return Prop(propName, endValue, false); }
        public TweenParms Prop(string propName, object endValue, bool isRelative)
        {
            // A plain end value must be a Vector3 here, or the cast throws. HOTween itself also
            // tweens floats, colors and other types given as plain values.
            return Prop(propName, endValue is ABSTweenPlugin p ? p : new Plugins.PlugVector3((Vector3)endValue), isRelative);
        }
        public TweenParms Delay(float delay) { this.delay = delay; return this; }
        public TweenParms UpdateType(UpdateType updateType) { this.updateType = updateType; return this; }
        public TweenParms Loops(int loops, LoopType loopType) { this.loops = loops; this.loopType = loopType; return this; }
        public TweenParms Ease(EaseType easeType) { ease = easeType; return this; }
        public TweenParms OnComplete(TweenDelegate.TweenCallback function) { onComplete = function; return this; }
    }

    public class Tweener
    {
        internal object target;
        internal float duration, elapsed;
        internal TweenParms parms;
        internal bool started, finished;
        readonly List<KeyValuePair<MemberInfo, ABSTweenPlugin>> members = new List<KeyValuePair<MemberInfo, ABSTweenPlugin>>();
        readonly List<Vector3> starts = new List<Vector3>();

        internal void Init()
        {
            foreach (var p in parms.props)
            {
                MemberInfo m = (MemberInfo)target.GetType().GetProperty(p.Key) ?? target.GetType().GetField(p.Key);
                if (m != null) members.Add(new KeyValuePair<MemberInfo, ABSTweenPlugin>(m, p.Value));
            }
        }
        Vector3 Get(MemberInfo m) { return (Vector3)(m is PropertyInfo p ? p.GetValue(target) : ((FieldInfo)m).GetValue(target)); }
        void Set(MemberInfo m, Vector3 v) { if (m is PropertyInfo p) p.SetValue(target, v); else ((FieldInfo)m).SetValue(target, v); }

        internal void Step(float dt)
        {
            if (finished) return;
            if (target is UnityEngine.Object o && o == null) { finished = true; return; }
            if (parms.delay > 0) { parms.delay -= dt; if (parms.delay > 0) return; dt = -parms.delay; parms.delay = 0; }
            if (!started) { started = true; foreach (var m in members) starts.Add(Get(m.Key)); }
            elapsed += dt;
            int loop = duration <= 0 ? int.MaxValue : (int)(elapsed / duration);
            bool done = parms.loops >= 0 && loop >= Math.Max(parms.loops, 1);
            float t = done ? 1 : duration <= 0 ? 1 : (elapsed - loop * duration) / duration;
            if (done) loop = Math.Max(parms.loops, 1) - 1;
            // In this stub, Incremental plays like Restart, with every loop starting from the same
            // values. In HOTween, each Incremental loop continues from where the last one ended.
            bool back = (parms.loopType == LoopType.Yoyo || parms.loopType == LoopType.YoyoInverse) && loop % 2 == 1;
            float e = back ? (parms.loopType == LoopType.YoyoInverse ? 1 - Ease(t) : Ease(1 - t)) : Ease(t);
            for (int i = 0; i < members.Count; i++) Set(members[i].Key, members[i].Value.Value(starts[i], Get(members[i].Key), e));
            if (done) { finished = true; parms.onComplete?.Invoke(); }
        }

        float Ease(float t)
        {
            switch (parms.ease)
            {
                case EaseType.Linear: return t;
                case EaseType.EaseInOutSine: return -(Mathf.Cos(Mathf.PI * t) - 1) / 2;
                case EaseType.EaseInSine: return 1 - Mathf.Cos(t * Mathf.PI / 2);
                case EaseType.EaseOutSine: return Mathf.Sin(t * Mathf.PI / 2);
                case EaseType.EaseInExpo: return t <= 0 ? 0 : Mathf.Pow(2, 10 * t - 10);
                case EaseType.EaseOutExpo: return t >= 1 ? 1 : 1 - Mathf.Pow(2, -10 * t);
                // In this stub, EaseInQuad, EaseOutQuad and EaseInOutExpo all fall through to this
                // in-out quadratic curve. In HOTween, each of them has its own curve.
                default: return t < 0.5f ? 2 * t * t : 1 - Mathf.Pow(-2 * t + 2, 2) / 2;
            }
        }
    }

    public static class HOTween
    {
        static readonly List<Tweener> tweens = new List<Tweener>();
        static HOTweenRunner runner;

        public static Tweener To(object target, float duration, TweenParms parms)
        {
            if (runner == null)
            {
                tweens.Clear();
                GameObject go = new GameObject("HOTween");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<HOTweenRunner>();
            }
            Tweener t = new Tweener { target = target, duration = duration, parms = parms };
            t.Init();
            tweens.Add(t);
            return t;
        }
        public static int Kill(object target)
        {
            int n = tweens.RemoveAll(t => Equals(t.target, target));
            return n;
        }
        public static bool IsTweening(object target) { return tweens.Exists(t => Equals(t.target, target) && !t.finished); }
        internal static void Update()
        {
            // Only the time-scale-independent type is told apart here: LateUpdate and FixedUpdate
            // tweens also step in the runner's Update with Time.deltaTime. HOTween runs those
            // tweens in their own loops.
            foreach (Tweener t in tweens.ToArray())
                t.Step(t.parms.updateType == UpdateType.TimeScaleIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
            tweens.RemoveAll(t => t.finished);
        }
    }

    /// <summary>The hidden component that drives the tweens every frame.</summary>
    public class HOTweenRunner : MonoBehaviour
    {
        void Update() { HOTween.Update(); }
    }
}

namespace Holoville.HOTween.Plugins.Core
{
    public abstract class ABSTweenPlugin
    {
        internal bool relative;
        /// <summary>The value at eased time e, from the start value and the current value.</summary>
        internal abstract Vector3 Value(Vector3 start, Vector3 current, float e);
    }
}

namespace Holoville.HOTween.Plugins
{
    public class PlugVector3 : ABSTweenPlugin
    {
        readonly Vector3 end;
        public PlugVector3(Vector3 endValue) { end = endValue; }
        public PlugVector3(Vector3 endValue, bool isRelative) { end = endValue; relative = isRelative; }
        internal override Vector3 Value(Vector3 start, Vector3 current, float e)
        {
            Vector3 to = relative ? start + end : end;
            return start + (to - start) * e;
        }
    }
    public class PlugVector3Y : ABSTweenPlugin
    {
        readonly float end;
        public PlugVector3Y(float endValue) { end = endValue; }
        public PlugVector3Y(float endValue, bool isRelative) { end = endValue; relative = isRelative; }
        internal override Vector3 Value(Vector3 start, Vector3 current, float e)
        {
            float to = relative ? start.y + end : end;
            return new Vector3(current.x, start.y + (to - start.y) * e, current.z);
        }
    }
}
