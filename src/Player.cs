/*
 * Player character logic. Each frame Update runs a timed queue of scripted events (camera turns,
 * moving back, enemy spawns, stops), resumes movement once the listed enemy spawners are all
 * finished, ends hurt stops, holds the player back when too far ahead of a boss, and counts down
 * invincibility. Several flags can each stop movement: isStopDoEvent, isInHurt, isStopWaitForBoss
 * and isDead. SetPlayerMove and CheckDisWithBoss restart movement only when none of the other
 * flags still stops it. ReceiveAttack handles damage and death; SetPlayerRevive reverses death
 * through CameraManager and GamePanel.
 */
using UnityEngine;
using DG.Tweening;
public class Player : RoleBase {

	public static Player instance;

	//注视点  也就是人物头部  方便相机追踪
	public Transform headPoint;

	//用来判断当前角色去向  用来修正头部旋转
	public RoadForwardType curRoadType;

	//用来判断当前需要移除的敌人  用来取消战斗演出状态
	public EnemyCreat[] unlockEnemyCreats;

	//当前需要触发的事件数组
	public EventProperty[] eventPropertys;

	//当前计时器
	private float curHurtStayTm;

	//角色当前遇见的boss
	public BossEnemy curBoss;

	//当角色距离boss超过最大距离  会停止前进  等待boss前进  该变量为最大打散距离
	public int maxDisWithBoss;

	public float invincibleTm;

	private float curInvincibleTm;

	private int unlockNum;

	private bool isEventStart;

	private float intervalTm;
	
	private int eventLength;

	private int curEventI;

	public bool isStopWaitForBoss = false;

	public bool IsJueseDie = false;

	#region unity方法订阅

	void Awake () {
		instance = this;
		curTransform = transform;
		// -1 marks that no stay point or coordinate-line point has been reached yet, while path
		// movement starts at point 0.
		curStayPathPoint = -1;
		curPathPoint = 0;
		CoordinateLinePointI = -1;
	}

	void Start () {

		Init ();
	}

	public void Init() {

		gameObject.SetActive (true);

		CameraManager.instance.SetFollowTarget (headPoint);
		CameraManager.instance.SetCrossStarPos (Vector2.zero);

		// The first gun of the selected role's saved loadout is equipped. PlayerGun.StartSwitch
		// loads its model and fills its magazine.
		CameraManager.instance.playerGun.StartSwitch (DataManager.Instance._savePlayers [DataManager.Instance.RoleIndex].selectGunIs [0]);

		isStopDoEvent = false;
		isArriveGoal = false;

		curRoleMoveState = RoleMoveState.Move;

		// Max HP is looked up in the config table by role index, then by that role's saved level.
		HP = ConfigData.Instance ().roleConfigData [DataManager.Instance.RoleIndex] [DataManager.Instance._savePlayers [DataManager.Instance.RoleIndex].level].life;
		curHp = HP;
		curInvincibleTm = 0;
	}

	void Update() {

		CheckEventIntervalTm ();

		CheckUnlockEnemy ();

		CheckHurtStayTm ();

		CheckDisWithBoss ();

		CheckcInvincibleTm ();
	}

	#endregion

	#region 方法订阅

	public void SetCameraBack(bool isBack){

		if (isBack) {
			curSpring.springPath.pathMode = PathMode.Ignore;
		} else {
			curSpring.springPath.pathMode = PathMode.Full3D;
		}

	}

	public void SetCameraRotate(Vector3 endPos,float tm){
		
		CameraManager.instance.SetCameraRotate (endPos,tm);
	}

	//根据当前路线的两个坐标点  判断当前路线是上坡还是下坡
	public override void PathPoints(Vector3[] pathPoints){
		// Only the first two points are compared, by height. Example: y 0 → 2 gives Up, which
		// CameraManager uses to keep the camera level.
		if (pathPoints [1].y > pathPoints [0].y) {
			curRoadType = RoadForwardType.Up;
		} else if (pathPoints [1].y == pathPoints [0].y) {
			curRoadType = RoadForwardType.Normal;
		} else {
			curRoadType = RoadForwardType.Down;
		}
	}

	//用来判断是否已经移除当前需要移除的敌人  来取消战斗演出状态
	public void SetUnlockenemyCreats(EnemyCreat[] ec){
		unlockEnemyCreats = ec;
	}

