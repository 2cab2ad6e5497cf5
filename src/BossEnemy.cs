using UnityEngine;

/// <summary>
/// Boss：生成时成为Player.curBoss并显示boss头像、名字和血条；受击刷新血条，不做受击动作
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
        if (isDead)
        {
            return;
        }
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
        Player.instance.curBoss = null;
        GamePanel.instance.IsShowBoss(false);
    }

    void ShowBlood()
    {
        // 没有护盾的boss护盾条为0
        GamePanel.instance.SetBossBlood(HP, curHp, ShieldNum > 0 ? ShieldNum : 1, curShieldNum);
    }
}
