using UnityEngine;

public class AnimatorGunShowOver : StateMachineBehaviour
{
    PlayerGun curGun;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
{
    curGun = animator.GetComponentInParent<PlayerGun>();

    // The holster sound is optional; a null clip is skipped.
    if (curGun.curGunProperty.hideGunAudioClip != null)
    {
        SoundManager.self.SetEffectAC (curGun.curGunProperty.hideGunAudioClip);
    }
}

// OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
{
    // Runs every frame once the clip ends, so hiding and SwitchGun repeat until the state is left.
    if (stateInfo.normalizedTime >= 1)
    {
        curGun.curGunProperty.curTransform.gameObject.SetActive(false);

        // The gun is hidden before switching so the old model does not stay visible during the
        // swap.
        curGun.SwitchGun();
    }
}

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }
}
