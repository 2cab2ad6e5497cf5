/*
 * Per-gun setup data read by PlayerGun and the animator behaviours: the gun's Animator, which
 * optional states it has (ShowReady, ShootReady, shooting while reloading), fire interval, shoot
 * skill, crosshair type, sound clips, material targets and automatic charge settings. gunData and
 * bulletReloadNum are filled in by PlayerGun.SwitchGun from config.
 */
using UnityEngine;
using DG.Tweening;

public enum CrossType{
	AR,
	KAR,
	AK,
	Duck,
	Spas,
	Mg5,
	Shield,
	FAMAS,
	BDL,
	Scar,
	PLV,
	Gloden,
	Dragon,
	Earthquake
}

public class GunProperty : MonoBehaviour {

	[System.NonSerialized]
	public Transform curTransform;

	public Animator gunAnimator;

	public bool isHaveShowReady;

	public bool isHaveShootReady;

	public bool isCanShootWhenRefreshBullet;
	
	public GameObject BulletObj;
	
	public float fireInterValTm;
	
	public BulletCreat shootSkill;
	
	public CrossType crossType;

	/// <summary>
	/// PlayerGun.SwitchGun overwrites this with the full magazine size when
	/// isCanShootWhenRefreshBullet is set, otherwise with 1. The reload behaviour compares its pass
	/// counter against this value.
	/// </summary>
	[System.NonSerialized]
	public int bulletReloadNum = 1;
	
	public Gun_Data  gunData;
	
	public AudioClip shootAudioClip;

	public AudioClip pullGunAudioClip;

	public AudioClip refreshBulletAudioClip;

	public AudioClip shootReadyAudioClip;

	public AudioClip hideGunAudioClip;

	/// <summary>
	/// SwitchGun applies the owned gun's selected material to the SkinnedMeshRenderer on each of
	/// these transforms.
	/// </summary>
	public Transform[] gunMate;

	public bool isAutomaticCharge;

	[VisibilityWithBool("isAutomaticCharge",true)]
	public int automaticAdd;

	[VisibilityWithBool("isAutomaticCharge",true)]
	public float addSpeedTm;

	[VisibilityWithBool("isAutomaticCharge",true)]
	public float addInterValTm;

	/// <summary>
	/// PlayerGun.AdjustRotation turns this cached transform toward the crosshair.
	/// </summary>
	void Awake () {
		curTransform = transform;
	}

}
