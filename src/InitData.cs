using UnityEngine;

/// <summary>
/// 启动开关: switches set in the inspector of scene "UI", read by DataManager and SelecetGunPanel.
/// It must be awake before DataManager, so it is the first object of scene "UI" and is kept across scene loads.
/// </summary>
public class InitData : MonoBehaviour
{
    public static InitData self;
    /// <summary>
    /// 所有关卡解锁: every level counts as unlocked and passed when nothing is saved yet.
    /// </summary>
    public bool isUnclockEveryLeve;
    /// <summary>
    /// 新手引导: a new player starts the tutorial at step 1, otherwise at 100 (past it).
    /// </summary>
    public bool isNeedGuide;
    /// <summary>
    /// 免费赠送第二个角色 (once).
    /// </summary>
    public bool isUnlockRole2;

    void Awake()
    {
        self = this;
        DontDestroyOnLoad(gameObject);
    }
}
