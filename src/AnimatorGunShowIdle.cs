using UnityEngine;

/// <summary>
/// 用于处理检测当前脚本的状态（实时的检测射击准备状态，如果没有则代表Idle状态并且自动恢复子弹）
/// </summary>
public class AnimatorGunShowIdle : StateMachineBehaviour
{
    /// <summary>
    /// The current gun.当前检测的枪
    /// </summary>
    PlayerGun curGun;

    /// <summary>
    /// 自动增加子弹的时间
    /// </summary>
    float automaticChargeTm;

    /// <summary>
    /// 开始增加子弹的时间
    /// </summary>
    float startChargeTm;

    /// <summary>
    /// 进入Idle状态的时候，赋予变量 初始化数据，同时检测当前射击状态和准备射击的状态 
    /// </summary>
    /// <param name="animator">Animator.</param>
    /// <param name="stateInfo">State info.</param>
    /// <param name="layerIndex">Layer index.</param>
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        curGun = animator.GetComponentInParent<PlayerGun>();

		automaticChargeTm = Time.time;

		// Refilling waits addInterValTm seconds after entering Idle; with 0 it may start on the
		// next frame.
		startChargeTm = Time.time + curGun.curGunProperty.addInterValTm;

        // Runs on every entry into Idle, so a refresh check follows each draw, shot or reload that
        // returns here.
        curGun.CheckIsRefreshBullet();
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateUpdate (animator, stateInfo, layerIndex);
        //自动增加弹药
        if (curGun.curGunProperty.isAutomaticCharge && Time.time > startChargeTm)
        {
            //判断时间安达到添加子弹的条件
            if (Time.time - automaticChargeTm >= curGun.curGunProperty.addSpeedTm)
            {
                //变化枪当前子弹数量
                CameraManager.instance.playerGun.SetBulletNum(false, curGun.curGunProperty.automaticAdd);

                // The timer restarts from now, so a long frame never adds several batches at once.
                automaticChargeTm = Time.time;
            }
        }
    }
}
