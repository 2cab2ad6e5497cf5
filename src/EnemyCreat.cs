/*
 * Spawns enemies wave by wave from inspector Wave data. OnEnable resets the counters and schedules
 * isModeStart after FirstEnemyCreatTm plus the first wave's creatDelayTm; Update then counts
 * WaitTime down each frame, and each time it reaches zero CreatEnemy spawns one normal enemy,
 * starts the boss coroutine, or moves on to the next wave. The countdown is cut to zero when
 * LevelManager reports no attacking enemies or a dead key enemy. After the last wave, Update waits
 * until every spawned normal enemy is dead before setting isAllOver.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 敌人生成类
/// </summary>
[System.Serializable]
public class EnemyClass
{
    public GameObject Obj; //怪物预制件
    /// <summary>
    /// Seconds to wait after this enemy spawns before CreatEnemy runs again.
    /// </summary>
    public float NextTime;//下一波怪物生成的时间
    public Transform CreatPos;//生成敌人的位置
    public bool isKeyEnemy;//是否是关键敌人（就是杀了怪物会弹出一些奖励的）
    public int curPathPoint;//当前坐标
    public bool isAttackPlayer;//
    [NonSerialized]
    public int curWaveI;
    public int enemyLevel = 1;//怪物的等级
}

[System.Serializable]
public class BossClass
{
    public GameObject Obj;//boss的预制件
    public Transform CreatPos;//生成boss的位置
    public int enemyLevel;//boss的等级
    public bool isKeyEnemy;//boss是否是关键敌人
    public int curPathPoint;//boss的路径点
    [Tooltip("与boss同一波怪物的第一次生成时间")]
    public float firstWaveDelay = 5;//与boss同一波怪物的第一次生成时间
    [Tooltip("与boss同一波怪物第一次生成之后的每波生成时间")]
    public float waveDelay = 10;//与boss同一波怪物第一次生成之后的每波生成时间
}

//敌人波想
[System.Serializable]
public class Wave
{
    public float enemyAttackCd;//设置敌人的攻击cd
    public EnemyClass[] Enemys;//需要生成的敌人的数据
	public BossClass[] BossEnemys;//需要生成的boss数据
    /// <summary>
    /// Delay before the wave's first spawn, used when the previous wave runs out; the large default
    /// only ends early when createEnemyWithWaves sets WaitTime to 0.
    /// </summary>
    public float creatDelayTm = 1000000;//每轮的敌人生成的时间
}
/// <summary>
/// 敌人生成类
/// </summary>
public class EnemyCreat : MonoBehaviour
{ 
    public float FirstEnemyCreatTm;//第一波怪物生成时间
    public Wave[] EnemyWaves;//敌人波想数组
	/// <summary>
	/// Every normal enemy this spawner created; Update scans it to decide when the spawner is
	/// finished. Bosses are not added.
	/// </summary>
	private List<Enemy> curEnemyCreatlist = new List<Enemy>();
    /// <summary>
    /// 波想中的最后一个敌人
    /// </summary>
    private Enemy LastBiontOfWave;
    private Enemy keyEnemy;

	/// <summary>
	/// 是否开始生成敌人
	/// </summary>
    private bool isModeStart;
    private bool isSpawnOver;
    private bool isCreatBoss;
	//	是否正在生成boss
	private bool isCreatingBoss;
    private float WaitTime;//敌人生成等待的时间
    private int CurWaveI;
    private int CurBiontCreatI;
	private int bossEnemyCreatLoopI;     //Boss波想循环的次数
    private Vector3 creatPos;
    private Enemy boss;
	/// <summary>
	/// False while the last normal enemy of a boss wave is waiting for the boss-stay delay to be
	/// applied; createEnemyWithWaves applies it once and sets this back to true.
	/// </summary>
	private bool isSetDelay;
    private const float MAX_WAIT_TIME = 1000000;//等待的最长时间（防止出现bug的情况）
    private float waveDelayTmWhenBossStay; //boss处于场景时的创建敌人波想之间的延时时间
                                                       
    public bool isLast;//是否是剧情关卡最后一个敌人生成器
	[NonSerialized]
	public bool isAllOver;
    /// <summary>
    /// 敌人生成类的启用函数
    /// </summary>
    void OnEnable()
    {
        // Counters restart from the first wave on each enable; EnemyWaves must have at least one
        // entry or the index on the next line throws.
        CurWaveI = 0;
        CurBiontCreatI = 0;
        isSetDelay = true;
        StartSpawnEnemy();
        LevelManager.instance.SetEnemyCreat(EnemyWaves[CurWaveI].enemyAttackCd);
		curEnemyCreatlist.Clear ();
	}

    /// <summary>
    /// 敌人生成函数
    /// </summary>
    private void CreatEnemy()
    {
        if (CurWaveI < EnemyWaves.Length)
        {
			// A wave with bosses first starts the boss coroutine and waits firstWaveDelay of its
			// first boss entry; CurBiontCreatI is untouched, so the wave's normal enemies spawn
			// after it.
			if (EnemyWaves [CurWaveI].BossEnemys.Length > 0 && !isCreatingBoss) {   // 生成Boss

				StartCoroutine (StartSetBoss (EnemyWaves [CurWaveI].BossEnemys));
				bossEnemyCreatLoopI = CurWaveI;
				waveDelayTmWhenBossStay = EnemyWaves[CurWaveI].BossEnemys[0].waveDelay;
				WaitTime = EnemyWaves [CurWaveI].BossEnemys [0].firstWaveDelay;
			} else if (CurBiontCreatI < EnemyWaves[CurWaveI].Enemys.Length )    // 生成普通怪物
			{

                creatPos = GetSpawnPoint(EnemyWaves[CurWaveI].Enemys[CurBiontCreatI]);    //获取要生成敌人的坐标

                // Spawned with the rotation of the configured CreatPos; the position comes from
                // GetSpawnPoint.
                Enemy enemy = GameObject.Instantiate(EnemyWaves[CurWaveI].Enemys[CurBiontCreatI].Obj, creatPos, EnemyWaves[CurWaveI].Enemys[CurBiontCreatI].CreatPos.rotation).transform.GetComponent<Enemy>();   //生成敌人
                // 获取当前敌人的波想信息
                EnemyWaves[CurWaveI].Enemys[CurBiontCreatI].curWaveI = LevelManager.instance.curCreatEnemyWaves;

                // 添加到当前怪物创建队列中
                this.curEnemyCreatlist.Add(enemy);

				if (enemy != null) {
					// SpawnInit receives the shared EnemyClass entry, so its curWaveI is the value
					// just written above.
					enemy.SpawnInit (EnemyWaves [CurWaveI].Enemys [CurBiontCreatI]);   //初始化生成的敌人
				}
				Debug.Log("1111");
				//小于最大值的时候
				if (CurBiontCreatI <= EnemyWaves[CurWaveI].Enemys.Length)
				{
					WaitTime = EnemyWaves[CurWaveI].Enemys[CurBiontCreatI].NextTime;
				}
				print("2222");

				CurBiontCreatI++;      //生成敌人的数量＋1
				print("333");
				// In a boss wave, after the last normal enemy WaitTime is parked at MAX_WAIT_TIME;
				// createEnemyWithWaves replaces it with waveDelayTmWhenBossStay once no enemy is
				// attacking, and the next CreatEnemy call then moves to the next wave.
				if (isCreatingBoss && CurBiontCreatI >= EnemyWaves[CurWaveI].Enemys.Length)
				{
					//不进行延时
					isSetDelay = false;
					WaitTime = MAX_WAIT_TIME; //创建波想之间的等待时间；
					LastBiontOfWave = enemy;
				}
				else if (CurBiontCreatI >= EnemyWaves[CurWaveI].Enemys.Length && CurWaveI >= EnemyWaves.Length - 1 && isLast)
				{
					// 这个比较扯淡，是为了boss敌人从Next脚本生成还能结算所有敌人波想添加的功能
					LevelManager.instance.isLastEnemyCreat = isLast;
				}
			} else
			{
                //生成下一个波想
                CurWaveI++;
                CurBiontCreatI = 0;//重置为0
                if (CurWaveI < EnemyWaves.Length)
                {
                    // The next wave starts after its own creatDelayTm and sets its own enemy
                    // attack cooldown in LevelManager.
                    WaitTime = EnemyWaves[CurWaveI].creatDelayTm;
                    LevelManager.instance.SetEnemyCreat(EnemyWaves[CurWaveI].enemyAttackCd);
                }
				else
				{
					// Spawning is finished, but Update still waits for all spawned enemies to die
					// before setting isAllOver.
					isSpawnOver = true; // 生成敌人工作完成，必须要把所有取出来的敌人生成以后才会结束
				}
                // Incremented on every wave change, including the one past the final wave.
                LevelManager.instance.curCreatEnemyWaves++;
            }
        }
    }

	/// <summary>
	/// 开始生成Boss
	/// </summary>
	/// <param name="BossEnemys">Boss敌人</param>
    IEnumerator StartSetBoss(BossClass[] BossEnemys)
	{
		//标记正在生成boss
		isCreatingBoss = true;
        // Defers the boss spawn to a later frame.
        yield return new WaitForSeconds(0f);
		for (int i = 0; i < BossEnemys.Length; i++) {
            creatPos = BossEnemys[i].CreatPos.position;
            boss = GameObject.Instantiate(BossEnemys[i].Obj, creatPos, BossEnemys[i].CreatPos.rotation).GetComponent<Enemy>();

            if (boss != null)
            {
                // If the game has already ended, the remaining boss entries are not processed; the
                // boss just instantiated stays in the scene.
                if (GameManager.instance.gamestate == GameState.Failed || GameManager.instance.gamestate == GameState.Win)
                {
                    break;
                }

                boss.gameObject.SetActive(true);

                // 初始化Boss的生成数据信息
                EnemyClass bossEnemyClass = new EnemyClass();
                bossEnemyClass.enemyLevel = BossEnemys[i].enemyLevel;
                bossEnemyClass.isKeyEnemy = BossEnemys[i].isKeyEnemy;
                boss.SpawnInit(bossEnemyClass);
            }
        }
        isCreatBoss = true;

		if (isLast) {
			LevelManager.instance.isLastEnemyCreat = isLast;
		}
	}

    /// <summary>
    /// 用波想的方式生成敌人
    /// </summary>
    private void createEnemyWithWaves()
    {
        // Example in a boss wave: after the last normal enemy, WaitTime is 1000000 and isSetDelay
        // false; when curAttackNormalEnemyNum drops to 0, WaitTime becomes waveDelay (10 by
        // default) once and then counts down.
        bool noAttackingEnemy = LevelManager.instance.curAttackNormalEnemyNum <= 0;

        if (noAttackingEnemy)
        {
            if (!isCreatingBoss)
            {
                WaitTime = 0;//等待时间置为0，速度生成怪物	
            } else {
				if (!isSetDelay)
				{
					isSetDelay = true;
					WaitTime = waveDelayTmWhenBossStay;
				}
			}
		}else if (LevelManager.instance.keyEnemy != null && LevelManager.instance.keyEnemy.isDead) {
			
			LevelManager.instance.keyEnemy = null;
			WaitTime = 0;//等待时间置为0，速度生成怪物	
		}

        WaitTime -= Time.deltaTime; //计算等待时间
        if (WaitTime <= 0)
        {
			//处于主界面 只创建一波怪物 
			if (DataManager.Instance.IsEndlessPoint) {
				if (DataManager.Instance.IsHaveGamePabel) {
					CreatEnemy();
				}
			} else {
				CreatEnemy();
			}
		}
    }


    /// <summary>
    /// 敌人生成管理器更新
    /// </summary>
	void Update()
	{
		// Reaching GameManager's maxEnemyCount pauses both spawning and the end-of-spawning check
		// until enemies leave LevelManager.LevelEnemys.
		if (!isModeStart || isAllOver || LevelManager.instance.LevelEnemys.Count >= GameManager.instance.maxEnemyCount || GameManager.instance.gamestate == GameState.Failed)
        {
            return;
        }
		// After spawning ends or the game is over or won, isAllOver becomes true only once every
		// enemy in curEnemyCreatlist is dead.
		if (isSpawnOver || LevelManager.instance.isGameOver || GameManager.instance.gamestate == GameState.Win) {
			for (int i = 0; i < curEnemyCreatlist.Count; i++) {
				if (!curEnemyCreatlist[i].isDead) {
					return;
				}
			}
			isAllOver = true;

            if (isLast) {
				LevelManager.instance.isLastEnemyCreatOver = true;
			}
		}
		else {
            createEnemyWithWaves();
		}
	}

    /// <summary>
    /// 解锁攻击
    /// </summary>
	void SetAttackUnLock()
	{
		// Setting isAllOver makes Update return at once from then on, which stops all spawning
		// from this component.
		isAllOver = true;
	}

    /// <summary>
    /// 开始生成敌人
    /// </summary>
    void StartSpawnEnemy()
    {
		// isModeStart turns true after the first-enemy time plus the first wave's delay; until
		// then Update does nothing.
		Tool.SetCoroutine(this , () =>{
			isModeStart = true;
		}, FirstEnemyCreatTm + EnemyWaves [0].creatDelayTm);
        LastBiontOfWave = null;//将上个敌人置空
    }

    /// <summary>
    /// 获取敌人位置
    /// </summary>
    /// <param name="Point"></param>
    /// <returns></returns>
    Vector3 getPosition(Vector3 Point)
    {
        RaycastHit hit;
        // Casts down from 50 units above the point over 100 units, so ground up to 50 units above
        // or below is found; with no hit the point is returned unchanged.
        if (Physics.Raycast(Point + Vector3.up * 50, -Vector3.up, out hit, 100, ConstData.GroundLayerMask))
        {
            return hit.point;
        }
        else {
            return Point;
        }

    }
    /// <summary>
    /// 获取生成敌人的位置点
    /// </summary>
    /// <returns></returns>
    Vector3 GetSpawnPoint(EnemyClass enemyClass)
    {	
        // Spawns exactly at the configured transform, with no ground snap.
        return enemyClass.CreatPos.position;
    }
}
