/*
 * Runs while the gun's Shoot animation state plays. On entry it resets the gun's shoot skill,
 * shows that skill's laser object when isMoMei is set, starts the fire cooldown and plays the shot
 * sound. While the clip runs and the camera's gun is in Shoot, it picks aim-point mode 3 or 1 from
 * the owned gun's isShowAimpoint flag. When the clip ends, it returns the gun to Idle, hides the
 * laser, sets GamePanel.isClick and shows aim-point mode 2 unless the camera's gun is still in
 * Shoot.
 */
using UnityEngine;
using MovementEffects;
using DG.Tweening;

public class AnimatorGunShowShoot : StateMachineBehaviour {

	private PlayerGun curGun;

	#region 自定义继承主方法

	private BulletCreat curSkill;

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		
		curGun = animator.GetComponentInParent<PlayerGun> ();

		curSkill = curGun.curGunProperty.shootSkill;
		if(curSkill != null){

			curSkill.SetInit();

			if(curSkill.isMoMei && !curSkill.maoMeiJiGuang.gameObject.activeSelf){
				curSkill.maoMeiJiGuang.gameObject.SetActive(true);
			}
		}

		// PlayerGun.SetFireBullet refuses to fire while this value is above zero, and
		// CheckFireIntervalTm counts it down each frame, so this sets the time between shots.
		curGun.curFireIntervalTm = curGun.curGunProperty.fireInterValTm;	

		if (curGun.curGunProperty.shootAudioClip != null) {
			SoundManager.self.SetPlaySpeakAC(curGun.curGunProperty.shootAudioClip);
		}
	}
	
	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {

		if (stateInfo.normalizedTime >= 1) {

			curGun.SetAnimation (GunState.Idle);

			// curSkill is this gun's shootSkill, null for a gun without one.
			if(curSkill != null && curSkill.isMoMei && curSkill.maoMeiJiGuang.gameObject.activeSelf){
				curSkill.maoMeiJiGuang.gameObject.SetActive(false);
			}

			GamePanel.instance.isClick = true;

			// CheckCanChageState never blocks Idle, so after the call above curGun is always in
			// Idle; this test therefore passes whenever curGun is the camera's playerGun.
			if(CameraManager.instance.playerGun.curGunStateType != GunState.Shoot){

				GamePanel.instance.ShowAimPoint(2);
			}

		}else{
			
			if(CameraManager.instance.playerGun.curGunStateType == GunState.Shoot){
				if(DataManager.Instance.haveGuns[GamePanel.instance.gunI].isShowAimpoint){
					GamePanel.instance.ShowAimPoint(3);
				}else{
					GamePanel.instance.ShowAimPoint(1);
				}
			}

		}

	}
	
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {

	}

	#endregion

}
