using UnityEngine;
using DG.Tweening;

#region 通用类
public delegate void MessageEvent(Message message);
/// <summary>
/// 监听数值改变
/// </summary>
/// <param name="sender"></param>
/// <param name="newNumber"></param>
/// <param name="oldNumber"></param>
public delegate void NumberChangedEvent(object sender, object newNumber, object oldNumber);
/// <summary>
/// 监听状态改变
/// </summary>
/// <param name="sender"></param>
/// <param name="newState"></param>
/// <param name="oldState"></param>
public delegate void StateChangedEvent(object sender, EnumObjectState newState, EnumObjectState oldState);
/// <summary>
/// Touch callback: the object that raised it, one argument, and any further values.
/// </summary>
public delegate void OnTouchEventHandle(GameObject _listener, object _args, params object[] _params);
#endregion

/// <summary>
/// 广告模块PreFab位置枚举
/// </summary>
public enum PromotionPos
{
    /// <summary>
    /// NONE is 0, so an unset field reads as no placement.
    /// </summary>
    NONE = 0,
    封面,
    失败,
    胜利
}

/// <summary>
/// 广告图类型
/// </summary>
public enum PromotionType
{
    ICON = 0,
    IconOrThree = ICON,
    Banner = 1
}


/// <summary>
/// 对象状态
/// </summary>
public enum EnumObjectState
{
    /// <summary>
    /// The numeric values are explicit, so reordering these members does not change stored or
    /// compared numbers.
    /// </summary>
    None = 0, //空
    Initial = 1,   //初始化
    Loading = 2,   //装载中
    Ready = 3,     //准备中
    Disabled = 4,  //隐藏
    Closing = 5,     //正在关闭中,等关闭动画结束
};

/// <summary>
/// UI动画样式定义
/// </summary>
public enum EnumUIShowAnimStyle
{
    Normal = 0,     //直接出现

    CenterScaleBigNormal,    //中心放大

    TopToSlide,     //从上面滑下来
    DownToSlide,    //从下面滑下来
    LeftToSlide,        //从左侧滑出来
    RightToSlide,       //从右侧滑出来
}


/// <summary>
/// 触发事件类型
/// </summary>
public enum EnumTouchEventType
{
    OnClick = 0,    //按钮点击
    OnDown,         //按钮按下
    OnUp,           //按钮点击然后抬起
    OnEnter,        //光标进入
    OnExit          //光标退出
}

/// <summary>
/// 全能UI界面类型，每一种类型对应一个界面
/// </summary>
public enum EnumUIType
{
    /// <summary>
    /// None is -1 and the first screen is 1, so 0 belongs to no screen. Each member after PanelMain
    /// counts up from 1, so inserting one shifts every later value.
    /// </summary>
    None = -1,// 空
    PanelMain = 1, //主界面
    PanelLoading,//加载界面
    GamePanel,   //游戏主界面
    Top,//游戏内顶部
    Underframe,//游戏内底部
    SelectGunPanel,//选择界面
    RoleupgradePanel,//选择升级界面
    SevenDaySignInPagePanel,//七日签到界面
    ChoiceLevelPanel,//选关界面
    GoldLackPagePanel,//金币不足界面
    GunSkinPanel,//皮肤沽清
    GunStorePagePanel,//武器商店界面
    GunUpgradePanel,//武器升级
    TaskPanel,//任务界面
    TrueGunColumnPagePanel,//真武器栏目界面
    TurntablePanel,//转盘界面
    GoldAndDiamondShopPanel,//购买金币,钻石界面
    LevelModelPanel,//关卡成功失败统一界面
    AwardPagePanel,//获得奖励界面
    WinPanel,//场景胜利界面
    LostPanel,  //场景失败界面
    RelivePanel, //场景复活界面
    PanelTutorial,// 新手引导界面

    TextPanel,//简版加载界面

    m500GiftPanel,
    shihuangzheGiftPanel,
    huoliyazhiGiftPanel,
    weilaizhanshiGiftPanel,
    youlingGiftPanel,
    LuckyGiftPanel,
    AchievementPanel,//成就楼层
}


#region 脚本类型

/// <summary>
/// 角色类型
/// </summary>
public enum SelfType
{
    /// <summary>
    /// 玩家
    /// </summary>
    Player,

    /// <summary>
    /// 敌人
    /// </summary>
    Enemy,

}

