/*
 * Runs the ShootReady animation state: on entry it plays the gun's ready sound if one is set, and
 * when the clip ends it returns the gun to Idle.
 */
using UnityEngine;
using MovementEffects;
using DG.Tweening;


public class AnimatorGunShowShootReady : StateMachineBehaviour
{

	private PlayerGun curGun;

	#region 自定义继承主方法

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		
		curGun = animator.GetComponentInParent<PlayerGun> ();
		
		if (curGun.curGunProperty.shootReadyAudioClip != null) {
			SoundManager.self.SetEffectAC(curGun.curGunProperty.shootReadyAudioClip);
		}
		
	}
	
	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {

		// While the gun is in ShootReady, CheckCanChageState blocks Shoot, so this is the point
		// where firing is allowed again.
		if (stateInfo.normalizedTime >= 1) {

			curGun.SetAnimation (GunState.Idle);

		}

	}
	
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {

	}

	#endregion

}
