/*
 * Maps a hand-state enum value to the animator state of the same spelled name, then restarts that
 * state from its beginning on the hand animator.
 */
using UnityEngine;

public class playerHand : MonoBehaviour
{
    public Animator HandAnimator;

    public HandState hanStateType;


    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void SetAnimation(HandState type)
    {
        
        // The requested state is stored even when it maps to no animation.
        hanStateType = type;
        // It stays empty for any enum value not listed below, so Play is then skipped.
        string animatorName = string.Empty;
        switch (hanStateType)
        {
            case HandState.left_open_Door:
                animatorName = "left_open_Door";
                break;
            case HandState.right_open_door:
                animatorName = "right_open_door";
                break;
            case HandState.huiquan:
                animatorName = "huiquan";
                break;
            case HandState.tuiKai:
                animatorName = "tuiKai";
                break;
            case HandState.chegndi:
                animatorName = "chegndi";
                break;
            case HandState.zhuangBoLi:
                animatorName = "zhuangBoLi";
                break;
            case HandState.paLouTi:
                animatorName = "paLouTi";
                break;
            case HandState.luoXia:
                animatorName = "luoXia";
                break;
            case HandState.zheYang:
                animatorName = "zheYang";
                break;
        }
        if (!string.IsNullOrEmpty(animatorName))
        {
            // Layer -1 plays the first state found with this name, and normalized time 0 restarts
            // the clip even if it is already playing.
            HandAnimator.Play(animatorName, -1, 0);
        }
    }
}