/// <summary>
/// 角色类型
/// </summary>
public enum RoleType
{
    /// <summary>
    /// 玩家
    /// </summary>
    Player,

    /// <summary>
    /// 敌人
    /// </summary>
    Enemy,

}
/// <summary>
/// 游戏状态
/// </summary>
public enum GameState
{
    //逻辑状态
    Logic,
    //选择枪状态
    ChooseGun,
    //暂停状态
    Pause,
    //比赛状态
    GameRun,
    Loading,
    //成功
    Win,
    //失败
    Failed,
}
/// <summary>
/// 枪状态
/// </summary>
public enum GunState
{

    Idle,
    Shoot,
    ShowPre,
    ShowOver,
    RefreshBullet,
    ShootReady,
    changeGun,
}
/// <summary>
/// 枪类型
/// </summary>
public enum GunType
{
    AR,
    SG,
    HG,
}
/// <summary>
/// 物品id
/// </summary>
public enum ItemIdEnum
{
    /// <summary>
    /// Ids start at 1. The run up to Zuanshi1500 counts to 18, so ShopVideoJinBi = 19 keeps the
    /// same number. Members after ShopVideoZuanShi continue from 20.
    /// </summary>
    ZuanShi = 1,//钻石
    JinBi,//金币
    TiLi,//体力
    GuanKa,//关卡
    XingZhiChen,//星之尘
    AoTeShuiJing,//奥特水晶
    VIP,//vip
    Sword0_0,
    Sword0_1,
    Sword0_2,
    Sword1,
    Sword2,
    JinBi20000,//2万金币
    JinBi65000,//6.5万金币
    JinBi150000,//15万金币
    ZuanShi165,//165个钻石
    ZuanShi715,//715个钻石
    Zuanshi1500,//1500个钻石
    ShopVideoJinBi=19,//商店视频金币
    ShopVideoZuanShi=20,//
    m500libao,//幕士礼包
    juckmenlibao,//修罗礼包
    firelibao,//火力礼包
    futurelibao,//未来礼包
    ghostlibao,//幽灵礼包
    juese,//角色
    zuanshi99,//钻石 99礼包
    zuanshi4999 //钻石 4999礼包
}
/// <summary>
/// 引导种类
/// </summary>
public enum TeachEnum
{
    Start,
    Play,
    Fight,
    Slider,
    ChangeBullit,
    Back,
    GunStore,
    ARBtn,
    GoldBuy,
    UseGun,
    SelecetGunLan,
    Start2,
    Play2,
    ChangGun,
    ChoiceGun,
    UpGun
}
/// <summary>
/// 玩法种类
/// </summary>
public enum moveSwithType
{
    Move,
    Rotate,
    all
}
public enum VedioWatchPos
{
    /// <summary>
    /// Every value is set explicitly and all are negative, so they never equal the zero-based
    /// ThirdVedioWatchPos values or a level number.
    /// </summary>
    ReviveVideo = -101,
    ShopVideo = -1,
    SelectAotemanVideo = -2,
    GoldTanChuanVideo = -3,
    DiamondTanChuanVideo = -4,
    SuccessVideo = -201
}
public enum ThirdVedioWatchPos
{
    HomeEnterVideo,
    PanelMain,
    GamePause,
    PanelSelectRole,
    PanelSelectChapter,
    /// <summary>
    /// The first five members are 0 to 4, and the two result screens jump to 101 and 201.
    /// </summary>
    PanelSuccess = 101,
    PanelFailed = 201
}
//角色移动状态
public enum RoleMoveState
{
    Move,   //移动
    Stop      //停止
}
//角色停止的原因
public enum RoleStopType
{
    DoEvent,       //执行停止事件
    DoHurt,        //收到伤害
    HaveFrontEnemy,    //受到敌人影响
    DoDead      //死亡
}

public enum EnemyType
{
    NormalEnemy,    //普通敌人
    OilEnemy,       //捷豹敌人
    NurseEnemy,     //护士敌人
    ButcherEnemy,   //屠夫敌人
    Boss0,          //狱卒敌人
    /// <summary>
    /// AllEnemy is 10000 so that it stays apart from the individual types, which count up from 0.
    /// </summary>
    AllEnemy = 10000     //所有敌人
}

public enum SceneItemType
{
    Gold,       //金币
    Hp         //Hp
}

