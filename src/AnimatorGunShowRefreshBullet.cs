/*
 * Runs while the gun's RefreshBullet animation state plays. On entry it finds the parent PlayerGun
 * and plays its reload sound. Each time the clip reaches its end, it counts one reload pass. When
 * the count reaches the gun's bulletReloadNum, it refills the magazine and goes to ShootReady or
 * Idle; otherwise it adds one bullet and replays the clip.
 */
using UnityEngine;
using MovementEffects;
using DG.Tweening;


public class AnimatorGunShowRefreshBullet : StateMachineBehaviour
{

	private PlayerGun curGun;

	#region 自定义继承主方法

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {

		curGun = animator.GetComponentInParent<PlayerGun> ();

		if (curGun.curGunProperty.refreshBulletAudioClip != null) {
			SoundManager.self.SetEffectAC(curGun.curGunProperty.refreshBulletAudioClip);
		}
	}

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if (stateInfo.normalizedTime >= 1) {

			// SetBulletNum keeps this counter equal to the bullet count. Example with
			// bulletReloadNum 5 and 2 bullets: the count goes to 3, is below 5, so one bullet is
			// added (now 3); later passes reach 5 and fill up. With bulletReloadNum 1, the first
			// pass fills the magazine.
			curGun.curBulletReloadNum++;

			if (curGun.curBulletReloadNum >= curGun.curGunProperty.bulletReloadNum) {

				CameraManager.instance.playerGun.SetBulletNum(true, 0);

				if(curGun.curGunProperty.isHaveShootReady){
					curGun.SetAnimation (GunState.ShootReady);
				}else{
					curGun.SetAnimation (GunState.Idle);
				}
				
			} else {

				CameraManager.instance.playerGun.SetBulletNum(false, 1);

				// Replaying from time 0 resets normalizedTime; without it the check above would
				// pass on every following frame and add bullets each frame.
				animator.Play ("RefreshBullet",-1,0);
			}

		}

	}
	
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {

	}

	#endregion

}
