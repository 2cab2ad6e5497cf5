/*
 * Base enemy loop. SpawnInit reads stats from config, registers the enemy with LevelManager and
 * starts walking. Update then faces the player, walks up to enemyDistance and attacks on a timer,
 * and any stateTm pause freezes all of this. Hits go through ReduceHp (shield first), and the
 * attack handler, BossEnemy's for example, checks HP and switches state. ChangerEnemyState plays
 * the clip and calls SetDead for Dead or Destroy, which marks the enemy dead, updates counters and
 * score, and schedules removal.
 */
using System;
using UnityEngine;

/// <summary>
/// 敌人的基类：生成时按Monster_Data[id][level]初始化并登记到LevelManager，
/// 走向玩家，到达攻击距离(enemyDistance)后按攻击间隔攻击玩家；受击先扣护盾再扣血，死亡时计分。
/// 预制件根物体上还需要getZombieHead（zombiesHead为头部碰撞体，animator为动画）。
/// </summary>
public class Enemy : RoleBase
{
    public EnemyType monsterType;
    public MonsterId monsterId;        //Monster_Data的id
    public float moveSpeed = 1.5f;     //行走速度

    [NonSerialized]
    public EnemyState curState;
    /// <summary>
    /// The death of this enemy sets LevelManager.waveNum to curWaveI + 1.
    /// </summary>
    [NonSerialized]
    public int curWaveI;

    protected getZombieHead zombie;
    protected float stateTm;           //受击等动作剩余时间，期间不行走不攻击
    private float atk;
    private float attackCd;
    private float curAttackTm;
    private bool isHeadShootKill;

    /// <summary>
    /// 初始化生成的敌人
    /// </summary>
    public virtual void SpawnInit(EnemyClass enemyClass)
    {
        // curTransform and zombie are cached here and used by Update and ChangerEnemyState, so
        // SpawnInit has to run first.
        curTransform = transform;
        zombie = GetComponent<getZombieHead>();
        level = enemyClass.enemyLevel;
        curWaveI = enemyClass.curWaveI;
        curPathPoint = enemyClass.curPathPoint;
        CoordinateLinePointI = -1;

        // Stats are indexed by monster id, then level; both must be inside the config tables.
        Monster_Data data = ConfigData.Instance().enemyConfigdata[(int)monsterId][level];
        HP = curHp = data.life;
        ShieldNum = curShieldNum = data.shieldValue;
        atk = data.atk;
        // 生成器没有设置攻击间隔时为2秒
        attackCd = LevelManager.instance.enemyAttackCd > 0 ? LevelManager.instance.enemyAttackCd : 2;
        // The first attack comes a full interval after the enemy reaches range.
        curAttackTm = attackCd;
        isDead = isWillDead = false;

        // The enemy stays in this list until LevelManager.Update removes it once curHp <= 0.
        LevelManager.instance.LevelEnemys.Add(this);
        if (enemyClass.isKeyEnemy)
        {
            LevelManager.instance.keyEnemy = this;
        }
        // Only NormalEnemy is counted here, and SetDead takes it off again.
        if (this is NormalEnemy)
        {
            LevelManager.instance.curAttackNormalEnemyNum++;
        }
        ChangerEnemyState(EnemyState.Walk);
    }

    protected virtual void Update()
    {
        // Nothing moves after death or outside GameRun, such as while loading or after a win.
        if (isDead || GameManager.instance.gamestate != GameState.GameRun)
        {
            return;
        }
        if (stateTm > 0)
        {
            stateTm -= Time.deltaTime;
            return;
        }

        Vector3 goal = Player.instance.curTransform.position;
        // The goal is flattened to the enemy's height, so LookAt turns only around y and the
        // distance ignores height.
        goal.y = curTransform.position.y;
        curTransform.LookAt(goal);

        float dis = Vector3.Distance(curTransform.position, goal);
        if (dis > enemyDistance)
        {
            if (curState != EnemyState.Walk)
            {
                ChangerEnemyState(EnemyState.Walk);
            }
            // 走到攻击距离为止
            curTransform.position += (goal - curTransform.position) / dis * Math.Min(moveSpeed * Time.deltaTime, dis - enemyDistance);
        }
        else
        {
            if (curState != EnemyState.Attack)
            {
                ChangerEnemyState(EnemyState.Attack);
            }
            // The countdown runs only while in range, and walking away does not reset it.
            curAttackTm -= Time.deltaTime;
            if (curAttackTm <= 0)
            {
                curAttackTm = attackCd;
                zombie.animator.Play("Attack", -1, 0);
                AttackParam ap = new AttackParam();
                ap.damage = atk;
                Player.instance.ReceiveAttack(ap);
                // 挨打的玩家停步，直到下一次攻击之后
                Player.instance.SetPlayerHurtStop(attackCd + 0.1f);
            }
        }
    }

    /// <summary>
    /// 受到伤害：先扣护盾再扣血
    /// </summary>
    public void ReduceHp(AttackParam ap)
    {
        // Only the latest hit's headshot flag is kept, and SetDead reports it. Nothing is clamped
        // here. For example, shield 30 against damage 50 leaves shield 0 and takes 20 from HP.
        isHeadShootKill = ap.isHeadShoot;
        float damage = ap.damage;
        if (curShieldNum > 0)
        {
            float shield = Math.Min(curShieldNum, damage);
            curShieldNum -= shield;
            damage -= shield;
        }
        curHp -= damage;
    }

    /// <summary>
    /// 切换状态并播放对应动画（Hurt0-5、Dead0-6、Destroy、Walk、Attack...）
    /// </summary>
    public void ChangerEnemyState(EnemyState state)
    {
        // Hurt and Dead clips take a curHurtI or curDeadI suffix, while other states play the clip
        // named after the enum value.
        curState = state;
        if (state == EnemyState.Hurt)
        {
            zombie.animator.Play("Hurt" + curHurtI, -1, 0);
        }
        else if (state == EnemyState.Dead)
        {
            zombie.animator.Play("Dead" + curDeadI, -1, 0);
            SetDead();
        }
        else
        {
            zombie.animator.Play(state.ToString(), -1, 0);
            if (state == EnemyState.Destroy)
            {
                SetDead();
            }
        }
    }

    /// <summary>
    /// 死亡（留在关卡敌人列表里，由LevelManager.Update移除）：计分（爆头或普通击杀）和金币，3秒后移除
    /// </summary>
    protected virtual void SetDead()
    {
        // isDead stops Update, and the boss ignores further hits.
        isDead = true;
        if (this is NormalEnemy)
        {
            LevelManager.instance.curAttackNormalEnemyNum--;
        }
        // waveNum follows the wave of the most recently killed enemy, not the highest wave.
        LevelManager.instance.waveNum = curWaveI + 1;
        GamePanel.instance.ShowScoreAndHead(isHeadShootKill, true);
        GamePanel.instance.ShowCoinInEnemy(CameraManager.instance.cameraTf.GetComponentInChildren<Camera>().WorldToScreenPoint(curTransform.position));
        this.SetCoroutine(() => Destroy(gameObject), 3);
    }
}
