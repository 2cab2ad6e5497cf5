/*
 * Moves the object by addLocalMoveV3 from its Awake-time local position over time seconds whenever
 * it is enabled. The move can loop forever and can ignore timeScale, and disabling kills its
 * tweens.
 */
using UnityEngine;
using DG.Tweening;

public class DoMoveControl : MonoBehaviour {

    private Transform ThisTF;
    private Vector3 InitLocalPositionV3;

    public Vector3 addLocalMoveV3;
    public float time =1f;
    public bool isLoop;
    public LoopType _looptype = LoopType.Yoyo;      //循环类型
    public Ease ease;
    public bool beDirOnPlayer;
    public bool isUnscaled;
	void Awake () {
        ThisTF = transform;
        InitLocalPositionV3 = ThisTF.localPosition;
    }
    void OnEnable()
    {
        // Resetting first makes every enable start from the same place.
        ThisTF.localPosition = InitLocalPositionV3;
        Tweener t= ThisTF.DOLocalMove(ThisTF.localPosition + addLocalMoveV3, time).SetEase(ease);
        if (isLoop)
        {
            t.SetLoops(-1, _looptype);
        }
        if(isUnscaled)
        {
            t.SetUpdate(true);
        }
       
    }
    void OnDisable()
    {
        ThisTF.DOKill();
    }
}
