/*
 * Moves the player camera. Each frame Update switches a looping vertical bob on or off, eases the
 * rig toward the followed head point and steps a hit shake. The shake is a small state machine:
 * CameraShake stores its settings, shakeScreen tweens cameraTf toward the current target Y, and
 * GetShakeStrength picks the next target each time that target is reached. Scripted rotations and
 * the death tilt kill tweens on the same cameraTf, so they cancel a shake step in progress.
 */
using UnityEngine;
using MovementEffects;
using DG.Tweening;


public class CameraManager : MonoBehaviour {
	
	/// <summary>
	/// Assigned in Awake. Player, PlayerGun and the animator behaviours all reach the camera
	/// through this field, so it must exist before their Start/Update run.
	/// </summary>
	public static CameraManager instance;

	private Transform curTransform;

	private Transform followTarget;

	public float followSpeed = 5;

	public float rotateSpeed = 2;

	public Transform cameraTf;
	public Transform tremblingTf;
	public float tremblingHeigh;
	public float tremblingdurtion;
	
	[System.NonSerialized]
	public bool  isCameraCanTrembling;
	
	private bool isTrembling;
	
	public PlayerGun playerGun;
	public playerHand playerHands;
	
	[System.NonSerialized]
	public bool isRotating;

	[System.NonSerialized]
	public Vector2 curCrossPoint;

	//死亡抖动

	private Vector3 DeadBeforeV3;

	private float shakeNowStrength;

	private float nowAttenuation;

	private float nowMinStrehgth;

	private float durtion;
	
	private float tempDurtion;
	
	public bool isShake;
	
	private bool isDoMove;

	private float tempStrength;
	
	private float tempPos;

	private Vector3 tempFollowV3 = Vector3.zero;

	void Awake () {
		
		curTransform = transform;

		instance = this;
	}

	public void SetFollowTarget(Transform tf){

		followTarget = tf;

		curTransform.position = followTarget.position;
		curTransform.rotation = followTarget.rotation;
	}

	public void SetCameraRotate(Vector3 endPos,float tm){

		// Kills every tween on cameraTf, including a running shake or death tilt, before starting
		// the rotation. A killed shake step never completes, so the shake starts that step again.
		cameraTf.DOKill ();
		isDoMove = false;

		isRotating = true;
		
		cameraTf.DOLocalRotate (endPos,tm).OnComplete(()=>{isRotating = false;});
		
	}

	//更新摄像机位置和角度
	void Update () {
		
		if (followTarget == null)
			return;
		
		// While the player moves freely and bobbing is enabled, the looping bob is started once,
		// and it is stopped once when either condition ends; isTrembling prevents a new tween
		// being stacked every frame.
		if (!Player.instance.isStopDoEvent && isCameraCanTrembling) {
			
			if (!isTrembling) {
				
				SetCameraTrembling(true);
				
				isTrembling = true;
				
			}
			
		} else {
			
			if (isTrembling) {
				
				SetCameraTrembling(false);
				
				isTrembling = false;
				
			}
		}
		
		SetCameraFollow ();

		shakeScreen ();
	}

	private void SetCameraFollow() {

		if(!Player.instance.isStopDoEvent && !Player.instance.isDead){
			
			// Lerp/Slerp by deltaTime×speed closes a fixed share of the remaining gap each frame.
			// Example: followSpeed 5 at 60 fps moves about 8% of the distance per frame. Following
			// pauses during events and after death.
			curTransform.position = Vector3.Lerp(curTransform.position,followTarget.position,Time.deltaTime * followSpeed);
			
			curTransform.rotation = Quaternion.Slerp(curTransform.rotation,followTarget.rotation,Time.deltaTime * rotateSpeed);
			
			// On an uphill road the pitch is forced to 0, so the camera stays level instead of
			// tilting up with the head.
			if(Player.instance.curRoadType == RoadForwardType.Up){
				curTransform.eulerAngles = new Vector3(0,curTransform.eulerAngles.y,curTransform.eulerAngles.z);
			}
		}

	}

	public void SetCameraTrembling(bool isTrem) {
		if (isTrem) {

			// Loops -1 means endless yoyo between local Y 0 and tremblingHeigh. It runs until the
			// else branch kills it and puts the object back at zero.
			tremblingTf.DOLocalMoveY(tremblingHeigh,tremblingdurtion).SetLoops(-1,LoopType.Yoyo);
		} else {
			
			tremblingTf.DOKill ();

			tremblingTf.localPosition = Vector3.zero;
		}
	}

