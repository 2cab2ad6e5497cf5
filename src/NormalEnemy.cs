/*
 * Adds hurt reactions to Enemy. A hurt plays an animation and sets the base stateTm pause.
 * SetEnemyHurtType can veto a hurt of the same type as the last one while the interval timer,
 * counted down in Update, is still running.
 */
using System;
using UnityEngine;

/// <summary>
/// 普通敌人：在Enemy之上加受击动作（受击类型、受击间隔、受击停顿）
/// </summary>
public class NormalEnemy : Enemy
{
    public GameObject leftEyeShine;
    public GameObject rightEyeShine;
    public float hurtTm = 0.5f;        //受击动作期间不行走不攻击

    [NonSerialized]
    public bool isCanChangeToHurt;
    [NonSerialized]
    public float hurtIntervalTm;       //同一种受击动作的最小间隔
    [NonSerialized]
    public float curHurtIntervalTm;
    [NonSerialized]
    public HurtType curHurtType = HurtType.HurtType0;

    protected override void Update()
    {
        // The timer counts down every frame, including while dead or paused, before base.Update's
        // checks.
        if (curHurtIntervalTm > 0)
        {
            curHurtIntervalTm -= Time.deltaTime;
        }
        base.Update();
    }

    /// <summary>
    /// 设置受击类型：同一种受击在间隔时间内不重复播放
    /// </summary>
    public virtual void SetEnemyHurtType(HurtType type)
    {
        // This only ever clears isCanChangeToHurt. The same type within hurtIntervalTm blocks the
        // hurt, and a different type leaves the flag as it was.
        if (curHurtIntervalTm > 0 && type == curHurtType)
        {
            isCanChangeToHurt = false;
        }
    }

    /// <summary>
    /// 播放受击动作curHurtI
    /// </summary>
    public void SetEnemyHurt()
    {
        // This restarts the interval and sets a hurtTm pause, 0.5 s by default, during which
        // Enemy.Update neither walks nor attacks.
        curHurtIntervalTm = hurtIntervalTm;
        stateTm = hurtTm;
        ChangerEnemyState(EnemyState.Hurt);
    }
}
