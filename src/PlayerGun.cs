/*
 * Runs the player's current gun. It creates or reactivates gun models under one creation point per
 * gun index and turns the model toward the crosshair. It also tracks ammo and the fire cooldown
 * and decides which animation state may start. Shots arrive through CameraManager.SetFireBullet: a
 * cooling or dead state drops them, and an empty magazine starts a reload instead. The animator
 * behaviours call SetAnimation and SetBulletNum when their clips end. StartSwitch either swaps at
 * once (skill in use, or no gun yet) or plays ShowOver; SwitchGun loads the model, config data and
 * ammo for curGunI.
 */
using UnityEngine;
using MovementEffects;
using DG.Tweening;

public class PlayerGun : MonoBehaviour {

	#region 模型显示相关

	[System.NonSerialized]
	public Transform curTransform;

	public Transform[] creatPoint;

	[CNName("手的位置")]
	public Transform HandPoint;

	[System.NonSerialized]
	public GunProperty curGunProperty;
	
	public AnimatorStateInfo animaInfo;
	
	[System.NonSerialized]
	public Vector3 curMousePos;

	public GunState curGunStateType;

	[System.NonSerialized]
	public int curGunI;

	#endregion

	public float offsetX = 1f;

	public float offsetY = 1f;

	//大部分枪械的射击间隔
	public float curFireIntervalTm;
	
	/// <summary>
	/// SetBulletNum keeps this equal to curBulletNum. The RefreshBullet behaviour adds one per
	/// reload pass and compares it with curGunProperty.bulletReloadNum.
	/// </summary>
	[System.NonSerialized]
	public int curBulletReloadNum;
	
	[System.NonSerialized]
	
	public int curBulletNum;
	
	private Vector2 crossPos;

	#region 内置方法

	void Awake () {
		curTransform = transform;

		DataManager.Instance.SetInitButNum ();
	}

	void OnEnable() {
		//若当前枪械id为米莫枪  则将激光线关闭
		if (curGunProperty != null && curGunProperty.shootSkill.isMoMei) {
			curGunProperty.shootSkill.maoMeiJiGuang.gameObject.SetActive(false);
		}

	}

	void Update() {
		
		if (curGunProperty != null) {
			
			// Re-aiming only happens when the crosshair moved or a scripted camera rotation is
			// running, since either changes where the ray points.
			if (crossPos != CameraManager.instance.curCrossPoint  || CameraManager.instance.isRotating) {

				AdjustRotation();

			}
		}

		if (curGunProperty != null) {

			animaInfo = curGunProperty.gunAnimator.GetCurrentAnimatorStateInfo(0);

		}

		CheckFireIntervalTm ();
	}

	#endregion

	#region 抉择方法

	//调整角色持枪角度
	public void AdjustRotation() {

		crossPos = CameraManager.instance.curCrossPoint;
		
		// offsetX/offsetY scale the crosshair point before it becomes a screen ray. At 1 the point
		// is used unchanged.
		crossPos.x *= offsetX;
		
		crossPos.y *= offsetY;
		
		Ray ray = CameraManager.instance.cameraTf.GetComponentInChildren<Camera> ().ScreenPointToRay(crossPos);
		
		// The gun looks at the point 100 units along the camera ray through the crosshair.
		curGunProperty.curTransform.LookAt(ray.GetPoint(100));
		
	}

	//执行开枪 播放开枪动画 扣除子弹数
	public void SetFireBullet(Vector3 bulletGoal){
	
		if (curFireIntervalTm > 0|| Player.instance.isDead) {
			
			return;
			
		}

		// The combo counter goes up even when the magazine is empty, because this happens before
		// the ammo check.
		GamePanel.instance.isGuncombo++;

		if (curBulletNum <= 0) {

			// Firing an empty gun starts a reload instead. RefreshBullet only starts it from Idle.
			RefreshBullet();

			return;

		}
		curMousePos = bulletGoal;

		SetAnimation(GunState.Shoot);

	}

