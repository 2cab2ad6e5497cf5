/*
 * Handles a small enemy taking a hit. It deducts health, and when health reaches 0 it picks a
 * death animation from the weapon index and counts the kill in saved task and achievement totals.
 * A hit that does not kill chooses a hurt reaction from the weapon index, hit count and head shot,
 * except in several listed states. SetEnemyHurtType then uses the current and new hurt type to
 * decide whether the hurt animation may restart, before handing over to NormalEnemy.
 */
using UnityEngine;
using DG.Tweening;
using GameAnalyticsSDK;

/// <summary>
/// 小的敌人的类
/// </summary>
public class SmallEnemy : NormalEnemy
{
    /// <summary>
    /// 临时存储的HurtType
    /// </summary>
    private HurtType tempHurtType;

    public override void ReceiveAttack(AttackParam ap)
    {
        // A dead enemy ignores the hit entirely, including the base handling.
        if (isDead)
        {
            return;
        }

        // Once isWillDead is set, later hits skip the health and reaction logic but still reach
        // base.ReceiveAttack below.
        if (!isWillDead)
        {
            ReduceHp(ap);

            //当血量为0的时候
            if (curHp <= 0)
            {
                // Clamps health to 0 and sets isWillDead first, so later hits do not repeat this
                // death path.
                curHp = 0;

                isWillDead = true;
                // 设置死亡的状态
                SetDeadType(ap);

                //击杀任务、击杀成就
                PlayerPrefs.SetInt("Task1", PlayerPrefs.GetInt("Task1") + 1);
                // Both counters read the saved value, which defaults to 0, and store it plus one.
                PlayerPrefs.SetInt("Achievement1", PlayerPrefs.GetInt("Achievement1") + 1);

                
                // The eye glow objects are turned off only when both are assigned.
                if (leftEyeShine != null&& rightEyeShine != null) {
                    leftEyeShine.SetActive(false);
                    rightEyeShine.SetActive(false);
                }
            }
            else
            {
                //判断当前的状态为非技能、非喷火行走状态、死亡状态可以受击
                if (curState == EnemyState.Skill || curState == EnemyState.OilEnemyWalk || curState == EnemyState.Dead || curState == EnemyState.OilEnemyIdle || curState == EnemyState.SpecialComeState || curState == EnemyState.WakeUp || curState == EnemyState.Climb) { }
                else {
                    // Reached only in states not listed above. In those listed states, no hurt
                    // type is chosen here for a surviving hit.
                    CheckHurtType(ap);
                }
            }
        }
        base.ReceiveAttack(ap);
    }

    private void SetDeadType(AttackParam ap)
    {
        //默认死亡状态0到3，对应是1,3,4,5
        if (ap.gunI == 4 || ap.gunI == 5 || ap.gunI == 9 || ap.gunI == 10)//对应枪，电锯，电锯2 苍蝇拍
        {
            // Random.Range with ints excludes the upper bound, so these weapons pick death index
            // 4, 5 or 6. The default branch picks 0 to 3.
            curDeadI = Random.Range(4,7);
            ChangerEnemyState(EnemyState.Dead);
        }
        else if (ap.gunI == 11)//激光枪
        {
            // Weapon 11 switches to Destroy and leaves curDeadI unchanged.
            ChangerEnemyState(EnemyState.Destroy);
        }
        else//其他枪支
        {
            curDeadI = Random.Range(0, 4);
            ChangerEnemyState(EnemyState.Dead);
        }
    }

    private void CheckHurtType(AttackParam ap)
    {
        if (ap.gunI == 4 || ap.gunI == 5 || ap.gunI == 9 || ap.gunI == 17)
        {
            // For these weapons, three or more hits give the heavy reaction: HurtType3 on a head
            // shot, otherwise HurtType2. Fewer hits set ap.showInterval to 0.5 and use HurtType0.
            if (ap.hitCnt >= 3)
            {
                if (ap.isHeadShoot)
                {
                    tempHurtType = HurtType.HurtType3;
                    hurtIntervalTm = 0;
                }
                else
                {
                    tempHurtType = HurtType.HurtType2;
                    hurtIntervalTm = 0;
                }
            }
            else
            {
                ap.showInterval = 0.5f;
                tempHurtType = HurtType.HurtType0;
            }
        }
        else if (ap.gunI == 10)
        {
                
                hurtIntervalTm = 0;
            if (ap.isHeadShoot)
            {
                tempHurtType = HurtType.HurtType3;
            }
            else
            {
                tempHurtType = HurtType.HurtType2;
            }
        }
        else if (ap.gunI == 0 || ap.gunI == 1 || ap.gunI == 3 || ap.gunI == 7 || ap.gunI == 8)
        {

            hurtIntervalTm = 1;
            tempHurtType = HurtType.HurtType0;
        }
        else
        {
            hurtIntervalTm = 0.5f;
            tempHurtType = HurtType.HurtType1;
        }

        // Whatever the branch chose, hurtIntervalTm ends as ap.showInterval. For example, gun 4
        // with two hits leaves 0.5.
        hurtIntervalTm = ap.showInterval;
        SetEnemyHurtType(tempHurtType);
    }

