// Stand-in for DOTween's shortcut extensions (ShortcutExtensions on Transform, DOTweenModuleUI.DOFade on UI graphics).
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        // A tween from the value read when it starts (after any delay) to end.
        internal static Tweener To(object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration, bool angles = false)
        {
            var s = Vector3.zero; var e = end; var t = new Tweener(target, duration);
            t.startup = () => { s = get(); if (angles) e = s + new Vector3(Short(end.x - s.x), Short(end.y - s.y), Short(end.z - s.z)); };
            t.apply = p => set(s + (e - s) * p);
            return t;
        }
        internal static Tweener To(object target, Func<float> get, Action<float> set, float end, float duration)
        {
            float s = 0; var t = new Tweener(target, duration);
            t.startup = () => s = get();
            t.apply = p => set(s + (end - s) * p);
            return t;
        }
        static float Short(float d) => ((d % 360) + 540) % 360 - 180;

        /// <summary>
        /// There is no snapping argument here, which DOTween's DOMove and DOLocalMove accept.
        /// </summary>
        public static Tweener DOMove(this Transform tr, Vector3 end, float duration) => To(tr, () => tr.position, v => tr.position = v, end, duration);
        public static Tweener DOLocalMove(this Transform tr, Vector3 end, float duration) => To(tr, () => tr.localPosition, v => tr.localPosition = v, end, duration);
        public static Tweener DOLocalMoveX(this Transform tr, float end, float duration) => To(tr, () => tr.localPosition.x, x => { var v = tr.localPosition; v.x = x; tr.localPosition = v; }, end, duration);
        public static Tweener DOLocalMoveY(this Transform tr, float end, float duration) => To(tr, () => tr.localPosition.y, y => { var v = tr.localPosition; v.y = y; tr.localPosition = v; }, end, duration);
        public static Tweener DOScale(this Transform tr, Vector3 end, float duration) => To(tr, () => tr.localScale, v => tr.localScale = v, end, duration);
        public static Tweener DOScale(this Transform tr, float end, float duration) => tr.DOScale(new Vector3(end, end, end), duration);
        public static Tweener DOScaleX(this Transform tr, float end, float duration) => To(tr, () => tr.localScale.x, x => { var v = tr.localScale; v.x = x; tr.localScale = v; }, end, duration);
        public static Tweener DOScaleY(this Transform tr, float end, float duration) => To(tr, () => tr.localScale.y, y => { var v = tr.localScale; v.y = y; tr.localScale = v; }, end, duration);
        public static Tweener DOScaleZ(this Transform tr, float end, float duration) => To(tr, () => tr.localScale.z, z => { var v = tr.localScale; v.z = z; tr.localScale = v; }, end, duration);
        // RotateMode.Fast: each Euler angle takes the shorter way round.
        public static Tweener DOLocalRotate(this Transform tr, Vector3 end, float duration) => To(tr, () => tr.localEulerAngles, v => tr.localEulerAngles = v, end, duration, true);
        public static Tweener DORotate(this Transform tr, Vector3 end, float duration) => To(tr, () => tr.eulerAngles, v => tr.eulerAngles = v, end, duration, true);
        /// <summary>
        /// These return nothing here, and DOKill takes no complete flag. In DOTween, DOKill,
        /// DOPause and DOPlay return the number of tweens affected, and DOKill can complete the
        /// tweens before killing them.
        /// </summary>
        public static void DOKill(this Component c) => Tween.ForTarget(c, t => t.killed = true);
        public static void DOPause(this Component c) => Tween.ForTarget(c, t => t.playing = false);
        public static void DOPlay(this Component c) => Tween.ForTarget(c, t => t.Play());
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this Graphic g, float end, float duration) => ShortcutExtensions.To(g, () => g.color.a, a => { var c = g.color; c.a = a; g.color = c; }, end, duration);
    }
}
