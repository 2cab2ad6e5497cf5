/*
 * Every _intervalTime seconds, pulses this object's Image with DOTween: alpha rises to 1 and scale
 * drops to 0.5 over one second, then both return.
 */
using UnityEngine;
using DG.Tweening;

public class EffectImageChangeScaleAndAlpha : MonoBehaviour {

    float _timer;
    public float _intervalTime;

    void Start() {
        _timer = 6;
    }

    void Update() {
        _timer += Time.deltaTime;
        if (_timer >= _intervalTime) {
            _timer = 0;
            gameObject.GetComponent<UnityEngine.UI.Image>().DOFade(1, 1).SetLoops(2, LoopType.Yoyo);
            gameObject.transform.DOScale(0.5f, 1).SetLoops(2, LoopType.Yoyo);
        }
    }
}