//怪物Id类型
public enum MonsterId
{
    prisoner,    //囚犯
    mummy,   //木乃伊
    elite,   //职业者
    boy,     //男孩
    FemaleZombies,   //女僵尸
    FemaleZombieII,  //女僵尸-穿着红衣服的僵尸
    Nurse,           //护士
    butcher,         //治疗师
    ConstructionWorkers,    //施工人员
    DOC,         //医生
    Boss0,       //屠夫
    Boss1,       //狱卒
    jailer,

}
///关卡类型
public enum ChapterType
{
    NormalChapter,
    BossChapter,
    PetChapter,
}
///过场类别
public enum DialogPos
{
    Top,
    up = Top,
    Down
}

///领取奖励类型区分
public enum AwardType
{
    /// <summary>
    /// Settings codes use WatchVideoGetGold and WatchVideoGetDiamond. Moving members changes the
    /// numbers that sit behind these names.
    /// </summary>
    BuyVIP,
    BuyGold,
    BuyDiamond,
    WatchVideoGetGold,      //观影获取金币
    WatchVideoGetDiamond,   //观影获取钻石
    GetGun,                  //成功通关,修复死循环 
    AwardInTurntable,        //转盘领奖
    GetSkin,        //领皮肤
    GoldAndDiam,    //金币钻石
    M500gift,       //幕士礼包
    juckmengift,    //修罗
    firegift,       //火力
    futuregift,     //未来
    ghostgift,      //幽灵
    None,
}

/// <summary>
/// 事件类型 公共部分放前面 
///          玩家事件放中间
///          怪物事件放后面
/// </summary>
public enum EventType
{
    /// <summary>
    /// 相机旋转
    /// </summary>
    CameraRotate,
    /// <summary>
    /// 后退
    /// </summary>
    MoveBack,
    /// <summary>
    /// 生成敌人
    /// </summary>
    CreatEnemy,
    /// <summary>
    /// 停止
    /// </summary>
    Stop,
    /// <summary>
    /// 恢复运动
    /// </summary>
    Relive,
    /// <summary>
    /// 换路
    /// </summary>
    Repaint = 7,
    DeltaRotate = CameraRotate,
    EnemyProduceTrigger = CreatEnemy,

}
//路方向类型
public enum RoadForwardType
{
    Normal,
    Up,
    Down,
}

//事件动画播放状态
public enum EventEnemyType
{
    Stop,       //停止动画
    ChangeState,    //动画状态切换
    Relive  //恢复动画
}
//猪脚动画状态
public enum HandState
{
    left_open_Door,
    right_open_door,
    huiquan,
    tuiKai,
    chegndi,
    zhuangBoLi,
    paLouTi,
    luoXia,
    zheYang,
}

//怪物状态
public enum EnemyState
{
    Idle,    //站立不动   
    Walk,    //站立前进
    Run,        //快速前进
    Attack, //攻击
    Skill,  //技能
    Hurt,   //受伤
    Dead,   //死亡
    ComeState,    //进入状态
    SpecialComeState,   //隐藏的特殊入场状态
    OilEnemyWalk,   //油桶敌人 移动
    OilEnemyIdle,   //油桶敌人 静止
    WakeUp, //唤醒
    Climb, //攀爬
    Roll, //滚
    Destroy,//破坏
    Provaction,//挑衅
    ComeInState,
}

//受伤类型
public enum HurtType
{
    /// <summary>
    /// Numbering starts at 1, so a default 0 is not a valid hurt type.
    /// </summary>
    HurtType0 = 1,      //正常伤害显示
    HurtType1,  //伤害1
    HurtType2,  //伤害2
    HurtType3,  //伤害3
}



public enum E_LogLevel
{
    /// <summary>
    /// Every level except NONE is a single bit, so levels can be combined into a mask and tested
    /// with bitwise AND.
    /// </summary>
    NONE = 0,
    DEBUG = 1,
    INFO = 2,
    WARNING = 4,
    ERROR = 8,
    EXCEPTION = 16,
    CRITICAL = 32
}

/// <summary>
/// 可重载资源数据接口
/// </summary>
public interface IReloadable
{
    void LoadData();
}
//物品种类
public enum GoodType
{
    Equipment,   //装备
    Goods,   //消耗物品
    Other,    //其他
}


public enum InteractContent
{
    文字对话,
    音频对话,
    同时存在
}


public enum TimeValue
{
    time,
    speed,
}
#endregion