	private void CheckUnlockEnemy(){

		// An EventType.Stop event can set a list of spawners here. Once every spawner reports
		// isAllOver while the event stop is active, the list is cleared and movement resumes.
		// Clearing it keeps this from resuming again on later frames.
		if (unlockEnemyCreats != null && unlockEnemyCreats.Length > 0) {
			unlockNum = 0;
			for (int i = 0; i < unlockEnemyCreats.Length; i++) {
				
				if (unlockEnemyCreats [i].isAllOver) {
					unlockNum++;
				}
				
			}
			
			if (unlockNum >= unlockEnemyCreats.Length && isStopDoEvent) {
				unlockEnemyCreats = null;
				SetPlayerMove (RoleStopType.DoEvent,false);
			}
			
		}
	}

	//载入需要执行的事件  并且将事件数量规整为数组格式
	public void SetPlayerEvent(EventProperty[] Propertys){

		// Restarts the queue from the first event with no wait. CheckEventIntervalTm then runs one
		// event per expiry of the previous event's nextTm.
		isEventStart = true;

		curEventI = 0;

		intervalTm = 0;

		eventPropertys = Propertys;
		
	}

	//此时执行事件的下一个事件时间推进
	private void CheckEventIntervalTm() {
		if (!isEventStart)
			return;

		// Each event runs once its wait reaches 0. The queue stops after the last index, so an
		// empty array ends it on the first frame.
		if (intervalTm > 0) {
			intervalTm -= Time.deltaTime;
		}else if(curEventI <= eventPropertys.Length-1){
			CreatEvents();
		}else{
			isEventStart = false;
		}
	}

	//生成事件
	private void CreatEvents() {
		
		EventProperty eventPro = eventPropertys [curEventI];


		switch (eventPro.eventType) {
			
		case EventType.CameraRotate:

			SetCameraRotate(eventPro.rotateGoal,eventPro.rotateTm);

			break;
		case EventType.MoveBack:

			SetCameraBack(true);

			break;
		case EventType.CreatEnemy:

			eventPro.enemyCreatTf.gameObject.SetActive(true);

			break;
		case EventType.Relive:

			SetPlayerMove(RoleStopType.DoEvent,false);
			
			
			break;
		case EventType.Stop:

			SetPlayerMove(RoleStopType.DoEvent,true);
			
			if(eventPro.unlockEnemyCreats != null && eventPro.unlockEnemyCreats.Length>0){
				
				SetUnlockenemyCreats(eventPro.unlockEnemyCreats);
			}
			
			break;
		}
		
		curEventI++;
		
		// The wait after this event comes from its nextTm. A wait of 0 means the next event runs
		// on the next frame.
		intervalTm = eventPro.nextTm;
	}
	//玩家是否操作移动的方法
	private void SetPlayerMove(RoleStopType type,bool isStop) {

		// After death only DoDead requests are handled, and after a win nothing changes. This
		// keeps events and hurt timers from moving a dead or winning player.
		if ((isDead && type != RoleStopType.DoDead)||GameManager.instance.gamestate == GameState.Win) return;

		if (type == RoleStopType.DoEvent) {

			isStopDoEvent = isStop;

			if (!isStopDoEvent) {

				SetMoveToNext ();

				// Leaving an event stop sends the player to the next path point, then stops again
				// right away if a hurt stop or boss wait is still active.
				if(isInHurt || isStopWaitForBoss || GameManager.instance.gamestate == GameState.Win){

					SetRoleStopMove(RoleMoveState.Stop);
				}
			}

		} else if (type == RoleStopType.DoHurt) {

			isInHurt = isStop;

			// Hurt stops and hurt recovery only change movement when no event stop is active, and
			// recovery keeps the player stopped while waiting for the boss.
			if (!isStopDoEvent) {

				if (isInHurt) {

					if(curRoleMoveState == RoleMoveState.Move)
						SetRoleStopMove(RoleMoveState.Stop);

				} else {

					if (!isStopWaitForBoss) {
						if (curRoleMoveState == RoleMoveState.Stop)
							SetRoleStopMove(RoleMoveState.Move);
					}

				}
			}

		} else if (type == RoleStopType.DoDead) {
			
			if (!isStopDoEvent) {
				
				SetRoleStopMove(RoleMoveState.Stop);
				
			}

		}
	}

