// Stand-in for Demigiant's DOTween (DG.Tweening): tweens and sequences that really interpolate over
// the player loop's simulated time (Time.deltaTime, so Time.timeScale applies). A hidden
// "[DOTween]" object, made on demand and kept across scene loads, steps every live tween once a
// frame. A tween starts moving on the frame after it is created, reads its start value then, and
// is killed quietly when its target object is destroyed. Callbacks that throw are logged as the
// loop does and do not stop other tweens.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>Unset stands for the default ease, OutQuad.</summary>
    public enum Ease { Unset, Linear, InQuad, OutQuad, InOutQuad }

    public enum LoopType { Restart, Yoyo }

    public static class DOTween
    {
        internal static readonly List<Tween> live = new List<Tween>();
        static GameObject runner;

        /// <summary>Tweens a float from what `getter` returns when the tween starts to `endValue`.</summary>
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float start = 0;
            return Add(new Tweener(null, duration, () => start = getter(), t => setter(start + (endValue - start) * t)));
        }

        public static Sequence Sequence() => Add(new Sequence());

        /// <summary>Kills every tween; with `complete` each first jumps to its end and calls OnComplete.</summary>
        public static int KillAll(bool complete = false)
        {
            var all = live.ToArray();
            foreach (Tween t in all) t.Kill(complete);
            live.Clear();
            return all.Length;
        }

        /// <summary>Reserves room for this many tweeners and sequences.</summary>
        public static void SetTweensCapacity(int tweenersCapacity, int sequencesCapacity) =>
            live.Capacity = Math.Max(live.Count, tweenersCapacity + sequencesCapacity);

        internal static int Kill(object target, bool complete)
        {
            int count = 0;
            foreach (Tween t in live.ToArray())
            {
                if (t.killed || !ReferenceEquals(t.target, target)) continue;
                t.Kill(complete);
                count++;
            }
            return count;
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            if (runner == null)
            {
                live.Clear(); // tweens of a player that was reset along with its objects
                runner = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(runner);
                runner.AddComponent<DOTweenRunner>();
            }
            live.Add(tween);
            return tween;
        }

        internal static void Update(float deltaTime)
        {
            foreach (Tween t in live.ToArray())
            {
                if (!t.killed && !t.complete && !t.nested) t.Step(deltaTime);
            }
            live.RemoveAll(t => t.killed || t.complete || t.nested);
        }

        internal static void Call(TweenCallback callback)
        {
            if (callback == null) return;
            try { callback(); }
            catch (Exception e) { Host.Report(e); }
        }
    }

    sealed class DOTweenRunner : MonoBehaviour
    {
        void Update() => DOTween.Update(Time.deltaTime);
    }

    public abstract class Tween
    {
        internal object target;
        internal float duration, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal bool killed, complete, started, nested;

        /// <summary>True from creation until the tween completes or is killed.</summary>
        public bool IsPlaying() => !killed && !complete;

        /// <summary>Stops the tween where it is; with `complete` it first jumps to its end and calls OnComplete.</summary>
        public void Kill(bool complete = false)
        {
            if (killed) return;
            if (complete && !this.complete)
            {
                if (loops < 0) loops = 1;
                Goto(FullDuration);
            }
            killed = true;
            OnKilled();
        }

        /// <summary>For `yield return`: waits until the tween has completed or been killed.</summary>
        public CustomYieldInstruction WaitForCompletion() => new WaitWhile(() => !killed && !complete);

        internal virtual void OnKilled() { }

        internal void Step(float deltaTime) => Goto(elapsed + deltaTime);

        /// <summary>Puts the tween at `time` seconds after it began, over all its loops.</summary>
        internal void Goto(float time)
        {
            elapsed = time;
            if (target is UnityEngine.Object o && o == null) { killed = true; return; }
            if (!started) { started = true; Begin(); }
            bool done = duration <= 0 || (loops >= 0 && time >= duration * Math.Max(loops, 1));
            float position;
            if (done) position = loopType == LoopType.Yoyo && loops > 0 && loops % 2 == 0 ? 0 : duration;
            else
            {
                int loop = (int)(time / duration);
                position = time - loop * duration;
                if (loopType == LoopType.Yoyo && loop % 2 == 1) position = duration - position;
            }
            Apply(position);
            if (!done) return;
            complete = true;
            DOTween.Call(onComplete);
        }

        internal virtual void Begin() { }
        internal abstract void Apply(float position);
        internal float FullDuration => duration * Math.Max(loops, 1);

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t;
                default: return -t * (t - 2);
            }
        }
    }

    /// <summary>A tween of one value: `begin` reads the start value, `apply` sets the eased fraction.</summary>
    public class Tweener : Tween
    {
        readonly Action begin;
        readonly Action<float> apply;

        internal Tweener(object target, float duration, Action begin, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
            this.apply = apply;
        }

        internal override void Begin() => begin?.Invoke();
        internal override void Apply(float position) => apply(Evaluate(ease, duration > 0 ? position / duration : 1f));
    }

    /// <summary>Tweens and callbacks placed one after another on one timeline.</summary>
    public sealed class Sequence : Tween
    {
        readonly List<(float at, Tween tween, TweenCallback callback)> entries = new List<(float, Tween, TweenCallback)>();
        readonly HashSet<int> fired = new HashSet<int>();

        internal Sequence() { ease = Ease.Linear; }

        public Sequence Append(Tween tween)
        {
            tween.nested = true;
            DOTween.live.Remove(tween);
            entries.Add((duration, tween, null));
            duration += tween.FullDuration;
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            entries.Add((duration, null, callback));
            return this;
        }

        internal override void Apply(float position)
        {
            for (int i = 0; i < entries.Count; i++)
            {
                var (at, tween, callback) = entries[i];
                if (position < at) continue;
                if (tween != null && !tween.killed && !tween.complete) tween.Goto(position - at);
                else if (callback != null && fired.Add(i)) DOTween.Call(callback);
            }
        }

        internal override void OnKilled()
        {
            foreach (var entry in entries) entry.tween?.Kill();
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease == Ease.Unset ? Ease.OutQuad : ease;
            return t;
        }

        /// <summary>-1 loops forever; Yoyo runs every other loop backwards.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        /// <summary>Tweens play from creation; this returns the tween unchanged.</summary>
        public static T Play<T>(this T t) where T : Tween => t;
    }
}
