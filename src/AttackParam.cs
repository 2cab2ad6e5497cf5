/*
 * Carries one attack: BulletCreat sums a shot's pellets per enemy into it, and Enemy fills only
 * damage.
 */
using UnityEngine;

/// <summary>
/// 一次攻击的参数（玩家的一枪对一个敌人，或敌人的一次攻击对玩家）
/// </summary>
public class AttackParam
{
    public float damage;        //伤害值
    public bool isHeadShoot;    //是否爆头
    public Vector3 hitPoint;    //命中点
    public int gunI;            //开枪的枪械id
    public int hitCnt;          //这一枪命中该敌人的弹丸数
    public float showInterval;  //受击动作的显示间隔
}
