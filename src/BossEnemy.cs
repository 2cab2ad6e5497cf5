/*
 * Boss enemy that becomes Player.curBoss on spawn and drives the GamePanel boss bar. Every hit
 * refreshes the bar, and death counts the kill, clears curBoss and hides the bar.
 */
using UnityEngine;

/// <summary>
/// Boss：生成时成为Player.curBoss并显示boss头像、名字和血条；受击刷新血条，不做受击动作；死亡时记入击杀boss成就
/// </summary>
public class BossEnemy : Enemy
{
    public override void SpawnInit(EnemyClass enemyClass)
    {
        base.SpawnInit(enemyClass);
        Player.instance.curBoss = this;
        GamePanel.instance.IsShowBoss(true);
        GamePanel.instance.ShowBossName(true);
        ShowBlood();
    }

    public override void ReceiveAttack(AttackParam ap)
    {
        // Hits that land after death, such as during the delay before the object is destroyed, are
        // ignored.
        if (isDead)
        {
            return;
        }
        // No hurt animation is played. Reaching zero HP clamps curHp to 0 and goes straight to
        // Dead, whose SetDead runs before the bar refresh below.
        ReduceHp(ap);
        if (curHp <= 0)
        {
            curHp = 0;
            isWillDead = true;
            ChangerEnemyState(EnemyState.Dead);
        }
        ShowBlood();
    }

    protected override void SetDead()
    {
        base.SetDead();
        //击杀boss成就：Boss0(屠夫)为16，Boss1(狱卒)为17
        string achievement = monsterId == MonsterId.Boss0 ? "Achievement16" : "Achievement17";
        PlayerPrefs.SetInt(achievement, PlayerPrefs.GetInt(achievement) + 1);
        Player.instance.curBoss = null;
        GamePanel.instance.IsShowBoss(false);
    }

    void ShowBlood()
    {
        // 没有护盾的boss护盾条为0
        GamePanel.instance.SetBossBlood(HP, curHp, ShieldNum > 0 ? ShieldNum : 1, curShieldNum);
    }
}
