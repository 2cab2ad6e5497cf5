using UnityEngine;

public class AnimatorGunShowPre : StateMachineBehaviour
{
    PlayerGun curGun;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Looks up the gun on each entry, since the animator may belong to a different gun after a
        // switch.
        curGun = animator.GetComponentInParent<PlayerGun>();        
        
        if (curGun.curGunProperty.pullGunAudioClip != null)
        {
            SoundManager.self.SetEffectAC(curGun.curGunProperty.pullGunAudioClip);
        }
    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Called every frame once the draw clip has finished, until the transition leaves this
        // state.
        if (stateInfo.normalizedTime >= 1)
        {
			// Guns with a ready pose go to ShootReady; all others return straight to Idle.
			if (curGun.curGunProperty.isHaveShowReady)
			{
				curGun.SetAnimation(GunState.ShootReady);
			}
			else
			{
				curGun.SetAnimation(GunState.Idle);
			}
        }
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
