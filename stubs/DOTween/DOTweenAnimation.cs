// Stand-in for DOTween Pro's DOTweenAnimation and DOTweenPath components (DG.Tweening), reduced to what the game and its views use.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum DOTweenAnimationType { LocalMove, Scale, Fade }

    // Tweens its own transform (or Graphic alpha for Fade) from the value it has when first played to the end value.
    public class DOTweenAnimation : MonoBehaviour
    {
        public DOTweenAnimationType animationType;
        public Vector3 endValueV3;
        public float endValueFloat, duration = 1;
        public bool autoPlay = true;
        public UnityEvent onComplete = new UnityEvent();
        Tween tween;

        void Awake()
        {
            tween = animationType switch
            {
                DOTweenAnimationType.LocalMove => transform.DOLocalMove(endValueV3, duration),
                DOTweenAnimationType.Scale => transform.DOScale(endValueV3, duration),
                _ => GetComponent<Graphic>().DOFade(endValueFloat, duration)
            };
            tween.OnComplete(() => onComplete.Invoke(this));
            tween.autoKill = false; tween.playing = autoPlay;
        }

        public void DORestart() => tween?.Restart();
        public void DOPlayForward() => tween?.PlayForward();
        public void DOPlayBackwards() => tween?.PlayBackwards();
    }

    public class DOTweenPath : MonoBehaviour
    {
        public PathMode pathMode = PathMode.Full3D;
        public List<Vector3> wps = new List<Vector3>();
    }
}