    /// <summary>
    /// 设置受击动作
    /// </summary>
    /// <param name="type"></param>
    public override void SetEnemyHurtType(HurtType type)
    {
        isCanChangeToHurt = true;
        // Switches on the hurt type already playing, while type is the new one. The new type maps
        // to curHurtI as follows: 0 gives 0 or 1, 1 gives 2 or 3, 2 gives 4 and 3 gives 5. While
        // the enemy is in Hurt, the change is refused, except when HurtType3 interrupts HurtType2.
        switch (curHurtType)
        {
            case HurtType.HurtType0:
                if (curState != EnemyState.Hurt)
                {
                    if (type == HurtType.HurtType0)
                    {
                        // Repeating a light hit alternates curHurtI between 0 and 1 only after
                        // curHurtIntervalTm has run out. Otherwise the index stays the same.
                        if (curHurtIntervalTm <= 0)
                        {
                            if (curHurtI == 0)
                            {
                                curHurtI = 1;
                            }
                            else
                            {
                                curHurtI = 0;
                            }
                        }
                    }
                    else if (type == HurtType.HurtType1)
                    {
                        curHurtI = Random.Range(2, 4);
                    }
                    else if (type == HurtType.HurtType2)
                    {
                        curHurtI = 4;
                    }
                    else if (type == HurtType.HurtType3)
                    {
                        curHurtI = 5;
                    }
                }
                else
                {
                    isCanChangeToHurt = false;
                }

                break;
            case HurtType.HurtType1:
                if (curState != EnemyState.Hurt)
                {
                    if (type == HurtType.HurtType0)
                    {
                        curHurtI = Random.Range(0, 2);
                    }
                    else if (type == HurtType.HurtType1)
                    {
                        // The same alternation applies to HurtType1, between 2 and 3.
                        if (curHurtIntervalTm <= 0)
                        {
                            if (curHurtI == 2)
                            {
                                curHurtI = 3;
                            }
                            else
                            {
                                curHurtI = 2;
                            }
                        }
                    }
                    else if (type == HurtType.HurtType2)
                    {
                        curHurtI = 4;
                    }
                    else if (type == HurtType.HurtType3)
                    {
                        curHurtI = 5;
                    }
                }
                else
                {
                    isCanChangeToHurt = false;
                }
                break;
            case HurtType.HurtType2:
                // HurtType3 overrides HurtType2 even while the Hurt state is playing.
                if (type == HurtType.HurtType3)
                {
                    curHurtI = 5;
                }
                else if (curState != EnemyState.Hurt)
                {
                    if (type == HurtType.HurtType0)
                    {
                        curHurtI = Random.Range(0, 2);
                    }
                    else if (type == HurtType.HurtType1)
                    {
                        curHurtI = Random.Range(2, 4);
                    }
                    else if (type == HurtType.HurtType2)
                    {
                        curHurtI = 4;
                    }
                }
                else
                {
                    isCanChangeToHurt = false;
                }
                break;
            case HurtType.HurtType3:
                if (curState != EnemyState.Hurt)
                {
                    if (type == HurtType.HurtType0)
                    {
                        curHurtI = Random.Range(0, 2);
                    }
                    else if (type == HurtType.HurtType1)
                    {
                        curHurtI = Random.Range(2, 4);
                    }
                    else if (type == HurtType.HurtType2)
                    {
                        curHurtI = 4;
                    }
                    else if (type == HurtType.HurtType3)
                    {
                        curHurtI = 5;
                    }
                }
                else
                {
                    isCanChangeToHurt = false;
                }
                break;
        }

		// The base is called whether or not the change is allowed. curHurtType is updated and the
		// hurt started only when it is allowed.
		base.SetEnemyHurtType (type);

        if (isCanChangeToHurt)
        {
            curHurtType = type;
            SetEnemyHurt();
        }
    }
}