	//开始切换枪械
	public void StartSwitch(int gunI) {

		if (curGunProperty != null) {

			// While a skill is in use the current model is hidden and the new gun loads at once,
			// without the ShowOver animation.
			if (GamePanel.instance.isUseSkill) {
				
				creatPoint [curGunI].GetChild (0).gameObject.SetActive (false);
				
				curGunI = gunI;
				
				SwitchGun ();

				return;
		
			} else {

				// A normal switch is only allowed from Idle or RefreshBullet, matching the
				// ShowOver rule in CheckCanChageState. Otherwise the request is dropped and the
				// cooldown is left unchanged.
				if (curGunStateType != GunState.Idle && (curGunStateType != GunState.RefreshBullet))
					return;

				curGunI = gunI;

				SetAnimation (GunState.ShowOver);
			}

		} else {

			curGunI = gunI;
			
			SwitchGun ();

		}
		
		curFireIntervalTm = 0;
	}

	//切换枪械模型  自动装弹  播放开枪预备动作
	public void SwitchGun(){

		GamePanel.instance.isUseSkill = false;

		// A model already created under this point is reactivated and reused, so each gun index is
		// instantiated at most once.
		if (creatPoint [curGunI].childCount > 0) {

			//若当前角度子物体中包含当前枪械  则只需要激活 而不用重新创建
			creatPoint [curGunI].GetChild (0).gameObject.SetActive (true);

			curGunProperty = creatPoint [curGunI].GetChild (0).GetComponentInChildren<GunProperty> ();

		} else {

			//父物体中创建对应枪械
			
			GameObject newGun = GameObject.Instantiate(GameManager.instance.playerGunPre[curGunI], creatPoint[curGunI].position, Quaternion.identity);
			
			newGun.transform.SetParent(creatPoint[curGunI]);
			
			newGun.transform.localPosition = Vector3.zero;
			
			newGun.transform.localRotation = Quaternion.Euler(Vector3.zero);
			
			newGun.transform.localScale = Vector3.one;

			// The owned gun's selected material (mateIndex) is applied to every listed renderer.
			// For mateIndex 4 on gun indexes 3 and 6, the first two renderers get materials 2 and
			// 3 instead.
			for (int i = 0; i<newGun.GetComponent<GunProperty>().gunMate.Length; i++) {
				newGun.GetComponent<GunProperty>().gunMate[i].GetComponent<SkinnedMeshRenderer>().material = DataManager.Instance.haveGuns[curGunI].gunMaterial[DataManager.Instance.haveGuns[curGunI].mateIndex];
				if(DataManager.Instance.haveGuns[curGunI].mateIndex == 4){
					if(curGunI == 3 || curGunI == 6){
						newGun.GetComponent<GunProperty>().gunMate[0].GetComponent<SkinnedMeshRenderer>().material = DataManager.Instance.haveGuns[curGunI].gunMaterial[2];
						newGun.GetComponent<GunProperty>().gunMate[1].GetComponent<SkinnedMeshRenderer>().material = DataManager.Instance.haveGuns[curGunI].gunMaterial[3];
					}
				}
			}

			curGunProperty = newGun.GetComponent<GunProperty>();
		}

		AdjustRotation ();

		// Stats come from the config table by gun index and the owned gun's level. They must be
		// set before SetBulletNum below, which reads bulletMaxNum and id.
		curGunProperty.gunData = ConfigData.Instance ().gunConfigData [curGunI] [DataManager.Instance.haveGuns[curGunI].gunLevel];

		// Guns that can shoot while reloading refill one bullet per reload pass, so their pass
		// target is the full magazine. Other guns refill completely in one pass.
		curGunProperty.bulletReloadNum = curGunProperty.isCanShootWhenRefreshBullet ? curGunProperty.gunData.bulletMaxNum : 1;

		SetAnimation (GunState.ShowPre);
		
		SetBulletNum (true, 0);

		//切换枪械函数调用游戏面板的十字准星选择方法
		Singleton<UIManager>.mInstance.panelGame.ShwoCrossType ();  //十字准星选择方法
    }

	public void RefreshBullet(){

		if (curBulletNum >= curGunProperty.gunData.bulletMaxNum) {

			return;

		}

		SetAnimation (GunState.RefreshBullet);

	}

