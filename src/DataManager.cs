/*
 * Keeps the player's saved state in public fields and reads and writes it through PlayerPrefs:
 * currency, gun ownership and levels, role levels, chapter progress, tutorial step, video-watch
 * counters and timestamps, and achievement counters. Awake runs the boot sequence: one-time
 * first-launch grants, loading stored values into fields, publishing the component through the
 * static Instance, and daily resets keyed on the day of the month. Start then fills per-gun bullet
 * counts from ConfigData, using the gun levels SetLoadData loaded. Most values come in Get/Set
 * pairs: Get refreshes a public field from PlayerPrefs, and Set writes a value back. Ad playback
 * goes through GMGSDK with result-code callbacks.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class DataManager : MonoBehaviour
{
    public bool isSwitchgunBullet;
    /// <summary>
    /// Bullet count per gun slot. Start and SetInitButNum fill it with the maximum bullets for each
    /// gun's current level, and their loops run over these 18 slots.
    /// </summary>
    public int[] playerSelectGunButtle = new int[18];

    #region 任务系统 归档要求：只保存玩家已经完成的任务，上线以后就新增成就，但是不能删除，现在6项新手任务除外

    /// <summary>
    /// Each threshold array lists ascending targets for one achievement family and becomes one
    /// entry in AchievementItems. The trailing comment gives the achievement ids its elements
    /// cover; for example, killEnemys' seven thresholds map to ids 1-7.
    /// </summary>
    private int[] killEnemys = new int[] { 100, 500, 1000, 5000, 10000, 50000, 100000 }; //累积杀死敌人数量 1-7

    private int[] headShot = new int[] { 50, 100, 500, 1000, 5000, 10000, 50000 }; //累积爆头数量 8-14

    private int[] gunCollect = new int[] { 2, 3, 5, 8, 12, 16 }; //枪械收集数量 15-20

    private int[] roleUpgrade = new int[] { 10, 20, 30 }; //角色升级 21-23

    private int[] haveMaxGun = new int[] { 8, 12, 16 }; //获得满级枪械数量 24-26

    private int[] gunUpgrade = new int[] { 2, 6, 8, 10 }; //枪械款式升级 27-30

    private int[] signDays = new int[] { 1, 3, 5, 7, 10, 15, 30 }; //签到天数 31-37

    private int[] getCoins = new int[] { 999999999, 500, 1000, 5000, 10000, 100000 }; //获得金币数量 38-43

    private int[] getDiamonds = new int[] { 999999999, 10, 50, 100, 500, 1000, 10000 }; //获得钻石数量 44-50

    private int[] turnTabel = new int[] { 5, 10, 50, 100, 500, 1000, 10000 }; //转转转次数 51-57

    private int[] chapterPass = new int[] { 1, 2, 3, 4, 5 }; //通关章节数 58-62

    private int[] SpecialCollect = new int[] { 1 }; //获得限定枪械 63-63

    private int[] diedTimes = new int[] { 1, 3, 5, 10, 50, 100, 500 }; //累积死亡次数 64-70

    private int[] buycharge = new int[] { 1 }; //累积充值次数 71-71

    private int[] buyVIP = new int[] { 1 }; //开启会员 72-72

    private int[] Boss1Kill = new int[] { 3, 5, 10, 20, 50 }; //第一个boss 累积被击杀 73-77

    private int[] Boss2Kill = new int[] { 3, 5, 10, 20, 50 }; //第二个boss 累积被击杀 78-82

    private int[] endlessWave = new int[] { 10, 15, 20, 25, 30 }; //无限模式达到波数 83-87

    private int[] watchVideo = new int[] { 5, 10, 20, 60, 100 }; //累积观看视频 88-92

    private int[] isGetLaser = new int[] { 1 }; //获得限定枪械雷神之锤 93-93

    private int[] getGunSkin = new int[] { 5, 10, 20 }; //累积获得枪械皮肤 94-96

    private int[] isGetRole = new int[] { 1 }; //解锁无敌铁拳 97-97

    /// <summary>
    /// Task records whose isFinish flags GetTaskDate and SaveTaskDate round-trip through
    /// PlayerPrefs under the key "task" + taskId.
    /// </summary>
    public List<SaveTask> task = new List<SaveTask>();
    #endregion
    /// <summary>
    /// 进游戏初始化任务系统，会读取之前已经完成任务的玩家的数据进行初始化
    /// </summary>
    public void InitachievementData()
    {
        // Appends the 22 threshold arrays in achievement-id order, so AchievementItems[0] is the
        // enemy-kill family and AchievementItems[21] is the role-unlock family. Awake calls this
        // once; the list is not cleared here, so a second call would append all 22 again.
        AchievementItems.Add(killEnemys);

        AchievementItems.Add(headShot);

        AchievementItems.Add(gunCollect);

        AchievementItems.Add(roleUpgrade);

        AchievementItems.Add(haveMaxGun); //获得满级枪械数量

        AchievementItems.Add(gunUpgrade);//枪械款式升级

        AchievementItems.Add(signDays);//签到天数

        AchievementItems.Add(getCoins);

        AchievementItems.Add(getDiamonds);

        AchievementItems.Add(turnTabel);//转转转次数

        AchievementItems.Add(chapterPass);

        AchievementItems.Add(SpecialCollect);

        AchievementItems.Add(diedTimes);

        AchievementItems.Add(buycharge);

        AchievementItems.Add(buyVIP);

        AchievementItems.Add(Boss1Kill);

        AchievementItems.Add(Boss2Kill);

        AchievementItems.Add(endlessWave);

        AchievementItems.Add(watchVideo);

        AchievementItems.Add(isGetLaser);

        AchievementItems.Add(getGunSkin);

        AchievementItems.Add(isGetRole);
    }

    public void SaveTaskDate()
    {
        // Writes 1 or 0 for each task. Tasks sharing a taskId write to the same key, so the later
        // one in the list wins.
        for (int i = 0; i < task.Count; i++)
        {

            PlayerPrefs.SetInt("task" + task[i].taskId.ToString(), task[i].isFinish ? 1 : 0);
        }

    }

    public void GetTaskDate()
    {
        for (int i = 0; i < task.Count; i++)
        {
            // A missing key reads as 0, so a task that was never saved loads as unfinished. Any
            // stored value other than 1 also counts as unfinished.
            task[i].isFinish = PlayerPrefs.GetInt("task" + task[i].taskId.ToString(), 0) == 1 ? true : false;
        }
    }

    void Start()
    {

        // Runs after Awake has loaded haveGuns through SetLoadData. Each slot's level picks the
        // config row whose bulletMaxNum fills that slot; for example, a gun at level 3 gets
        // gunConfigData[i][3].bulletMaxNum.
        for (int i = 0; i < 18; ++i)
        {
            playerSelectGunButtle[i] = ConfigData.Instance().gunConfigData[i][haveGuns[i].gunLevel].bulletMaxNum;
        }
    }

    public void SetInitButNum()
    {
        // Same refill as Start. It can be called later to reset every slot to its full bullet
        // count after gun levels change.
        for (int i = 0; i < 18; ++i)
        {
            playerSelectGunButtle[i] = ConfigData.Instance().gunConfigData[i][haveGuns[i].gunLevel].bulletMaxNum;
        }
    }

    void Awake()
    {
        //首次进入直接送钻石
        if (PlayerPrefs.GetInt("afwencmwjucvjnwu") == 0)
        {
            // A one-time flag key reads 0 on a fresh install. The spendable gold is then set to
            // 300, and the same 300 is added to the lifetime coin counter. The flag is set
            // afterwards so this grant happens only once.
            SetGoleNum(300);
            PlayerPrefs.SetInt("afwencmwjucvjnwu", 1);
            AddTotalCoins(300, 0);
        }

        // A second one-time pass caps a stored endless checkpoint at 29. For example, a stored 35
        // becomes 29, while 12 stays 12.
        if (PlayerPrefs.GetInt("afwecvcdgrqwgv34") == 0)
        {
            if (getEndlessPoint() >= 29)
            {
                SetEndlessPoint(29);
            }
            PlayerPrefs.SetInt("afwecvcdgrqwgv34", 1);
        }

        // Has to run before anything reads AchievementItems.
        InitachievementData();

        IsRestartGame = true;

        InitEverydayGetAwardCount();

        // Each read-then-write pair like this one stores the default value as a real key when none
        // existed yet.
        GetFaceBook();
        SetFaceBook();//是否分享facebook过
        // Loading and then saving writes 0 for every task that had no key, so the task keys exist
        // from here on.
        GetTaskDate();
        SaveTaskDate();
        revieveCount = 0;
        GetSevenSign();
        SetSevenSign();
        lucky = false;
        GetGoldNum();
        GetDiamondNum();
        isShopClick = true;
        isShowLanPag = true;
        // One star slot per chapter. ChapterMaxNum, 32 by default, sets the length.
        chapterStars = new int[ChapterMaxNum];
        // Instance is assigned only here. Code that reads DataManager.Instance before this Awake
        // has run sees null, and ReplaceStr and ReturnGetShopNum go through Instance.
        Instance = this;
        // Loading comes first, so SetSaveData writes back the loaded values rather than field
        // defaults. The save also recomputes the gun-count achievements.
        SetLoadData();
        SetSaveData();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        saveUnclockChapterI = GetUnclockLevelNum();
        savePassChapterI = GetPassLevelNum();

        curTurntableVideoShowCntConfig = GetWatchVideoNumInTurntable();
        curReliveVideoShowCntConfig = GetReliveWatchVideoNum();

        lastWatchTime = GetLastWatchTime();
        lastWatchTimeInTurntable = GetLastWatchTimeInTurntable();
        lastWatchTimeInRelive = GetLastWatchTimeInRelive();

        curWinVideoShowCntConfig = GetWinWatchVideoNum();
        lastWatchTimeInWin = GetLastWatchTimeInWin();

        LastWatchVideoInLevel = GetLastWatchVideoInLevel();
        // Loading and then persisting stores the default step chosen by InitData.self.isNeedGuide
        // (1 or 100) when no step was saved yet.
        GetTeacherStep();
        SetTeachStep();
        islive = false;
        isShowTopAndDown = false;

        // Snaps a saved mid-tutorial step to a restart point: below 6 restarts at 1, 6 to 8
        // resumes at 6, and anything higher becomes 100. For example, a saved 7 becomes 6 and a
        // saved 9 becomes 100. The snapped value is written back only later, by OnDisable or
        // ClossGuide.
        if (teacherStep < 6)
        {
            teacherStep = 1;
        }
        else if (teacherStep <= 8)
        {
            teacherStep = 6;
        }
        else
        {
            teacherStep = 100;
        }

        //first play game
        //玩家在今天第一次进入游戏时 统计前一天的签到情况
        //如果之前结算过任务 那么now——day会等于存储的day
        //使用task任务的id作为存储的key 把结算的时间存储起来
        if (PlayerPrefs.GetInt("firstPlaygames") == 0)
        {
            // On the very first launch, the lifetime diamond and coin counters (Achievement9,
            // Achievement8) are copied into Task4 and Task5 as the day's baseline, and today's day
            // of month is stored.
            PlayerPrefs.SetInt("today_Day", System.DateTime.Now.Day);
            PlayerPrefs.SetInt("firstPlaygames", 1);
            PlayerPrefs.SetInt("Task4", PlayerPrefs.GetInt("Achievement9"));
            PlayerPrefs.SetInt("Task5", PlayerPrefs.GetInt("Achievement8"));
            Debug.Log("adsasd" + PlayerPrefs.GetInt("Task5"));
            Debug.Log("adsasd11234" + PlayerPrefs.GetInt("Achievement8"));
        }
        else if (PlayerPrefs.GetInt("today_Day") != System.DateTime.Now.Day)
        {
            // Same baseline copy on a later launch whose day of month differs from the stored one.
            // Only the day number is compared, so a launch on the same day of a different month
            // does not reset.
            PlayerPrefs.SetInt("Task4", PlayerPrefs.GetInt("Achievement9"));
            PlayerPrefs.SetInt("Task5", PlayerPrefs.GetInt("Achievement8"));
            Debug.Log("adsasd" + PlayerPrefs.GetInt("Task5"));
            Debug.Log("adsasd123" + PlayerPrefs.GetInt("Achievement8"));
            PlayerPrefs.SetInt("today_Day", System.DateTime.Now.Day);
        }
    }

    void OnDisable()
    {
        // Persists teacherStep, including the value Awake snapped, whenever the component is
        // disabled or destroyed.
        SetTeachStep();
    }

    public string GetUID()
    {
        // A stored UserName takes priority over the SDK's user id.
        if (PlayerPrefs.GetString("UserName") != string.Empty)
        {
            return PlayerPrefs.GetString("UserName");
        }
        return GMGSDK.user.getUid();

    }

    public void ShowVideoTip(string content, Transform parent)
    {
    }

    //set the player is have score facebook or not
    public void SetFaceBook()
    {
        PlayerPrefs.SetInt("shareFacebook", shareFacebook);
    }

    //get the player is have share facebook or not
    public void GetFaceBook()
    {
        // Defaults to 0 when the key was never stored.
        shareFacebook = PlayerPrefs.GetInt("shareFacebook", 0);
    }
    /// <summary>
    /// Outcome of the latest ad attempt, set by OnVideoGiftPackgeClick.
    /// </summary>
    bool isLookSuccess = false;//the player is look video success

    public bool OnVideoGiftPackgeClick(int pos, Transform parent, System.Action callback, System.Action failueAct = null)//点击看视频得奖励 1代表monetize  2代表admob
    {
        // In the Windows editor no ad is shown. The reward callback runs at once, then failueAct
        // also runs, and the attempt is recorded as not successful.
        if (UnityEngine.Application.platform == RuntimePlatform.WindowsEditor)
        {
            callback();
            ShowVideoTip("PC上你看个机巴", parent);
            isLookSuccess = false;
            if (failueAct != null)
                failueAct();
        }
        else
        {
            // On devices the SDK reports the outcome through this delegate. Only VIDEO and
            // ADANDVIDEO push types are handled, and result codes not listed in the switch leave
            // isLookSuccess as it was.
            GMGSDK.ShowAdAndVideo(pos, delegate (bool success, PushType type, AdPlayResultCode resultCode, int cdTm)
            {
                if (type == PushType.VIDEO || type == PushType.ADANDVIDEO)
                {
                    switch (resultCode)
                    {
                        // Device cooldown: ReplaceStr fills the x placeholder in the localized
                        // VideoPlayCD text with cdTm.
                        case AdPlayResultCode.ERR_CODE_COMM_DEVICE_LIMIT:
                            ShowVideoTip(Instance.ReplaceStr(LocalizationManager.GetInstance.GetValue("VideoPlayCD"), cdTm), parent);
                            isLookSuccess = false;
                            if (failueAct != null)
                                failueAct();
                            break;
                        case AdPlayResultCode.ERR_CODE_ISVIP:
                            ShowVideoTip(LocalizationManager.GetInstance.GetValue("VipJump"), parent);
                            isLookSuccess = false;
                            if (failueAct != null)
                                failueAct();
                            break;
                        // Success is the only case that runs the reward callback. Each listed
                        // failure code instead shows a localized tip and runs failueAct when one
                        // was passed.
                        case AdPlayResultCode.ERR_CODE_SUCESSED:
                            callback();
                            isLookSuccess = true;
                            break;
                        case AdPlayResultCode.ERR_CODE_ZONE_BANLANCE:
                            ShowVideoTip(LocalizationManager.GetInstance.GetValue("PlayOtherVideo"), parent);
                            isLookSuccess = false;
                            if (failueAct != null)
                                failueAct();
                            break;
                        case AdPlayResultCode.ERR_CODE_ZONE_PLAY_MAX:
                            ShowVideoTip(LocalizationManager.GetInstance.GetValue("VideoPlayMax"), parent);
                            isLookSuccess = false;
                            if (failueAct != null)
                                failueAct();
                            break;
                        case AdPlayResultCode.ERR_CODE_USER_CLOSE:
                            ShowVideoTip(LocalizationManager.GetInstance.GetValue("VideoJump"), parent);
                            isLookSuccess = false;
                            if (failueAct != null)
                                failueAct();
                            break;
                        case AdPlayResultCode.ERR_CODE_CLOSE:
                            ShowVideoTip(LocalizationManager.GetInstance.GetValue("UnknowData"), parent);
                            isLookSuccess = false;
                            if (failueAct != null)
                                failueAct();
                            break;
                        case AdPlayResultCode.ERR_CODE_NO_ZONE:
                            ShowVideoTip(LocalizationManager.GetInstance.GetValue("NoData"), parent);
                            isLookSuccess = false;
                            if (failueAct != null)
                                failueAct();
                            break;
                    }
                }
            });
        }
        return isLookSuccess;
    }

    public void OpenScreenAdvertisement(int pos)
    {
        // Requests an ad without waiting for it. The callback does nothing except log when a VIP
        // player skips the ad.
        GMGSDK.ShowAdAndVideo(pos, delegate (bool success, PushType type, AdPlayResultCode resultCode, int id)
        {
            if (resultCode == AdPlayResultCode.ERR_CODE_ISVIP)
            {
                Debug.Log("VIP跳过广告");
            }
        });
    }

    /// <summary>
    /// //%x%x%x --> a0b0c
    /// </summary>
    /// <param name="str"></param>
    /// <param name="args"></param>
    /// <returns></returns>
    public string ReplaceStr(string str, params object[] args)
    {
        // Splits on every 'x' character and appends args[i] after the i-th piece. For example,
        // "%x%x%x" with (0, 0) splits into "%", "%", "%", "" and yields "%0%0%". Extra args are
        // ignored, pieces beyond the args are joined without a value, and any letter x in ordinary
        // text also acts as a placeholder.
        string text = string.Empty;
        string[] strArray = str.Split('x');
        for (int i = 0; i < strArray.Length; i++)
        {
            text = text + strArray[i];
            if (args.Length > i)
                text = text + args[i].ToString();
        }
        return text;
    }

    public int ReturnGetShopNum(ItemIdEnum type)
    {
        // Linear scan of PayConfigItems on the shared instance. The first entry with a matching
        // itemType wins, and 0 is returned when no entry matches.
        for (int i = 0; i < Instance.PayConfigItems.Length; i++)
        {
            if (type == Instance.PayConfigItems[i].itemType)
                return Instance.PayConfigItems[i].numGet;
        }
        return 0;
    }
    #region 加载存档相关
    public void SetLoadData()
    {
        // Role 0 defaults to level 1. Role 1 defaults to 0 and is marked owned only once a
        // positive level has been stored.
        _savePlayers[0].level = PlayerPrefs.GetInt("PlayerLevel0", 1);
        _savePlayers[1].level = PlayerPrefs.GetInt("PlayerLevel1");
        if (_savePlayers[1].level > 0)
        {
            _savePlayers[1].IsHave = true;
        }
        // Creates any missing SaveGunProperty so every slot of haveGuns is non-null before its
        // fields are assigned.
        for (int i = 0; i < haveGuns.Length; i++)
        {
            if (haveGuns[i] == null)
            {
                haveGuns[i] = new SaveGunProperty();
            }
            // Gun 0 defaults to owned and in use, so a fresh save has one usable weapon; other
            // guns default to neither. Every gun defaults to level 1 and skin index 0.
            if (i == 0)
            {
                haveGuns[i].isHave = PlayerPrefs.GetInt("SaveGunI" + i.ToString() + "IsHave", 1) == 1 ? true : false;
                haveGuns[i].isUse = PlayerPrefs.GetInt("SaveGunI" + i.ToString() + "isUse", 1) == 1 ? true : false;
            }
            else
            {
                haveGuns[i].isHave = PlayerPrefs.GetInt("SaveGunI" + i.ToString() + "IsHave") == 1 ? true : false;
                haveGuns[i].isUse = PlayerPrefs.GetInt("SaveGunI" + i.ToString() + "isUse") == 1 ? true : false;
            }
            haveGuns[i].gunLevel = PlayerPrefs.GetInt("SaveGunI" + i.ToString() + "Level", 1);
            haveGuns[i].mateIndex = PlayerPrefs.GetInt("SaveGunI" + i.ToString() + "mateIndex", 0);
        }

        // Skills load only into the RoleIndex player, from keys that carry no role in their name.
        for (int i = 0; i < _savePlayers[RoleIndex].saveSkills.Length; i++)
        {
            _savePlayers[RoleIndex].saveSkills[i] = PlayerPrefs.GetInt("SaveSkillI" + i.ToString(), 0);
        }
        // Both roles read the same two selection keys and so load identical selections. The second
        // slot defaults to -1.
        _savePlayers[0].selectGunIs[0] = PlayerPrefs.GetInt("SaveSelectGunIs0", 0);
        _savePlayers[0].selectGunIs[1] = PlayerPrefs.GetInt("SaveSelectGunIs1", -1);

        _savePlayers[1].selectGunIs[0] = PlayerPrefs.GetInt("SaveSelectGunIs0", 0);
        _savePlayers[1].selectGunIs[1] = PlayerPrefs.GetInt("SaveSelectGunIs1", -1);
    }

    public void SetSaveData()
    {
        int haveSum = 0;
        int maxLevelSum = 0;
        string str = "PlayerLevel" + RoleIndex.ToString();
        // Only the current role's level is written. The other role's stored level is left
        // untouched.
        PlayerPrefs.SetInt(str, _savePlayers[RoleIndex].level);
        // Besides saving each gun, this loop counts owned guns into Achievement3 and guns at level
        // 10 or higher into Achievement5. For example, three owned guns, one of them at level 10,
        // store 3 and 1.
        for (int i = 0; i < haveGuns.Length; i++)
        {
            PlayerPrefs.SetInt("SaveGunI" + i.ToString() + "Level", haveGuns[i].gunLevel);
            PlayerPrefs.SetInt("SaveGunI" + i.ToString() + "mateIndex", haveGuns[i].mateIndex);
            PlayerPrefs.SetInt("SaveGunI" + i.ToString() + "IsHave", haveGuns[i].isHave ? 1 : 0);
            PlayerPrefs.SetInt("SaveGunI" + i.ToString() + "isUse", haveGuns[i].isUse ? 1 : 0);
            // The counts come from the keys just written, so they match the saved state rather
            // than any earlier value.
            if (PlayerPrefs.GetInt("SaveGunI" + i.ToString() + "IsHave") == 1)
            {
                haveSum++;
            }

            if (PlayerPrefs.GetInt("SaveGunI" + i.ToString() + "Level") >= 10)
            {
                maxLevelSum++;
            }
        }
        PlayerPrefs.SetInt("Achievement3", haveSum);
        PlayerPrefs.SetInt("Achievement5", maxLevelSum);
        for (int i = 0; i < _savePlayers[RoleIndex].saveSkills.Length; i++)
        {
            PlayerPrefs.SetInt("SaveSkillI" + i.ToString(), _savePlayers[RoleIndex].saveSkills[i]);
        }

        for (int i = 0; i < _savePlayers[RoleIndex].selectGunIs.Length; i++)
        {
            PlayerPrefs.SetInt("SaveSelectGunIs" + i.ToString(), _savePlayers[0].selectGunIs[i]);
            PlayerPrefs.SetInt("SaveSelectGunIs" + i.ToString(), _savePlayers[1].selectGunIs[i]);
        }

    }

    public void SetClearSave()
    {
        // Writes fresh-save defaults for the current role's level, every gun and the gun
        // selection, matching the defaults SetLoadData uses. Skills are rewritten from memory
        // rather than zeroed. In-memory fields stay as they are until SetLoadData runs again.
        string str = "PlayerLevel" + RoleIndex.ToString();
        PlayerPrefs.SetInt(str, 1);
        for (int i = 0; i < haveGuns.Length; i++)
        {
            PlayerPrefs.SetInt("SaveGunI" + i.ToString() + "Level", 1);
            PlayerPrefs.SetInt("SaveGunI" + i.ToString() + "mateIndex", 0);
            if (i == 0)
            {
                PlayerPrefs.SetInt("SaveGunI" + i.ToString() + "IsHave", 1);
                PlayerPrefs.SetInt("SaveGunI" + i.ToString() + "isUse", 1);
            }
            else
            {
                PlayerPrefs.SetInt("SaveGunI" + i.ToString() + "IsHave", 0);
                PlayerPrefs.SetInt("SaveGunI" + i.ToString() + "isUse", 0);
            }

        }
        for (int i = 0; i < _savePlayers[RoleIndex].saveSkills.Length; i++)
        {
            PlayerPrefs.SetInt("SaveSkillI" + i.ToString(), _savePlayers[RoleIndex].saveSkills[i]);
        }

        PlayerPrefs.SetInt("SaveSelectGunIs0", 0);
        PlayerPrefs.SetInt("SaveSelectGunIs1", -1);
    }

    //存储解锁关卡的数量
    public void SetUnclockLevelNum(int index = 0)
    {
        PlayerPrefs.SetInt("saveUnclockChapterI", index);
    }

    public int GetUnclockLevelNum()
    {
        // With InitData.self.isUnclockEveryLeve set and nothing stored, the default is 31;
        // otherwise it is 0. A stored value wins in both cases.
        if (InitData.self.isUnclockEveryLeve)
        {
            saveUnclockChapterI = PlayerPrefs.GetInt("saveUnclockChapterI", 31);
        }
        else
        {
            saveUnclockChapterI = PlayerPrefs.GetInt("saveUnclockChapterI", 0);
        }
        return saveUnclockChapterI;
    }
    public void SetPassLevelNum(int index = 0)
    {
        PlayerPrefs.SetInt("savePassChapterI", index);
    }

    public int GetPassLevelNum()
    {
        // Same rule as the unlock count, but the default without isUnclockEveryLeve is -1 instead
        // of 0.
        if (InitData.self.isUnclockEveryLeve)
        {
            savePassChapterI = PlayerPrefs.GetInt("savePassChapterI", 31);
        }
        else
        {
            savePassChapterI = PlayerPrefs.GetInt("savePassChapterI", -1);
        }
        return savePassChapterI;
    }


    public void SetRoleLV(int index)
    {
        string str = "PlayerLevel" + RoleIndex.ToString();
        PlayerPrefs.SetInt(str, index);
    }

    public int GetRoleLv()
    {
        string str = "PlayerLevel" + RoleIndex.ToString();
        // A missing key reads 0 here, whereas SetLoadData defaults role 0 to level 1.
        _savePlayers[RoleIndex].level = PlayerPrefs.GetInt(str);
        return _savePlayers[RoleIndex].level;
    }

    /// <summary>
    /// Writes PlayerPrefs only. goldNum is refreshed only when GetGoldNum is called.
    /// </summary>
    public void SetGoleNum(int number)
    {
        PlayerPrefs.SetInt("GoldNum", number);
    }

    public int GetGoldNum()
    {
        goldNum = PlayerPrefs.GetInt("GoldNum", 0);
        return goldNum;
    }

    public void SetDiamondNum(int number)
    {
        PlayerPrefs.SetInt("DiamondNum", number);
    }

    public int GetDiamondNum()
    {
        diamondNum = PlayerPrefs.GetInt("DiamondNum", 0);
        return diamondNum;
    }

    public void SetWatchNum(int number)
    {
        PlayerPrefs.SetInt("WatchNum", number);
    }

    public void AddTotalCoins(int addCoin, int addDiamond)
    {
        // Lifetime earned totals, kept apart from the spendable balances. Awake copies
        // Achievement9 into Task4 and Achievement8 into Task5 as each day's baseline.
        PlayerPrefs.SetInt("Achievement8", PlayerPrefs.GetInt("Achievement8") + addCoin);
        PlayerPrefs.SetInt("Achievement9", PlayerPrefs.GetInt("Achievement9") + addDiamond);
    }

    public void SetWatchVideoNumInTurntable(int number)
    {
        PlayerPrefs.SetInt("TurntableVideoShowCntConfig", number);
    }

    public int GetWatchVideoNumInTurntable()
    {
        // A missing key reads 0. Each getter of this kind also refreshes its matching public field
        // before returning it.
        curTurntableVideoShowCntConfig = PlayerPrefs.GetInt("TurntableVideoShowCntConfig");
        return curTurntableVideoShowCntConfig;
    }


    public void SetReliveWatchVideoNum(int number)
    {
        PlayerPrefs.SetInt("curReliveVideoShowCntConfig", number);
    }

    public int GetReliveWatchVideoNum()
    {
        curReliveVideoShowCntConfig = PlayerPrefs.GetInt("curReliveVideoShowCntConfig");
        return curReliveVideoShowCntConfig;
    }

    public void SetWinWatchVideoNum(int number)
    {
        PlayerPrefs.SetInt("curWinVideoShowCntConfig", number);
    }

    public int GetWinWatchVideoNum()
    {
        curWinVideoShowCntConfig = PlayerPrefs.GetInt("curWinVideoShowCntConfig");
        return curWinVideoShowCntConfig;
    }

    public void SetLastWatchTimeInWin(string time)
    {
        PlayerPrefs.SetString("lastWatchTimeInWin", time);
    }

    public string GetLastWatchTimeInWin()
    {
        // Timestamp strings default to "0" when absent, here and in the other last-watch getters.
        lastWatchTimeInWin = PlayerPrefs.GetString("lastWatchTimeInWin", "0");
        return lastWatchTimeInWin;
    }

    public void SetLastWatchTimeInRelive(string time)
    {
        PlayerPrefs.SetString("lastWatchTimeInRelive", time);
    }

    public string GetLastWatchTimeInRelive()
    {
        lastWatchTimeInRelive = PlayerPrefs.GetString("lastWatchTimeInRelive", "0");
        return lastWatchTimeInRelive;
    }

    public void SetLastWatchTime(string time)
    {
        PlayerPrefs.SetString("lastWatchTime", time);
    }

    public string GetLastWatchTime()
    {
        lastWatchTime = PlayerPrefs.GetString("lastWatchTime", "0");
        return lastWatchTime;
    }


    public void SetLastWatchVideoInLevel(string time)
    {
        PlayerPrefs.SetString("LastWatchVideoInLevel", time);
    }

    public string GetLastWatchVideoInLevel()
    {
        LastWatchVideoInLevel = PlayerPrefs.GetString("LastWatchVideoInLevel", "0");
        return LastWatchVideoInLevel;
    }

    public void SetLastWatchTimeInTurntable(string time)
    {
        PlayerPrefs.SetString("lastWatchTimeInTurntable", time);
    }

    public string GetLastWatchTimeInTurntable()
    {
        lastWatchTimeInTurntable = PlayerPrefs.GetString("lastWatchTimeInTurntable", "0");
        return lastWatchTimeInTurntable;
    }

    public void JudgeTimeSurpassOneDayInWatchVideo(long longTime, ref int cur)
    {
        // Resets cur to 0 when more than one day has passed since longTime. 864000000000 ticks at
        // 100 ns each is exactly 24 hours, and the comparison is strict, so exactly 24 hours does
        // not reset. A longTime of 0 resets on any current date.
        long ticks = System.DateTime.Now.Ticks;
        if (ticks - longTime > 864000000000)
        {
            cur = 0;
        }
    }

    #endregion
    //open the teach ui
    public void OpenGuide(TeachStep teachStep)
    {
        // Opens the tutorial panel first so GetUIObject can find it, then starts the given step on
        // it.
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTutorial);

        Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTutorial).GetComponent<PanelTutorial>().SetStartTeach(teachStep);
        return;
    }
    //close the teach ui
    public void ClossGuide()
    {
        // Does nothing when the tutorial panel is not open. Otherwise it ends the step, advances
        // teacherStep by one, saves it, and reloads the value just saved.
        if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTutorial) == null)
        {
            return;
        }
        Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTutorial).GetComponent<PanelTutorial>().SetEndTeach();
        teacherStep++;
        SetTeachStep();
        GetTeacherStep();
    }

    public void SetTeachStep()
    {
        PlayerPrefs.SetInt("teacherStep", teacherStep);
    }

    public void GetTeacherStep()
    {
        // The default when nothing is stored is 1 with isNeedGuide set, otherwise 100. Awake's
        // snapping then keeps 100 as 100.
        if (InitData.self.isNeedGuide)
        {
            teacherStep = PlayerPrefs.GetInt("teacherStep", 1);
        }
        else
        {
            teacherStep = PlayerPrefs.GetInt("teacherStep", 100);
        }
    }

    public int GetSevenSign()
    {
        // Defaults to 0 when never stored.
        isShowSevenSign = PlayerPrefs.GetInt("isShowSevenSign", 0);
        return isShowSevenSign;
    }

    public void SetSevenSign()
    {
        PlayerPrefs.SetInt("isShowSevenSign", isShowSevenSign);
    }
    private void InitEverydayGetAwardCount()
    {
        // The first launch stores today's day of month and sets rewardAddTimes to 2. On a later
        // launch on a different day, WatchVideoGetAwardCount resets to 0 and rewardAddTimes back
        // to 2. On the first launch the day check below matches, so nothing more happens.
        if (PlayerPrefs.GetInt("ISFIRSTGAME") == 0)
        {
            PlayerPrefs.SetInt("ISFIRSTGAME", 1);
            PlayerPrefs.SetInt("Today", System.DateTime.Now.Date.Day);
            PlayerPrefs.SetInt("rewardAddTimes", 2);
        }

        if (PlayerPrefs.GetInt("Today") != System.DateTime.Now.Date.Day)
        {
            PlayerPrefs.SetInt("Today", System.DateTime.Now.Date.Day);
            PlayerPrefs.SetInt("WatchVideoGetAwardCount", 0);
            PlayerPrefs.SetInt("rewardAddTimes", 2);
        }
    }


    #region 大结局值  服务器用(取出值)
    public int getEndlessPoint()
    {
        // A missing key reads 0. Awake caps this value at 29 once.
        return PlayerPrefs.GetInt("EndlessCheckPoint");
    }
    public void SetEndlessPoint(int lv)
    {
        PlayerPrefs.SetInt("EndlessCheckPoint", lv);
    }
    #endregion
    #region 前一轮分数  服务器用(取出值)
    public int getberforeEndlessPoint()
    {
        return PlayerPrefs.GetInt("berforeRank");
    }
    public void SetberforeEndlessPoint(int lv)
    {
        PlayerPrefs.SetInt("berforeRank", lv);
    }
    #endregion



    /// <summary>
    /// Per-role save slot. selectGunIs and saveSkills hold two entries each, which sets how many
    /// items the save and load loops cover.
    /// </summary>
    [System.Serializable]
    public class SavePlayer
    {
        public bool IsHave = false;
        public int level;
        public int gunLan;
        public int[] selectGunIs = new int[2];
        public int[] saveSkills = new int[2];
    }
    /// <summary>
    /// Per-gun record. SetLoadData and SetSaveData persist only gunLevel, isHave, isUse and
    /// mateIndex; the other fields are not saved by this class.
    /// </summary>
    [System.Serializable]
    public class SaveGunProperty
    {
        public int gunId;
        public int gunLevel;
        public bool isHave;
        public bool isUse;
        public Material[] gunMaterial;
        //枪械的材质球
        public Material[] gunMaterialUI;
        //枪械皮肤
        public int mateIndex;
        public bool isShowAimpoint;
        public float aimTime;
        public Sprite gunName;
    }
    /// <summary>
    /// Only isFinish is persisted by SaveTaskDate and GetTaskDate; taskId forms the key and award
    /// is not stored.
    /// </summary>
    [System.Serializable]
    public class SaveTask
    {
        public int taskId;
        public bool isFinish;
        public int award;
    }

    public Texture gunSkin;

    /// <summary>
    /// Assigned in Awake.
    /// </summary>
    public static DataManager Instance;
    public int gunMaxLevel = 0;
    //默认保存的数量
    public int saveUnclockChapterI = 0;//save the data number
    public int savePassChapterI = 0;

    public int goldNum = 0;
    public int diamondNum = 0;
    public bool isShowLanPag;
    public int isShowSevenSign = 0;
    public bool lucky = false;
    /// <summary>
    /// Kept out of Unity serialization. Awake allocates it with ChapterMaxNum entries.
    /// </summary>
    [System.NonSerialized]
    public int[] chapterStars;//表示每个关卡获得的星星数量

    public int curPlayerI = 0;//现在玩家角色的索引
    public int curSelectChapterI;//当前选择的关卡
    public int[] curSelectGunI;//现在已经选择的武器 可以不用保存到本地
    public bool isClearData = false;
    [System.NonSerialized]
    public int goldAndDiamond = 0;

    public bool isPaying = false;
    public PayConfig[] PayConfigItems;

    public AwardType awardtype;

    public bool isShopClick = false;

    public int awardNum = 0;
    public int awardNum2 = 0;

    public int curLevelPart = 0;

    public int gunsp = 0;

    [Tooltip("商城界面看视频次数")]
    public int ShopVideoShowCntConfig;
    [Tooltip("转盘界面看视频次数")]
    public int TurntableVideoShowCntConfig;

    [Tooltip("复活界面看视频次数")]
    public int ReliveVideoShowCntConfig;

    [Tooltip("胜利界面看视频次数")]
    public int WinVideoShowCntConfig;

    [System.NonSerialized]
    public int curShopJinBiVideoCnt;//商城界面金币已经看了多少次
    [System.NonSerialized]
    public int curShopZuanShiVideoCnt;//转盘界面钻石已经看了多少次
    public int curWatchVideoInUnderfram;//本局游戏已经看了多少次视频
    public int curTurntableVideoShowCntConfig;//转盘界面已经看了多少次
    public int curReliveVideoShowCntConfig;//复活界面已经看了多少次

    public int curWinVideoShowCntConfig;//胜利界面已经看了多少次

    public bool IsHaveGamePabel = false; // 表示无限模式多余界面
    public bool IsRestartGame = true; // 表示无限模式多余界面

    public int HeadKillNum = 0;
    public int nomoreKillNum = 0;
    public int score;
    public int headKillScor = 0;
    public bool islive = false;
    public bool isVip = false;
    public Text tetx;
    public int shareFacebook = 0;
    #region 无限模式
    public bool IsEndlessPoint = false;
    //角色索引
    public int RoleIndex = 0;
    //无限模式选择人物
    public int CurSlectEndlessPoint = 0;
    #endregion
    #region 切换到新需求，广告系统一旦关闭，则买的枪无法使用，玩家可以重新购买，美术资源添加进去
    /// <summary>
    /// Two role slots. SetLoadData fills both, while SetSaveData saves the level and skills of the
    /// RoleIndex slot only.
    /// </summary>
    public SavePlayer[] _savePlayers = new SavePlayer[]
    {
        new SavePlayer(),
        new SavePlayer()
    };
    public List<int[]> AchievementItems = new List<int[]>();
    #endregion

    #region 与原逻辑兼容 
    //所有枪械的属性
    public SaveGunProperty[] haveGuns = new SaveGunProperty[13];
    #endregion

    /// <summary>
    /// Sets the length of chapterStars in Awake, so changing it in the Inspector changes how many
    /// chapters get star slots.
    /// </summary>
    public int ChapterMaxNum = 32;


    // 管理UI层
    public List<EnumUIType> uiPanels = new List<EnumUIType>();
    public bool isSevendayClose = true;                // 是否关闭七天签到
    public List<GameObject> EnemyScrenPos = new List<GameObject>(); // 存放活着的敌人位置 用于炸弹计算半径

    public int ADPos = 0;

    #region 看视频广告限制
    public string lastWatchTime;//记录上次看视频事件
    public string lastWatchTimeInTurntable;//记录上次转盘看视频事件
    public string lastWatchTimeInRelive;//记录上次复活界面看视频事件
    public string lastWatchTimeInWin;//记录上次胜利界面看视频事件
    public string LastWatchVideoInLevel;//记录上次关卡中事件
    #endregion
    #region 新手引导
    /// <summary>
    /// Awake normalizes the loaded value to 1, 6 or 100, and ClossGuide advances it by one.
    /// </summary>
    public int teacherStep;//0 为购买新枪 1为 selectGun界面
    public bool isShowGuide;
    public bool isShowTopAndDown;// 在新手过程中 添加黑场和退出按钮

    #endregion

    public int WatchVideoGetAwardCount = 1; // 看点击事件广告记数器
    public int revieveCount = 0; // 记录复活次数  用于记录并修改失败UI上枪的位置
}