	public void SetFireBullet(Vector3 bulletGoal){
		playerGun.SetFireBullet (bulletGoal);
	}

	public void SetCrossStarPos(Vector2 mousePos){

		// The panel converts the mouse position to a crosshair point. PlayerGun.Update re-aims the
		// gun whenever this value changes.
		curCrossPoint = Singleton<UIManager>.mInstance.panelGame.SetCrossStarPos (mousePos);
	}

	public void SetPlayerDeadCamera(bool isDead){

		cameraTf.DOKill ();
		// A killed shake step never completes, so the shake starts that step again.
		isDoMove = false;

		if (isDead) {

			// The angles before the tilt are stored so revival can restore them exactly.
			DeadBeforeV3 = cameraTf.localEulerAngles;

			// Over one second the camera tilts to 45° on Z and drops 0.4 units. When the tilt
			// finishes, the relive panel opens and is recorded in DataManager's UI list. The gun
			// model is hidden.
			cameraTf.DOLocalRotate (new Vector3(0,0,45),1).OnComplete (()=>{ 
				Singleton<UIManager>.mInstance.OpenUI(EnumUIType.RelivePanel);
				DataManager.Instance.uiPanels.Add(EnumUIType.RelivePanel);
				});

			cameraTf.DOLocalMoveY(-0.4f,1);

			playerGun.gameObject.SetActive(false);

		} else {

			// Revival undoes the death pose. It reactivates the gun, plays its ShowPre animation
			// and refills its magazine.
			cameraTf.localEulerAngles = DeadBeforeV3;

			cameraTf.localPosition = Vector3.zero;

			playerGun.gameObject.SetActive(true);

			playerGun.SetAnimation(GunState.ShowPre);

			playerGun.SetBulletNum(true,0);

		}

	}

	public void CameraShake(float shakeStrength, float Attenuation, float minStrehgth,float dur)
	{
		// A shake request is ignored while another is running, so repeated hits do not restart or
		// stack shakes.
		if (isShake) {
			return;
		}

		shakeNowStrength = Mathf.Abs(shakeStrength);	//需要设置的抖动参数
		
		nowAttenuation = Mathf.Abs(Attenuation);		//需要设置的抖动参数
		
		nowMinStrehgth = Mathf.Abs(minStrehgth);		//需要设置的抖动参数
		
		tempStrength = Mathf.Abs(shakeStrength);
		
		durtion = dur;									//需要设置的抖动参数

		tempDurtion = dur;
		
		isShake = true;
	}
	
	void shakeScreen() {
		
		if (isShake) {

			// Direct float equality works because a completed DOTween move ends exactly on its
			// target value. While a step is moving, isDoMove stops a second tween from being
			// started.
			if(cameraTf.localPosition.y == shakeNowStrength) {
				
				GetShakeStrength();
				
			}else if(!isDoMove){
				isDoMove = true;

				cameraTf.DOLocalMoveY(shakeNowStrength,tempDurtion).OnComplete(()=>{isDoMove = false;});
			}

		}
		
	}
	
	/// <summary>
	/// Targets cycle positive → negative → 0 → smaller positive. The swing to the negative side
	/// gets twice the duration because it covers twice the distance. At 0 the strength is reduced
	/// by the attenuation fraction, or the shake ends once that reduced value is at or below the
	/// minimum. Example with Player's values (0.04, 0.035, 0.05, 0.02): 0 → 0.04 → -0.04 → 0, and
	/// then 0.04×0.965 = 0.0386 ≤ 0.05 ends it after one swing.
	/// </summary>
	void GetShakeStrength() {
		
		if (shakeNowStrength > 0) {
			
			shakeNowStrength = -tempStrength;			//需要设置的抖动参数
			
			tempDurtion = 2F * durtion;					//需要设置的 每次抖动之间间隔
			
		}else if (shakeNowStrength == 0) {
			
			if (Mathf.Abs(tempStrength - nowAttenuation * tempStrength) <= nowMinStrehgth) {
				
				tempStrength = 0F;
				
				shakeNowStrength = 0F;
				
				cameraTf.localPosition = Vector3.zero;
				
				isShake = false;
				
			}else {
				
				tempStrength -= nowAttenuation * tempStrength;			//需要设置的抖动参数
				
				shakeNowStrength = tempStrength;
				
				tempDurtion = durtion;								//需要设置的 每次抖动之间间隔
			}
			
			
		}else {
			
			shakeNowStrength = 0F;
			
			tempDurtion = durtion;									//需要设置的 每次抖动之间间隔
		}
		
	}
}