	//根据不同类型  设定当前statemachinebehavior
	public void SetAnimation(GunState type) {
		// The state and clip change only if the transition rules allow it. A blocked request
		// changes nothing.
		if (!CheckCanChageState (type))
			return;

		curGunStateType = type;

		string aniName = string.Empty;

		switch (curGunStateType) {
			
		case GunState.Idle:
			
			aniName = "Idle";
			
			break;
		case GunState.Shoot:
			
			aniName = "Shoot";
			
			break;
		case GunState.ShowPre:
			
			aniName = "ShowPre";
			
			break;
		case GunState.ShowOver:
			
			aniName = "ShowOver";
			
			break;
		case GunState.RefreshBullet:
			
			aniName = "RefreshBullet";
			
			break;
		case GunState.ShootReady:
			
			aniName = "ShootReady";
			
			break;
		}
		
		if (!string.IsNullOrEmpty (aniName)) {
			
			// The named state replays from the start on whichever layer holds it, and that state's
			// StateMachineBehaviour then runs.
			curGunProperty.gunAnimator.Play (aniName, -1, 0);
		}
	}

	//检查是否能够进入下一个状态
	private bool CheckCanChageState(GunState type) {
		// Shoot is blocked during ShootReady, ShowOver, ShowPre, and during RefreshBullet unless
		// the gun can shoot while reloading. RefreshBullet needs Idle. ShowOver needs Idle or
		// RefreshBullet. Every other state is always allowed.
		switch (type) {
			
		case GunState.Shoot:
			
			if (curGunStateType == GunState.ShootReady||curGunStateType == GunState.ShowOver||curGunStateType == GunState.ShowPre ||(curGunStateType == GunState.RefreshBullet && !curGunProperty.isCanShootWhenRefreshBullet)) {
				
				return false;
			}
			
			break;
		case GunState.RefreshBullet:
			
			if (curGunStateType != GunState.Idle) {
				
				return false;
			}
			
			break;
		case GunState.ShowOver:
			
			if (curGunStateType != GunState.Idle && curGunStateType != GunState.RefreshBullet) {
				
				return false;
			}
			
			break;
		}
		
		return true;
	}

	//一般枪械的射击间隔推进
	private void CheckFireIntervalTm() {
		// Counts down every frame. Once the value goes negative it is set to 0 on the next frame.
		if (curFireIntervalTm >= 0) {
			curFireIntervalTm -= Time.deltaTime;
		}else{
			curFireIntervalTm = 0 ;
		}
	}

	//判断是否将子弹设置满
	public void SetBulletNum(bool isReset,int num){

		if (isReset) {

			// A reset uses the stored count for this gun's id when DataManager.isSwitchgunBullet
			// is set, and a full magazine otherwise. The flag is then cleared, so the stored count
			// is only used once.
			if (DataManager.Instance.isSwitchgunBullet) {
				curBulletNum = DataManager.Instance.playerSelectGunButtle[curGunProperty.gunData.id];
			} else {
				curBulletNum = curGunProperty.gunData.bulletMaxNum;}
			DataManager.Instance.isSwitchgunBullet = false;
			curBulletReloadNum = curGunProperty.bulletReloadNum;

		}else{

			// Adding clamps the result to between 0 and bulletMaxNum. Example: max 30, current 29,
			// +1 gives 30, and +1 again stays at 30.
			curBulletNum += num;

			if(curBulletNum < 0) 
				curBulletNum = 0;

			if(curBulletNum >= curGunProperty.gunData.bulletMaxNum){

				curBulletNum = curGunProperty.gunData.bulletMaxNum;
			}
		}

		// The reload counter follows the bullet count, so a reload counts up from the current
		// ammo. The UI is then updated with the count.
		curBulletReloadNum = curBulletNum;

		if(curBulletReloadNum<=0) curBulletReloadNum = 0;
		Singleton<UIManager>.mInstance.panelGame.SetBulletNum (CameraManager.instance.playerGun.curBulletNum);
	}

	public void CheckIsRefreshBullet(){

		// A reload starts only when the magazine is empty.
		if(curBulletNum <= 0){
			RefreshBullet();
		}
	}
	#endregion

}
