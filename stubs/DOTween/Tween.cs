// Stand-in for DOTween's core (DG.Tweening: Tween, Tweener, settings, the update loop); linear ease for every Ease.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Only Unset and Linear exist here, whereas DOTween has many eases and its default is OutQuad.
    /// </summary>
    public enum Ease { Unset, Linear }
    public enum LoopType { Restart, Yoyo }
    /// <summary>
    /// There are only two path modes here, while DOTween's PathMode also has TopDown2D and
    /// Sidescroller2D.
    /// </summary>
    public enum PathMode { Ignore, Full3D }
    public delegate void TweenCallback();

    public class Tween
    {
        internal object target;
        internal float duration, delayLeft, pos;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool unscaled, playing = true, killed, started, backwards, autoKill = true;
        internal Action startup;
        internal Action<float> apply;
        internal TweenCallback onComplete;

        static readonly List<Tween> all = new List<Tween>();
        static GameObject runner;

        internal Tween(object target, float duration)
        {
            this.target = target; this.duration = duration;
            if (runner == null)
            {
                all.Clear();
                runner = new GameObject("[DOTween]");
                runner.AddComponent<Runner>();
                UnityEngine.Object.DontDestroyOnLoad(runner);
            }
            all.Add(this);
        }

        float Total => duration * loops;
        bool Done => loops >= 0 && pos >= Total;

        // Puts the target at the value for the current position (p = 0 start, 1 end).
        void Apply()
        {
            if (!started) return;
            if (Done) { apply(loopType == LoopType.Yoyo && loops % 2 == 0 ? 0 : 1); return; }
            float n = duration > 0 ? pos / duration : 1; int k = (int)n; float f = n - k;
            apply(loopType == LoopType.Yoyo && k % 2 == 1 ? 1 - f : f);
        }

        void Step(float dt)
        {
            if (target is UnityEngine.Object o && o == null) { killed = true; return; }
            if (delayLeft > 0) { delayLeft -= dt; if (delayLeft > 0) return; dt = -delayLeft; delayLeft = 0; }
            if (!started) { started = true; startup(); }
            pos = Math.Max(0, pos + (backwards ? -dt : dt));
            if (backwards && pos <= 0) playing = false;
            bool done = !backwards && Done;
            if (done) { pos = Total; playing = false; killed = autoKill; }
            Apply();
            if (done) onComplete?.Invoke();
        }

        internal void Restart()
        {
            pos = 0; backwards = false; playing = true; Apply();
        }

        internal void Play() => playing = backwards ? pos > 0 : !Done;
        internal void PlayForward() { backwards = false; Play(); }
        internal void PlayBackwards() { backwards = true; Play(); }

        internal static void ForTarget(object target, Action<Tween> act)
        {
            foreach (var t in all.ToArray()) if (!t.killed && ReferenceEquals(t.target, target)) act(t);
        }

        class Runner : MonoBehaviour
        {
            void Update()
            {
                foreach (var t in all.ToArray())
                {
                    if (t.killed || !t.playing) continue;
                    try { t.Step(t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime); }
                    catch (Exception e) { Debug.LogError(e.ToString()); }
                }
                all.RemoveAll(t => t.killed);
            }
        }
    }

    public class Tweener : Tween
    {
        internal Tweener(object target, float duration) : base(target, duration) { }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween => t;
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delayLeft = delay; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }
}
