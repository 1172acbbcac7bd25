// Stand-ins for DOTween (DG.Tweening) and Spine's runtime (Spine, Spine.Unity): tweens and skeleton
// animations advance with the engine's frame clock; an animation completes after 1 s unless it loops.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear }
    public enum LoopType { Restart, Yoyo }
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
    public delegate void TweenCallback();

    public class Tween
    {
        internal float duration, delay, elapsed;
        internal int loops = 1, done;
        internal LoopType loopType;
        internal Action<float> apply;
        internal Action start;
        internal TweenCallback onComplete, onUpdate, onStepComplete;
        internal bool killed, started;
        internal Component target;
        /// <summary>Advances by one frame; false once the tween has finished.</summary>
        internal bool Step(float dt)
        {
            if (killed) return false;
            if (target is object && target == null) { killed = true; return false; }
            if (delay > 0) { delay -= dt; return true; }
            if (!started) { started = true; start?.Invoke(); }
            elapsed += dt;
            var t = duration <= 0 ? 1 : Math.Min(1, elapsed / duration);
            var reverse = loopType == LoopType.Yoyo && done % 2 == 1;
            apply(reverse ? 1 - t : t);
            onUpdate?.Invoke();
            if (t < 1) return true;
            done++;
            onStepComplete?.Invoke();
            if (loops < 0 || done < loops) { elapsed = 0; return !killed; }
            killed = true;
            onComplete?.Invoke();
            return false;
        }
    }
    public class Tweener : Tween { }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTween() { Host.OnFrame += () => { foreach (var t in tweens.ToList()) if (!t.Step(Time.deltaTime)) tweens.Remove(t); }; }
        internal static Tweener Add(Component target, float duration, Action start, Action<float> apply)
        {
            var t = new Tweener { target = target, duration = duration, start = start, apply = apply };
            tweens.Add(t);
            return t;
        }
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float from = 0;
            return Add(null, duration, () => from = getter(), p => setter(from + (endValue - from) * p));
        }
        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            int from = 0;
            return Add(null, duration, () => from = getter(), p => setter((int)Math.Round(from + (endValue - from) * p)));
        }
        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            Color from = default;
            return Add(null, duration, () => from = getter(), p => setter(Color.Lerp(from, endValue, p)));
        }
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration) =>
            Add(null, duration, null, p => setter(startValue + (endValue - startValue) * p));
    }

    public static class TweenExtensions
    {
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween => t;
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType type) where T : Tween { t.loops = loops; t.loopType = type; return t; }
        public static T OnComplete<T>(this T t, TweenCallback a) where T : Tween { t.onComplete = a; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback a) where T : Tween { t.onUpdate = a; return t; }
        public static T OnStepComplete<T>(this T t, TweenCallback a) where T : Tween { t.onStepComplete = a; return t; }
        /// <summary>Kills the tween; a null tween is ignored, as DOTween's extension does.</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t.killed) return;
            if (complete) { t.apply(1); t.onComplete?.Invoke(); }
            t.killed = true;
        }

        static Tweener Move(Transform tr, Func<Vector3> get, Action<Vector3> set, Vector3 end, float d)
        {
            Vector3 from = default;
            return DOTween.Add(tr, d, () => from = get(), p => set(Vector3.Lerp(from, end, p)));
        }
        public static Tweener DOMove(this Transform t, Vector3 end, float d) => Move(t, () => t.position, v => t.position = v, end, d);
        public static Tweener DOMoveX(this Transform t, float x, float d) => Move(t, () => t.position, v => t.position = v, new Vector3(x, t.position.y, t.position.z), d);
        public static Tweener DOLocalMove(this Transform t, Vector3 end, float d) => Move(t, () => t.localPosition, v => t.localPosition = v, end, d);
        public static Tweener DOLocalMoveX(this Transform t, float x, float d)
        {
            float from = 0;
            return DOTween.Add(t, d, () => from = t.localPosition.x, p => t.localPosition = new Vector3(from + (x - from) * p, t.localPosition.y, t.localPosition.z));
        }
        public static Tweener DOScale(this Transform t, float s, float d) => DOScale(t, new Vector3(s, s, s), d);
        public static Tweener DOScale(this Transform t, Vector3 s, float d) => Move(t, () => t.localScale, v => t.localScale = v, s, d);
        public static Tweener DOColor(this SpriteRenderer r, Color c, float d)
        {
            Color from = default;
            return DOTween.Add(r, d, () => from = r.color, p => r.color = Color.Lerp(from, c, p));
        }
    }
}

namespace Spine
{
    public class TrackEntry
    {
        public string Animation { get; internal set; }
        internal bool loop;
        internal float time;
        public event Action<TrackEntry> Complete, End;
        internal bool Step(float dt)
        {
            time += dt;
            if (time < 1) return true;
            time -= 1;
            Complete?.Invoke(this);
            if (loop) return true;
            End?.Invoke(this);
            return false;
        }
    }
    public class AnimationState
    {
        static readonly List<AnimationState> all = new List<AnimationState>();
        static AnimationState() { Host.OnFrame += () => { foreach (var s in all.ToList()) s.Step(Time.deltaTime); }; }
        internal UnityEngine.Component owner;
        readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();
        public event Action<TrackEntry> Complete, End;
        internal AnimationState(UnityEngine.Component owner) { this.owner = owner; all.Add(this); }
        public TrackEntry SetAnimation(int track, string name, bool loop)
        {
            var e = new TrackEntry { Animation = name, loop = loop };
            tracks[track] = e;
            return e;
        }
        public void ClearTracks() => tracks.Clear();
        void Step(float dt)
        {
            if (owner == null) { all.Remove(this); return; }
            if (!owner.gameObject.activeInHierarchy) return;
            foreach (var kv in tracks.ToList())
            {
                var e = kv.Value;
                var before = e.time + dt >= 1;
                var alive = e.Step(dt);
                if (before) Complete?.Invoke(e);
                if (!alive) { End?.Invoke(e); if (tracks.TryGetValue(kv.Key, out var cur) && cur == e) tracks.Remove(kv.Key); }
            }
        }
    }
    public class Skeleton { public void SetToSetupPose() { } }
}

namespace Spine.Unity
{
    public class SkeletonGraphic : UnityEngine.UI.MaskableGraphic
    {
        Spine.AnimationState state;
        public Spine.AnimationState AnimationState => state ??= new Spine.AnimationState(this);
        public Spine.Skeleton Skeleton { get; } = new Spine.Skeleton();
        public string startingAnimation;
        public void Initialize(bool overwrite) { }
        internal override UnityEngine.Component CloneFor(UnityEngine.GameObject go) { var g = (SkeletonGraphic)base.CloneFor(go); g.state = null; return g; }
    }
    public class SkeletonAnimation : UnityEngine.MonoBehaviour
    {
        Spine.AnimationState _state;
        public Spine.AnimationState state => _state ??= new Spine.AnimationState(this);
        public Spine.AnimationState AnimationState => state;
        public Spine.Skeleton Skeleton { get; } = new Spine.Skeleton();
        internal override UnityEngine.Component CloneFor(UnityEngine.GameObject go) { var g = (SkeletonAnimation)base.CloneFor(go); g._state = null; return g; }
    }
}
