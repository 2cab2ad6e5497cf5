/*
 * Holds the shared state of a game role (health, shield, animation indices, path and movement
 * data) together with default behaviour that subclasses override. Most virtual methods here do
 * nothing or return a neutral value (0 damage, not critical, true). Movement is handed to
 * curSpring, pausing and resuming act on the DOTween tweens of curTransform, and healing is
 * clamped to HP.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 遊戲角色的基類
/// </summary>
public class RoleBase : MonoBehaviour
{
    [System.NonSerialized]
    public Transform curTransform;
    public RoleType curRoleType;
    public NormalSkill[] Attacks, Skills;
    public float HP;
    public float curHp;
    [System.NonSerialized]
    public float gravity = 50;
    [System.NonSerialized]
    public int level = -1;
    public float enemyDistance;
    [VisibilityWithEnum("curRoleType", true, (int)RoleType.Player)]
    public float ShieldNum;
    [VisibilityWithEnum("curRoleType", true, (int)RoleType.Player)]
    public float curShieldNum;
    [System.NonSerialized]
    public bool isGravity;
    public bool isDead;
    public bool isWillDead;
    [System.NonSerialized]
    public int curAttackI, curSkillI, curHurtI, curDeadI;
    [System.NonSerialized]
    public Vector3 characterControllerCenter;
    [System.NonSerialized]
    public float characterControllerRadius, characterControllerHeight;
    [System.NonSerialized]
    public AnimatorStateInfo animaInfo;
    public Spring curSpring;
    [System.NonSerialized]
    public Tween moveTween;
    public bool isStopDoEvent;
    public RoleMoveState curRoleMoveState;
    public int curStayPathPoint;
    public bool isAttackPlay;
    [System.NonSerialized]
    public float AnimSpeed;
    public bool isArriveGoal;
    public bool isInHurt;
    public int curPathPoint;
    public CoordinateLine curCoordinateLine;
    public int CoordinateLinePointI;

    /// <summary>
    /// 返回扣除血量
    /// </summary>
    /// <param name="AttackArgument"></param>
    /// <param name="Value"></param>
    /// <param name="isCritical"></param>
    /// <returns></returns>
    public virtual float GetDamage(float AttackArgument, float Value, bool isCritical)
    {
        // The base returns 0 deducted health, so subclasses must supply the real amount.
        return 0;
    }

    public virtual bool GetDamageIsCritical()
    {
        return false;
    }

    public virtual bool isNameWithCurStateStype()
    {
        return true;
    }

    public virtual void SetObjInRole(GameObject objInRoles)
    {

    }

    public virtual void ReceiveAttack(AttackParam ap)
    {

    }

    public virtual void PathPoints(Vector3[] pathPoints)
    {

    }

    public virtual void ChangeSpeed(float addSpeed, float tm)
    {

    }

    /// <summary>
    /// 移动到下一个节点
    /// </summary>
    public virtual void SetMoveToNext()
    {
        // With no curSpring assigned, the role does not advance to the next point.
        if (curSpring != null)
        {
            curSpring.SetPlayerMove(this);
        }
    }

    // 暂停或回复移动
    public virtual void SetRoleStopMove(RoleMoveState state)
    {
        // curTransform is NonSerialized, so it must be assigned at runtime before this is called.
        // DOPause and DOPlay act on the tweens that target curTransform, and any state other than
        // Stop counts as Move.
        if (state == RoleMoveState.Stop)
        {
            curRoleMoveState = RoleMoveState.Stop;
            curTransform.DOPause();
        }
        else
        {
            curRoleMoveState = RoleMoveState.Move;
            curTransform.DOPlay();
        }
    }

    /// <summary>
    /// 增加血量
    /// </summary>
    /// <param name="rate">Rate.</param>
    public virtual void AddHp(int rate)
    {
        // Only the upper bound is clamped. With HP 100, curHp 90 and rate 20, curHp goes to 110
        // and then to 100. A negative rate is added unchanged.
        curHp += rate;

        if (curHp > HP)
        {
            curHp = HP;
        }
    }
}