	//若距离大于最大打散距离  则停步等待boss线运动 见Enemy_Boss
	private void CheckDisWithBoss(){

		if (curBoss != null && curCoordinateLine != null && !isDead) {

			// The gap is measured in coordinate-line points between the player and the boss. A gap
			// at or above maxDisWithBoss stops the player until the boss catches up. Movement is
			// only changed when no event or hurt stop is active, because those restart movement
			// themselves.
			if (curCoordinateLine.GetDistance (CoordinateLinePointI, curBoss.CoordinateLinePointI) >= maxDisWithBoss) {

				if(!isStopWaitForBoss){

					isStopWaitForBoss = true;

					if(!isStopDoEvent && !isInHurt){

						SetRoleStopMove(RoleMoveState.Stop);
					}

				}

			} else {

				if(isStopWaitForBoss){

					isStopWaitForBoss = false;
					
					if(!isStopDoEvent && !isInHurt){
						
						SetRoleStopMove(RoleMoveState.Move);
					}
				}
			}
		}
	}

	//判断玩家受击后 停步的时间是否已结束
	private void CheckHurtStayTm() {

		// While the timer is at or below 0 and the player is stopped for any reason, this sends a
		// hurt release every frame. SetPlayerMove only restarts movement when no event stop or
		// boss wait is active.
		if (curHurtStayTm <= 0 && curRoleMoveState == RoleMoveState.Stop ) {

			curHurtStayTm = 0;

			SetPlayerMove(RoleStopType.DoHurt,false);

		}else{
			curHurtStayTm -= Time.deltaTime;
		}
	}

	//受击后的无敌时间推进
	private void CheckcInvincibleTm() {
		if (curInvincibleTm > 0) {
			curInvincibleTm -= Time.deltaTime;
		}else{
			curInvincibleTm = 0;
		}
	}

	#endregion

	#region 受击 死亡 演出方法订阅

	public override void ReceiveAttack (AttackParam ap) {

		if (isDead||curInvincibleTm>0)
			return;

		float damage = ap.damage;

		// Damage is set to 0 outside endless mode in chapter indexes 0 and 1 while teacherStep is
		// below 16, but the hurt sound, shake and UI below still run.
		if (!DataManager.Instance.IsEndlessPoint && DataManager.Instance.curSelectChapterI < 2 && DataManager.Instance.teacherStep < 16) {
			damage = 0;
		}

		curHp -= damage;
		
		// At 0 HP the player dies: Achievement13 is incremented in PlayerPrefs, the death camera
		// starts, movement stops and the game state becomes Failed.
		if (curHp <= 0) {
			IsJueseDie = true;
			PlayerPrefs.SetInt("Achievement13", PlayerPrefs.GetInt("Achievement13") + 1);
			GamePanel.instance.DeathSetting ();
			curHp =  0;
			isDead = true;

			CameraManager.instance.SetPlayerDeadCamera (true);

			SetPlayerMove (RoleStopType.DoDead,true);

			GameManager.instance.gamestate = GameState.Failed;
		}

		SoundManager.self.SetEffectAC (SoundManager.self.playerHurtAudioClip);

		// Parameters for CameraManager.CameraShake. With these values the shake is a single swing
		// of 0.04 units (see GetShakeStrength).
		CameraManager.instance.CameraShake (0.04F, 0.035F, 0.05F, 0.02f);

		Singleton<UIManager>.mInstance.panelGame.ChackPlayerIsHurt (damage);
		Singleton<UIManager>.mInstance.panelGame.ShowRoleHurt (true);
	}

	public void SetPlayerRevive() {
			if (IsJueseDie) {
				return;
			}

		// After revival, hits are ignored until CheckcInvincibleTm has counted invincibleTm down
		// to 0.
		curInvincibleTm = invincibleTm;

		if (!isStopDoEvent) {

			SetRoleStopMove(RoleMoveState.Move);

		}

		curHp = HP;

		isDead = false;

		CameraManager.instance.SetPlayerDeadCamera (false);

		GameManager.instance.gamestate = GameState.GameRun;

		GamePanel.instance.ReviveSetting ();

		Debug.LogError ("Relive");
	}

	//设定受击停步时间
	public void SetPlayerHurtStop(float hurtTm)  {

		// CheckHurtStayTm counts this down and releases the hurt stop when it reaches 0.
		curHurtStayTm = hurtTm;

		SetPlayerMove(RoleStopType.DoHurt,true);

	}

	public override void AddHp(int rate) {

		base.AddHp (rate);

		ResourcePool.Instance.Spawn(GameManager.instance.hpAddEffect,curTransform.position, Quaternion.identity);

	}
	#endregion
}
