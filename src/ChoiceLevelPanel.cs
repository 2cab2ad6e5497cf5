using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class ChoiceLevelPanel : MonoBehaviour {//选择关卡

    /// <summary>
    /// Set to the current instance in Awake, so other code can reach the panel while it exists.
    /// </summary>
    public static ChoiceLevelPanel intance;
    /// <summary>
    /// 奖励关次数
    /// </summary>
    [CNNameAttribute("广告增加奖励关次数")]
    public Text AddrewardTimes;

    /// <summary>
    /// 奖励关增加按钮
    /// </summary>
    [CNNameAttribute("奖励关增加按钮")]
    public Button AddrewatdTimesBtn;
    

    /// <summary>
    /// 返回按钮
    /// </summary>
    public Button backBtn;

    /// <summary>
    /// 开始游戏按钮
    /// </summary>
    public Button playgameBtn;

    /// <summary>
    /// 左边按钮
    /// </summary>
    public Button leftBtn;
    /// <summary>
    /// 右边按钮
    /// </summary>
    public Button rightBtn;

    /// <summary>
    /// 章节按钮组
    /// </summary>
    public Button[] chapterBtns;
    
    /// <summary>
    /// 当前可选关卡数量
    /// </summary>
    private int curUnclockLevelNum;

    /// <summary>
    /// 当前已通关卡数量
    /// </summary>
    private int curPassLevelNum;
    
    /// <summary>
    /// 当前部分
    /// </summary>
    private int part;

    /// <summary>
    /// 测试用 cheat
    /// </summary>
    public bool isClearData;
    //部分信息
    public Text partInfo;
    //枪图片
    public Image gunImg;
    //枪名称
    public Image gunName;
    //枪等级
    public Text gunLv;
    //新手引导
    public TeachStep teachStep;

    /// <summary>
    /// 升级按钮
    /// </summary>
    public Button upgrade;
    //继续按钮 
    public Button proceed;
    //退出按钮
    public Button exit;
    //警告框
    public GameObject wanning;

    //升级按钮1
    public Button Upgrade1;
    //升级按钮2
    public Button Upgrade2;
    //枪等级文本1
    public Text gun1LVText;
    //枪等级文本2
    public Text gun2LVText;
    //枪名称 图标1
    public Image gun1NameImg;
    //枪名称 图标2
    public Image gun2NameImg;
    //警告感叹号1
    public Image jingao1Img;
    //警告感叹号2
    public Image jingao2Img;
    //枪1
    public GameObject gun1;
    //枪2
    public GameObject gun2;

    /// <summary>
    /// Shown instead of starting the reward level once WatchVideoGetAwardCount is 1 or more; it
    /// leads to AddRewardTimes.
    /// </summary>
    public GameObject watchVideoPanel;
    //指示器
    public GameObject[] indexObjs;
    
    //关卡界面
    public GameObject OrdinaryP;
    /// <summary>
    /// RewardP, EndlessP and OrdinaryP are the three tab pages; each view switch turns exactly one
    /// of them on.
    /// </summary>
    public GameObject RewardP;
    public GameObject EndlessP;
    //当前选择的章节
    public Text CurChapter;
    /// <summary>
    /// 无尽章节
    /// </summary>
    [CNNameAttribute("无尽关卡")]
    public Text Endlesslevel;
    //锁定章节检查点
    public GameObject[] LockChenkPoint;

    //无尽关卡锁
    public GameObject[] Endlesslock;
    //当前枪1索引
    private int gunIndex1;
    //当前枪2索引
    private int gunIndex2;
    //当前枪1精灵
    private Sprite gun1sp;
    //当前枪2精灵
    private Sprite gun2sp;
    /// <summary>
    /// 任务红点
    /// </summary>
    [CNNameAttribute("任务红点")]
    public GameObject RedPoint;
    /// <summary>
    /// 排行红点
    /// </summary>
    public GameObject RankingP;
    //获取时间
    private DateTime time;
    //枪文本
    public Text levelweapons;
    //你剩余多少机会
    public Text opportunity;
    //检查点文本
    public Text Checkpointinformation;
    //最低奖励文本
    public Text minimumAward;
    //无尽挑战每个关需求等级
    [CNNameAttribute("无尽关波次对应枪支等级")]
    public int[] endlessGunNeedLv;
    //关卡界面 五张图片
    public GameObject[] ordinaryImage;
    //无尽界面 五张图片
    public GameObject[] endlessImage;
    //奖励界面 五张图片
    public GameObject[] rewardImage;

    //判断点击时间
    public bool isClick;
    //倒计时
    public float disappearTime;
    //当前选中关卡数
    public int CurSelectPoint;
    //当前的总关卡数
    public Text curCha_TotalPointNum;
    //当前关卡位数
    public Text Curcha_curPoint;
    //当前默认显示章节和点击左三右三章节后设置的章节
    public int curPart;

    //关卡区域
    public GameObject[] parts;
    //章节区域
    public GameObject[] FiveImagePos;

    //每张图片的关卡数
    public int[] everyChaPoints=new int[] { 6, 7, 6, 7, 6 };
    //每个章节开始的下标
    public int[] ChaFirstPoint = new int[] { 0, 6, 13, 19, 26 };
    //每个章节解锁情况
    public bool[] Isunlock = new bool[] { true, false, false, false, false };


    //任务
    public int[] TodayTask = new int[] { -1, -1, -1, -1, -1 };
    /// <summary>
    /// Target values for daily task type 0, saved as "Task1Num"; the index drawn into it is kept in
    /// TaskOfrandomNum[0].
    /// </summary>
    public int[] Mission1Number = new int[] { 10, 20, 50, 100 };
    /// <summary>
    /// The following tables serve task types 3, 4, 5, 9 and 10 in that order, saved as Task4Num,
    /// Task5Num, Task6Num, Task10Num and Task11Num.
    /// </summary>
    public int[] Mission4Number = new int[] { 5, 10, 20 };
    public int[] Mission5Number = new int[] { 500, 1000, 5000 };
    public int[] Mission6Number = new int[] { 3, 5 };
    public int[] Mission10Number = new int[] { 10, 20, 50 };
    public int[] Mission11Number = new int[] { 1, 2, 3 };
    /// <summary>
    /// One drawn tier index per variable-target task, ordered by task ids 1, 4, 5, 6, 10, 11;
    /// TaskData rebuilds it from PlayerPrefs on every call.
    /// </summary>
    public int[] TaskOfrandomNum = new int[6];
    /// <summary>
    /// Daily-task panel that DailyTaskClick opens.
    /// </summary>
    public GameObject TASKPPPl;
    private int[] chapterselect = new int[4];
    /// <summary>
    /// Reads progress and locks or unlocks chapter pages and mode entries before Start builds the
    /// visible state; Start relies on curUnclockLevelNum, curPassLevelNum and part being set here.
    /// </summary>
    private void Awake()
    {
        intance=this;
        // The endless selector starts at the highest endless point reached; EndlessRight never
        // moves past this value.
        DataManager.Instance.CurSlectEndlessPoint = DataManager.Instance.getEndlessPoint();
        // A missing key reads as 0, so the counter shows "0" before any ad reward exists.
        AddrewardTimes.text = PlayerPrefs.GetInt("rewardAddTimes").ToString();
        // Index of the highest unlocked level; it is used directly as an index into chapterBtns,
        // so the array must have at least curUnclockLevelNum + 1 entries.
        curUnclockLevelNum = DataManager.Instance.GetUnclockLevelNum();
        // The chapter shown first is the one that holds the highest unlocked level, taken from
        // that button's LevelInfo.
        part = chapterBtns[curUnclockLevelNum].GetComponent<LevelInfo>().part;
        DataManager.Instance.curLevelPart = part;
        curPassLevelNum = DataManager.Instance.GetPassLevelNum();
        // The thresholds 5, 12, 18 and 25 are the last indices of chapters 0–3, so passing one
        // means the next chapter's first level is unlocked. Example: curUnclockLevelNum = 13
        // clears lock overlays 0 and 1 and sets Isunlock[1] and Isunlock[2], while chapters 3 and
        // 4 stay locked.
        if (curUnclockLevelNum>5) 
        {
            LockChenkPoint[0].SetActive(false);
            Isunlock[1] = true;
        }
        if (curUnclockLevelNum>12)
        {
            LockChenkPoint[1].SetActive(false);
            Isunlock[2] = true;
        }
        if (curUnclockLevelNum>18)
        {
            LockChenkPoint[2].SetActive(false);
            Isunlock[3] = true;
        }
        if (curUnclockLevelNum>25)
        {
            LockChenkPoint[3].SetActive(false);
            Isunlock[4] = true;
        }

        // Endless entries 1–4 open together once level index 6, the first level of the second
        // chapter, is unlocked. Entry 0 is not touched here. The Button sits on each image's
        // parent object.
        if (curUnclockLevelNum < 6)
        {
            Endlesslock[0].SetActive(true);
            Endlesslock[1].SetActive(true);
            Endlesslock[2].SetActive(true);
            Endlesslock[3].SetActive(true);
            endlessImage[1].transform.parent.GetComponent<Button>().enabled = false;
            endlessImage[2].transform.parent.GetComponent<Button>().enabled = false;
            endlessImage[3].transform.parent.GetComponent<Button>().enabled = false;
            endlessImage[4].transform.parent.GetComponent<Button>().enabled = false;
        }
        else
        {
            Endlesslock[0].SetActive(false);
            Endlesslock[1].SetActive(false);
            Endlesslock[2].SetActive(false);
            Endlesslock[3].SetActive(false);
            endlessImage[1].transform.parent.GetComponent<Button>().enabled = true;
            endlessImage[2].transform.parent.GetComponent<Button>().enabled = true;
            endlessImage[3].transform.parent.GetComponent<Button>().enabled = true;
            endlessImage[4].transform.parent.GetComponent<Button>().enabled = true;
        }
        // Reward and ordinary entries of each later chapter stay disabled until that chapter's
        // first level (index 6, 13, 19 or 26) is unlocked.
        if (curUnclockLevelNum < 6)
        {
            rewardImage[1].transform.parent.GetComponent<Button>().enabled = false;
            ordinaryImage[1].transform.parent.GetComponent<Button>().enabled = false;
        }
        if (curUnclockLevelNum < 13)
        {
            rewardImage[2].transform.parent.GetComponent<Button>().enabled = false;
            ordinaryImage[2].transform.parent.GetComponent<Button>().enabled = false;
        }
        if (curUnclockLevelNum < 19)
        {
            rewardImage[3].transform.parent.GetComponent<Button>().enabled = false;
            ordinaryImage[3].transform.parent.GetComponent<Button>().enabled = false;
        }
        if (curUnclockLevelNum < 26)
        {
            rewardImage[4].transform.parent.GetComponent<Button>().enabled = false;
            ordinaryImage[4].transform.parent.GetComponent<Button>().enabled = false;
        }
    }
    public void ShowAwardBtn() {
        // The add button is visible only while ad-granted reward runs remain; 0 or a missing key
        // hides it.
        AddrewatdTimesBtn.gameObject.SetActive(PlayerPrefs.GetInt("rewardAddTimes") > 0);
    }


    private void ResetTask()
    {
        // Clears progress, completion and claim flags for all twelve tasks (Task1..Task12,
        // Task1Done..Task12Done, tasklingqu1..tasklingqu12).
        for (int i = 0; i < 12; i++)
        {
            string task = "Task" + (i + 1).ToString();
            string tasklingqu = "tasklingqu" + (1 + i).ToString();
            string taskdone = "Task" + (i + 1).ToString() + "Done";
            PlayerPrefs.SetInt(task, 0);
            PlayerPrefs.SetInt(tasklingqu, 0);
            PlayerPrefs.SetInt(taskdone, 0);
        }
    }
    /// <summary>
    /// 获得时取这些数据
    /// </summary>
    public void TaskData()
    {
        // Only the day of the month is stored and compared. On first launch the key reads 0, which
        // never equals a day of 1–31, so tasks are generated at once.
        if (PlayerPrefs.GetInt("TaskDay") != DateTime.Now.Day)
        {
            PlayerPrefs.SetInt("TaskDay", DateTime.Now.Day);
            ResetTask();
            //产生五个新任务
            for (int i = 0; i < 5; i++)
            {
                //生成0-10之间随机任务
                int number = UnityEngine.Random.Range(0, 11);
                // Rejection sampling: slot i is retried (i--) while the drawn type 0–10 is already
                // in TodayTask, which yields five distinct types out of eleven. The -1 defaults
                // cannot collide with a draw.
                int x = 0;
                for (; x < 5; x++)
                {
                    if (number == TodayTask[x])
                        break;
                }
                if (x >= 5)
                {
                    TodayTask[i] = number;
                }
                else
                {
                    i--;
                }
            }
            //将生成的任务赋值给不同的任务栏
            for (int j = 0; j < 5; j++)
            {
                // Slot j stores a task type n; that task's progress key is "Task{n+1}", which is
                // how judgeRedPoint maps slots to keys.
                string dailytask = "DailyTask" + (j + 1).ToString();
                PlayerPrefs.SetInt(dailytask, TodayTask[j]);
                //根据这些数字确定数值
                switch (PlayerPrefs.GetInt(dailytask))
                {
                    // Only types 0, 3, 4, 5, 9 and 10 get a drawn target; the others complete on
                    // any progress in taskdone. Example: rand = 2 stores Mission1Number[2] = 50 as
                    // Task1Num.
                    case 0:
                        {
                            int Task1Number;
                            //从10，20，50，100中随机寻找
                            int rand = UnityEngine.Random.Range(0, 4);
                            TaskOfrandomNum[0] = rand;
                            Task1Number = Mission1Number[rand];
                            PlayerPrefs.SetInt("Task1Num", Task1Number);
                        }
                        break;
                    case 3:
                        {
                            int Task4Number;
                            //从5，10，20中随机寻找
                            int rand = UnityEngine.Random.Range(0, 3);
                            TaskOfrandomNum[1] = rand;
                            Task4Number = Mission4Number[rand];
                            PlayerPrefs.SetInt("Task4Num", Task4Number);
                        }
                        break;
                    case 4:
                        {
                            int Task5Number;
                            //从500,1000,5000中随机寻找
                            int rand = UnityEngine.Random.Range(0, 3);
                            Task5Number = Mission5Number[rand];
                            TaskOfrandomNum[2] = rand;
                            PlayerPrefs.SetInt("Task5Num", Task5Number);
                        }
                        break;
                    case 5:
                        {
                            //从3,5中随机寻找
                            int rand = UnityEngine.Random.Range(0, 2);
                            // Type 5 also draws MissionPoint, a level index in [0, unlocked
                            // count); Random.Range on ints excludes the upper bound.
                            PlayerPrefs.SetInt("MissionPoint", UnityEngine.Random.Range(0, DataManager.Instance.GetUnclockLevelNum()));
                            int Task6Number = Mission6Number[rand];
                            TaskOfrandomNum[3] = rand;
                            PlayerPrefs.SetInt("Task6Num", Task6Number);
                        }
                        break;
                    case 9:
                        {
                            int Task10Number;
                            //从10,20,50中随机寻找
                            int rand = UnityEngine.Random.Range(0, 3);
                            TaskOfrandomNum[4] = rand;
                            Task10Number = Mission10Number[rand];
                            PlayerPrefs.SetInt("Task10Num", Task10Number);
                        }
                        break;
                    case 10:
                        {
                            int Task11Number;
                            // Type 10 draws its target from 1, 2 or 3.
                            int rand = UnityEngine.Random.Range(0, 3);
                            Task11Number = Mission11Number[rand];
                            TaskOfrandomNum[5] = rand;
                            PlayerPrefs.SetInt("Task11Num", Task11Number);

                        }
                        break;
                    default:
                        break;
                }
            }
        }
        // 重启后由保存的目标数值找回奖励档位
        int[][] numbers = { Mission1Number, Mission4Number, Mission5Number, Mission6Number, Mission10Number, Mission11Number };
        // Array.IndexOf gives -1 when the saved target is not in the table, such as a task never
        // drawn that reads 0; Math.Max turns that into tier 0. Example: Task5Num = 1000 gives
        // TaskOfrandomNum[2] = 1.
        int[] ids = { 1, 4, 5, 6, 10, 11 };
        for (int k = 0; k < 6; k++)
            TaskOfrandomNum[k] = Math.Max(0, Array.IndexOf(numbers[k], PlayerPrefs.GetInt("Task" + ids[k] + "Num")));
    }

    /// <summary>
    /// Sets Done flags from accumulated progress; it only sets them, and ResetTask is what clears
    /// them on a new day.
    /// </summary>
    private void taskdone()
    {
        //只要累计数量大于目标数量，则完成
        //金币
        if (PlayerPrefs.GetInt("Task1") >= PlayerPrefs.GetInt("Task1Num") && PlayerPrefs.GetInt("Task1") != 0)
        {
            PlayerPrefs.SetInt("Task1Done", 1);
        }
        //视频
        if (PlayerPrefs.GetInt("Task2") > 0)
        {
            PlayerPrefs.SetInt("Task2Done", 1);
        }
        //分享
        if (PlayerPrefs.GetInt("Task3") > 0)
        {
            PlayerPrefs.SetInt("Task3Done", 1);
        }
        //天启
        if (PlayerPrefs.GetInt("Achievement9") - PlayerPrefs.GetInt("Task4") >= PlayerPrefs.GetInt("Task4Num") && PlayerPrefs.GetInt("Achievement9") - PlayerPrefs.GetInt("Task4") != 0)
        {
            PlayerPrefs.SetInt("Task4Done", 1);
        }
        //积分金币
        if (PlayerPrefs.GetInt("Achievement8") - PlayerPrefs.GetInt("Task5") >= PlayerPrefs.GetInt("Task5Num") && PlayerPrefs.GetInt("Achievement8") - PlayerPrefs.GetInt("Task5") != 0)
        {
            PlayerPrefs.SetInt("Task5Done", 1);
        }
        //奖励关
        if (PlayerPrefs.GetInt("Task6") >= PlayerPrefs.GetInt("Task6Num") && PlayerPrefs.GetInt("Task6") != 0)
        {
            PlayerPrefs.SetInt("Task6Done", 1);
        }
        //子弹时间
        if (PlayerPrefs.GetInt("Task7") > 0)
        {
            PlayerPrefs.SetInt("Task7Done", 1);
        }
        //致盲
        if (PlayerPrefs.GetInt("Task8") > 0)
        {
            PlayerPrefs.SetInt("Task8Done", 1);
        }
        //资源获得
        if (PlayerPrefs.GetInt("Task9") > 0)
        {
            PlayerPrefs.SetInt("Task9Done", 1);
        }
        //击杀敌人
        if (PlayerPrefs.GetInt("Task10") >= PlayerPrefs.GetInt("Task10Num") && PlayerPrefs.GetInt("Task10") != 0)
        {
            PlayerPrefs.SetInt("Task10Done", 1);
        }
        //持续时间最久
        if (PlayerPrefs.GetInt("Task11") >= PlayerPrefs.GetInt("Task11Num") && PlayerPrefs.GetInt("Task11") != 0)
        {
            PlayerPrefs.SetInt("Task11Done", 1);
        }
    }
    private void judgeRedPoint()
    {
        // Scans the five daily slots and then task 12. The red point turns on at the first task
        // that is done but unclaimed, and the scan stops there. If nothing qualifies, the last
        // pass leaves it hidden. Example: a slot of type 3 checks "Task4Done" and "tasklingqu4".
        for (int i = 0; i < 6; i++)
        {
            //判断是否可以领取
            if (i < 5)
            {
                string dailytask = "DailyTask" + (1 + i).ToString();
                string taskdone = "Task" + (PlayerPrefs.GetInt(dailytask) + 1).ToString() + "Done";
                string tasklingqu = "tasklingqu" + (PlayerPrefs.GetInt(dailytask) + 1).ToString();
                if (PlayerPrefs.GetInt(taskdone) == 1 && PlayerPrefs.GetInt(tasklingqu) != 1)
                {
                    setRedpoint();
                    return;
                }
                else
                {
                    SetNoredPoint();
                }
            }
            else if (i == 5)
            {
                if (PlayerPrefs.GetInt("Task12Done") == 1 && PlayerPrefs.GetInt("tasklingqu12") != 1)
                {
                    setRedpoint();
                    return;
                }
                else
                {
                    SetNoredPoint();
                }
            }
        }
    }
    private void setRedpoint()
    {
        RedPoint.SetActive(true);
    }
    private void SetNoredPoint()
    {
        RedPoint.SetActive(false);
    }
    /// <summary>
    /// TaskData must run before taskdone so that targets exist before completion is judged, and
    /// judgeRedPoint then reads the fresh Done flags.
    /// </summary>
    void Start () 
    {
        TaskData();
        taskdone();
        judgeRedPoint();
        UIManager.mInstance.CloseUI(EnumUIType.Underframe);
        PromotionManager.instance.LoadData();
        // A negative slot value means no gun is equipped there; its sprite stays null and
        // SetGunImg hides that gun block.
        gunIndex1 = DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[0];  
        gunIndex2 = DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[1];
        if (gunIndex1 < 0) gun1sp = null;
        else  gun1sp = DataManager.Instance.haveGuns[gunIndex1].gunName;

        if (gunIndex2 < 0) gun2sp = null;
        else gun2sp = DataManager.Instance.haveGuns[gunIndex2].gunName;
        
        isClick = true;
        // The guide opens only at teacher steps 2 and 13.
        if (DataManager.Instance.teacherStep == 2)
        {
            DataManager.Instance.OpenGuide(teachStep);
        }
        //进入关卡后的引导
        if (DataManager.Instance.teacherStep==13)
        {
            DataManager.Instance.OpenGuide(teachStep);
        }
        // The highest unlocked level starts selected; ShowGamePart sets curPart from the part
        // computed in Awake, which the label lines below depend on.
        DataManager.Instance.curSelectChapterI = curUnclockLevelNum;
        ShowGamePart(curUnclockLevelNum);
        CurSelectPoint = curUnclockLevelNum;
        curCha_TotalPointNum.text = everyChaPoints[curPart].ToString();
        // The label is the position inside the chapter. Example: CurSelectPoint 15 in chapter 2
        // (first index 13) shows "3".
        Curcha_curPoint.text = (CurSelectPoint - ChaFirstPoint[curPart]+1).ToString();
        ordinaryImage[curPart].SetActive(true);
        OrdinaryP.SetActive(true);
        CurChapter.text = (curPart + 1).ToString();
        // 显示最大可点击的层级
        chapterBtns[curUnclockLevelNum].gameObject.transform.GetChild(0).gameObject.SetActive(true);

        // 显示已开启的线路
        for (int i = 0; i <= curUnclockLevelNum; i++)
        {
            // Path lines are shown for every unlocked level, indices 0 through curUnclockLevelNum
            // inclusive.
            if (chapterBtns[i].GetComponent<LevelInfo>().line != null)
            {
                chapterBtns[i].GetComponent<LevelInfo>().line.SetActive(true);
            }
        }

        // 设置解锁的数量
        for (int i = 0; i <= curUnclockLevelNum; i++)
        {
            chapterBtns[i].GetComponent<LevelInfo>().isUnclock = true;
        }

        // The loop is inclusive, so the button at index curPassLevelNum is also marked as passed.
        for (int i = 0; i <= curPassLevelNum; i++)
        {
            chapterBtns[i].GetComponent<LevelInfo>().isPassLevel = true;
        }

        // UI点击事件
        EventTriggerListener.Get(backBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        // Every button shares OnButtonClick, which tells them apart by comparing the clicked
        // GameObject.
        EventTriggerListener.Get(playgameBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(leftBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(rightBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(Upgrade1.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(Upgrade2.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(upgrade.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(proceed.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(exit.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);

        for (int i = 0; i < chapterBtns.Length; i++)
        {
            // Each level button passes its own index as an extra parameter, which OnButtonClick
            // reads as btnIndex.
            EventTriggerListener.Get(chapterBtns[i].gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick, i);
        }

        // 检查是否开启全屏广告
        DataManager.Instance.OpenScreenAdvertisement(36);

    }
    void Update()
    {
        // The countdown and the red-point check run every frame, so the red point follows claims
        // made in the task panel.
        WaitForTimeDOClick();
        judgeRedPoint();
    }
    public void ClickRankSet() {
        RankingP.SetActive(true);
      
    }
    public void ClickRankSetClose() {
        RankingP.SetActive(false);
    }
    //判断是不是无尽模式和关卡模式
    public void ShowInfoActive(bool isAct) {
        // true gives the ordinary-level layout with gun blocks and level text; false gives the
        // reward layout with opportunity and minimum-award text.
        gun1.SetActive(isAct);
        gun2.SetActive(isAct);
        opportunity.gameObject.SetActive(!isAct);
        minimumAward.gameObject.SetActive(!isAct);
        partInfo.gameObject.SetActive(isAct);

       
    }
    //无尽模式枪支判断等级精度条
   private void endlessCheckPoint() {
        // Uses the same rule as ordinary levels, with one required level per endless point
        // (endlessGunNeedLv[CurSlectEndlessPoint]) applied to both guns. Play starts if gun 1
        // meets it, or if an equipped gun 2 meets it; otherwise the warning appears. Example: need
        // 5, gun 1 at LV3, gun 2 at LV6 plays. Slot 0 must hold a valid gun index, because it
        // indexes haveGuns directly.
        if (DataManager.Instance.haveGuns[DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[0]].gunLevel < endlessGunNeedLv[DataManager.Instance.CurSlectEndlessPoint]) {
            if (DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[1] >= 0) {
                if(DataManager.Instance.haveGuns[DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[1]].gunLevel < endlessGunNeedLv[DataManager.Instance.CurSlectEndlessPoint] && gunIndex2 >= 0)
                    {
                     wanning.SetActive(true);
                      }
            else
            {
                SetPlayGame();
            }
            }
            else{
                wanning.SetActive(true);
            }
        }else{
            SetPlayGame();
        }
   }
    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        // Buttons wired without an index give 0, which is only compared against chapterBtns[0]
        // further down.
        int btnIndex = _params.Length == 0 ? 0 : (int)_params[0];

        if (go == playgameBtn.gameObject)
        {
            // Endless mode has its own gun check and never reaches the level-index branches below.
            if (DataManager.Instance.IsEndlessPoint) {
                endlessCheckPoint();
                return;
            }
            // Indices below 32 are ordinary levels checked against gunLv1 and gunLv2 of the
            // selected level; everything else is the reward level.
            if (DataManager.Instance.curSelectChapterI < 32)
            {
                if (DataManager.Instance.haveGuns[DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[0]].gunLevel < chapterBtns[DataManager.Instance.curSelectChapterI].gameObject.GetComponent<LevelInfo>().gunLv1)
                {
                    if (DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[1] >= 0)
                    {
                        if (DataManager.Instance.haveGuns[DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[1]].gunLevel < chapterBtns[DataManager.Instance.curSelectChapterI].gameObject.GetComponent<LevelInfo>().gunLv2 && gunIndex2 >= 0)
                        {
                            wanning.SetActive(true);
                        }
                        else
                        {
                            SetPlayGame();
                        }
                    }
                    else
                    {

                        wanning.SetActive(true);
                    }
                }
                else
                {
                    SetPlayGame();
                }
            }
            else
            {
                // The stored count is passed by ref to DataManager together with the last saved
                // timestamp. The saved value must parse as a long tick count, because long.Parse
                // throws otherwise.
                int awardCount = PlayerPrefs.GetInt("WatchVideoGetAwardCount");
                DataManager.Instance.JudgeTimeSurpassOneDayInWatchVideo(long.Parse(DataManager.Instance.GetLastWatchVideoInLevel()), ref awardCount);
                PlayerPrefs.SetInt("WatchVideoGetAwardCount", awardCount);
      
                // One run is free per period: a count of 0 plays, raises the count to 1 and stores
                // the current ticks. A count of 1 or more opens the video panel instead.
                if (PlayerPrefs.GetInt("WatchVideoGetAwardCount") >= 1)
                {
                    watchVideoPanel.SetActive(true);


                }
                else
                {
                    SetPlayGame();
                    PlayerPrefs.SetInt("WatchVideoGetAwardCount", PlayerPrefs.GetInt("WatchVideoGetAwardCount") + 1);
                    time = DateTime.Now;
                    DataManager.Instance.SetLastWatchVideoInLevel(time.Ticks.ToString());
                }

                    
            }
        }
        else if (go == chapterBtns[btnIndex].gameObject)
        {
            // Any index above 32 is treated as the reward level.
            if (btnIndex >= 32)
            {
                btnIndex = 32;
            }
            CheckPointCLick(btnIndex);
        }
        else if (go == backBtn.gameObject)
        {
            SetBack();
        }
        else if (go == leftBtn.gameObject)
        {
            LeftBtnClick();
        }
        else if (go == rightBtn.gameObject)
        {
            RightBtnClick();
        }
        //升级枪界面
        if (go == Upgrade1.gameObject)
        {
            GMGSDK.SendPageLog(false, "ChoiceLevelPanel", "GunUpgradePanel", string.Empty);
           
            DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].gunLan = 0;
            UIManager.mInstance.CloseUI(EnumUIType.ChoiceLevelPanel);
            UIManager.mInstance.OpenUI(EnumUIType.GunUpgradePanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.GunUpgradePanel);
        }
        if (go == Upgrade2.gameObject)
        {
            GMGSDK.SendPageLog(false, "ChoiceLevelPanel", "GunUpgradePanel", string.Empty);
           
            DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].gunLan = 1;
            UIManager.mInstance.CloseUI(EnumUIType.ChoiceLevelPanel);
            UIManager.mInstance.OpenUI(EnumUIType.GunUpgradePanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.GunUpgradePanel);
        }
        if (go == upgrade.gameObject)
        {
            GMGSDK.SendPageLog(false, "ChoiceLevelPanel", "GunUpgradePanel", string.Empty);

            DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].gunLan=0;
            UIManager.mInstance.CloseUI(EnumUIType.ChoiceLevelPanel);
            UIManager.mInstance.OpenUI(EnumUIType.GunUpgradePanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.GunUpgradePanel);
        }
        if (go == proceed.gameObject)
        {
            // "Proceed" on the warning box starts the level despite the gun levels.
            GMGSDK.SendPageLog(false, "ChoiceLevelPanel", "GamePanel", string.Empty);
            SetPlayGame();
        }
        if (go == exit.gameObject) 
        {
            wanning.SetActive(false);
        }
    }
    //关卡界面点击
    public void Clickordinarypoint()
    {
        // Re-selecting CurSelectPoint refreshes the level texts and gun warnings for the ordinary
        // tab.
        DataManager.Instance.IsEndlessPoint = false;
        gun1.SetActive(true);
        gun2.SetActive(true);
        ordinaryImage[curPart].SetActive(true);
        endlessImage[curPart].SetActive(false);
        rewardImage[curPart].SetActive(false);
        OrdinaryP.SetActive(true);
        EndlessP.SetActive(false);
        RewardP.SetActive(false);
        CheckPointCLick(CurSelectPoint);
    }

    //无尽界面点击
    public void clickEndless() {
        // The warning icons here are computed against level 5 for both guns.
        DataManager.Instance.IsEndlessPoint = true;
        gun1.SetActive(true);
        gun2.SetActive(true);
        OrdinaryP.SetActive(false);
        EndlessP.SetActive(true);
        RewardP.SetActive(false);
        ordinaryImage[curPart].SetActive(false);
        endlessImage[curPart].SetActive(true);
        rewardImage[curPart].SetActive(false);
        SetGunImg(gun1sp, gun2sp, 5, 5);
    }
    //设置关卡
    public void CheckPointCLick(int i)
    {
        //奖励关信息进入按钮
        GameObject chapterBtnGo = chapterBtns[i].gameObject;
        //第i个关卡按钮激活
        //普通关卡小于32，否则为奖励关
        if (i < 32)
        {
            // A locked level is ignored: selection, texts and highlights stay as they were.
            if (chapterBtnGo.GetComponent<LevelInfo>().isUnclock)
            {
                SeleceLever(i);
                ShowInfoActive(true);
                levelweapons.text = "The level of weapons required";
                Checkpointinformation.text = "Checkpoint information";
                partInfo.text = chapterBtnGo.GetComponent<LevelInfo>().levelInfo;
                // The gun warnings are recomputed against this level's gunLv1 and gunLv2 with the
                // sprites cached in Start.
                SetGunImg(gun1sp, gun2sp, chapterBtns[i].gameObject.GetComponent<LevelInfo>().gunLv1, chapterBtns[i].gameObject.GetComponent<LevelInfo>().gunLv2);
                //关卡按钮点击后
               
                for (int j = 0; j < chapterBtns.Length; j++)
                {
                    // Only the clicked button's first child, its highlight, stays active.
                    if (i == j)
                    {
                        chapterBtns[i].transform.GetChild(0).gameObject.SetActive(true);
                    }
                    else
                    {
                        chapterBtns[j].transform.GetChild(0).gameObject.SetActive(false);
                    }
                }
            }
        }
        else
        {
            //点击奖励关后调整界面
            DataManager.Instance.IsEndlessPoint = false;
            // The reward tab is switched on whatever the chapter count; the selection moves to
            // index 32 only when ChapterMaxNum is at least 2.
            gun1.SetActive(false);
            gun2.SetActive(false);
            ordinaryImage[curPart].SetActive(false);
            endlessImage[curPart].SetActive(false);
            rewardImage[curPart].SetActive(true);
            OrdinaryP.SetActive(false);
            EndlessP.SetActive(false);
            RewardP.SetActive(true);
            if (DataManager.Instance.ChapterMaxNum >=2) {
                SeleceLever(32);
                ShowInfoActive(false);
                levelweapons.text = "The remaining opportunity";
                // Remaining chances are 1 minus the count. Example: a count of 1 shows
                // "opportunity:0", and after an ad lowers it to 0 the text shows "opportunity:1".
                opportunity.text = "opportunity:" + (1 - PlayerPrefs.GetInt("WatchVideoGetAwardCount"));
                Checkpointinformation.text = "Minimum number of rewards";
                minimumAward.text = "MinimumAward:" + chapterBtns[i].gameObject.GetComponent<LevelInfo>().awardNum;
            }
            
        }
    }
    //添加奖励关卡次数
    public void AddRewardTimes()
    {
        // A watched video gives one more reward-level run today, at most rewardAddTimes times.
        GMGSDK.ShowAdAndVideo(DataManager.Instance.ADPos, (result, adType, code, cdTime) =>
        {
            // On success it records progress for task 9 and Achievement19 and uses up one
            // rewardAddTimes. Lowering WatchVideoGetAwardCount lets the next play press pass the
            // ">= 1" check, and the reward view is then refreshed.
            if (result)
            {
                PlayerPrefs.SetInt("Task9", 1);
                PlayerPrefs.SetInt("Achievement19", PlayerPrefs.GetInt("Achievement19") + 1);
                PlayerPrefs.SetInt("rewardAddTimes", PlayerPrefs.GetInt("rewardAddTimes") - 1);
                PlayerPrefs.SetInt("WatchVideoGetAwardCount", PlayerPrefs.GetInt("WatchVideoGetAwardCount") - 1);
                AddrewardTimes.text = PlayerPrefs.GetInt("rewardAddTimes").ToString();
                watchVideoPanel.SetActive(false);
                ShowAwardBtn();
                CheckPointCLick(32);
            }
        });
    }
    //切换章节后，选中该章节可选的最大关卡
    private void setchapclick() {
        // Picks the level to select after paging into chapter curPart. The chapter that holds the
        // highest unlocked level selects that level; an earlier chapter selects its own last
        // level. For chapters 0 and 1, ChaFirstPoint[p] + 5 + p gives 5 and 12 with labels "6" and
        // "7"; chapters 2 and 3 use 18 and 25 directly. Example: curUnclockLevelNum = 20 and
        // curPart = 1 selects 12 and shows "7".
        if (curUnclockLevelNum < 6)
        {
            Curcha_curPoint.text = (1 + curUnclockLevelNum).ToString();
            CurSelectPoint = curUnclockLevelNum;
        }
        else if (curUnclockLevelNum < 13 && curUnclockLevelNum >= 6)
        {
            if (curPart == 0)
            {
                Curcha_curPoint.text = "6";
                CurSelectPoint = 5;
            }
            if (curPart == 1)
            {
                Curcha_curPoint.text = (1 + curUnclockLevelNum - 6).ToString();
                CurSelectPoint = curUnclockLevelNum;
            }
        }
        else if (curUnclockLevelNum < 19 && curUnclockLevelNum >= 13)
        {
            if (curPart == 0 || curPart == 1)
            {
                Curcha_curPoint.text = (6 + curPart).ToString();
                CurSelectPoint = ChaFirstPoint[curPart] + 5 + curPart;
            }
            if (curPart == 2)
            {
                Curcha_curPoint.text = (1 + curUnclockLevelNum - 13).ToString();
                CurSelectPoint = curUnclockLevelNum;
            }
        }
        else if (curUnclockLevelNum >= 19 && curUnclockLevelNum < 26)
        {
            if (curPart == 0 || curPart == 1)
            {
                Curcha_curPoint.text = (6 + curPart).ToString();
                CurSelectPoint = ChaFirstPoint[curPart] + 5 + curPart;
            }
            if (curPart == 2)
            {
                Curcha_curPoint.text = "6";
                CurSelectPoint = 18;
            }
            if (curPart == 3)
            {
                Curcha_curPoint.text = (1 + curUnclockLevelNum - 19).ToString();
                CurSelectPoint = curUnclockLevelNum;
            }

        }
        else if (curUnclockLevelNum >= 26 && curUnclockLevelNum < 32)
        {
            if (curPart == 0 || curPart == 1)
            {
                Curcha_curPoint.text = (6 + curPart).ToString();
                CurSelectPoint = ChaFirstPoint[curPart] + 5 + curPart;
            }
            if (curPart == 2)
            {
                Curcha_curPoint.text = "6";
                CurSelectPoint = 18;
            }
            if (curPart == 3)
            {
                Curcha_curPoint.text = "7";
                CurSelectPoint = 25;
            }
            if (curPart == 4)
            {
                Curcha_curPoint.text = (1 + curUnclockLevelNum - 26).ToString();
                CurSelectPoint = curUnclockLevelNum;
                
            }
        }
    }

    //左侧按钮点击
    public void LeftBtnClick()
    {
        // isClick is false for one second after each page turn (disappearTime = 1, counted down in
        // Update), which covers the 0.5 s slide.
        Debug.Log("CurselectPoint ="+CurSelectPoint);
        //左右按钮isClick判断，如果左右按钮点击后一秒内点击无效
        if (isClick)
        {
            DataManager.Instance.IsEndlessPoint = false;
            disappearTime = 1;
            SetLeft(curPart);
            if (curPart >=4)
            {
                return;
            }
            Curcha_curPoint.text = "1";
            curCha_TotalPointNum.text = everyChaPoints[curPart].ToString();
            CurChapter.text = (curPart + 1).ToString();
            //未解锁时需要显示图片内容为空
            if (!Isunlock[curPart]) {
                return;
            }
            //章节解锁之后选关卡出现的情况(设置最大关卡位置)
            setchapclick();
            //章节解锁之后选关卡出现的情况
            CheckPointCLick(CurSelectPoint);
            //默认情况下出现的界面
            ordinaryImage[curPart].SetActive(true);
            // Paging always returns to the ordinary tab, matching IsEndlessPoint = false above.
            endlessImage[curPart].SetActive(false);
            rewardImage[curPart].SetActive(false);
            OrdinaryP.SetActive(true);
            EndlessP.SetActive(false);
            RewardP.SetActive(false);
        }
        
    }

    //右侧按钮点击
    public void RightBtnClick()
    {
        // Mirrors LeftBtnClick, moving one chapter right.
        Debug.Log("CurselectPoint =" + CurSelectPoint);
        //左右按钮isClick判断，如果左右按钮点击后一秒内点击无效
        if (isClick)
        {
            DataManager.Instance.IsEndlessPoint = false;
            disappearTime = 1;
            SetRight(curPart);
            if (curPart <= 0)
            {
                return;
            }
            CurChapter.text = (curPart + 1).ToString();
            //默认点击章节后显示第一章节
            Curcha_curPoint.text = "1";
            curCha_TotalPointNum.text = everyChaPoints[curPart].ToString();
            // As with left paging, a locked chapter changes only the labels.
            if (!Isunlock[curPart]) { 
            return ;
            }
            //章节解锁之后选关卡出现的情况
            setchapclick();
            
            //点击章节后默认情况下出现的界面
            CheckPointCLick(CurSelectPoint);
            ordinaryImage[curPart].SetActive(true);
            endlessImage[curPart].SetActive(false);
            rewardImage[curPart].SetActive(false);
            OrdinaryP.SetActive(true);
            EndlessP.SetActive(false);
            RewardP.SetActive(false);
            
        }
    }

    //关卡界面左右按钮点击
    //关卡加
    public void ClickRight_Checkpoint() {
        // Stops at the chapter's last level by comparing the displayed strings. Example: in
        // chapter 1 (7 levels) at index 12 the label "7" equals the total "7", so nothing moves.
        if (Curcha_curPoint.text == curCha_TotalPointNum.text) {
            return;
        }
        //关卡进行判断，大于已解锁关卡返回
        if (CurSelectPoint>= curUnclockLevelNum) 
        {
            // Stepping never goes past the highest unlocked level.
            return;
        }
        //在每个章节进行判断
        CheckPointCLick(++CurSelectPoint);
        //当前关卡位置
        Curcha_curPoint.text = (CurSelectPoint - ChaFirstPoint[curPart]+1).ToString();
    }
    //关卡减
    public void ClickLeft_checkPoint() {
        // Stops at the first level of the chapter; every lower level is already unlocked, so no
        // unlock check is needed.
        if (Curcha_curPoint.text == "1")
        {
            return;
        }
        CheckPointCLick(--CurSelectPoint);
        Curcha_curPoint.text = (CurSelectPoint - ChaFirstPoint[curPart] + 1).ToString();
    }
    //倒计时
    public void WaitForTimeDOClick()
    {
        // Example: disappearTime = 1 at 60 frames per second keeps isClick false for about 60
        // frames, then clamps the timer to 0.
        if (disappearTime > 0)
        {
            disappearTime = disappearTime - Time.deltaTime;
            isClick = false;
        }
        else
        {
            disappearTime = 0;
            isClick = true;
        }


    }
    void OnEnable() {
        //默认进入关卡界面
        DataManager.Instance.IsEndlessPoint = false;
        // OnDisable removes this same delegate, so each enable and disable pair leaves no extra
        // SetBack entry in PanelAction.
        UIManager.mInstance.PanelAction.Add(SetBack);
        // Ads started from this panel (AddRewardTimes, GetFreeDiamond) pass this ADPos value.
        DataManager.Instance.ADPos = -5;
        //设置进入无尽挑战关卡数
        Endlesslevel.text = (1+DataManager.Instance.getEndlessPoint()).ToString();
    }
    void OnDisable()
    {
        if (UIManager.mInstance.PanelAction.Count > 0)
        {
            UIManager.mInstance.PanelAction.Remove(SetBack);
        }
    }

    public void SetPlayGame()
    {
        // The panel is closed before the level loads; IsEndlessPoint decides whether
        // CurSlectEndlessPoint or curSelectChapterI is loaded.
        DataManager.Instance.ClossGuide();
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        UIManager.mInstance.CloseUI(EnumUIType.ChoiceLevelPanel);
        if (DataManager.Instance.IsEndlessPoint) {
            LevelManager.instance.EndlessloadGameLevel(DataManager.Instance.CurSlectEndlessPoint);
        }else{
            LevelManager.instance.loadGameLevel(DataManager.Instance.curSelectChapterI);
        }
    }

    /// <summary>
    /// 选择章节
    /// </summary>
    /// <param name="index"></param>
    public void SeleceLever(int index)
    {
        // Records the chosen level index that SetPlayGame later loads.
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        DataManager.Instance.curSelectChapterI = index;
    }
    public void SetBack()
    {
        // uiPanels works as a stack: the top panel is closed and removed, then the new top is
        // opened. At least two entries must exist. The Underframe's FightBtn is shown again
        // afterwards.
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[2]);
        UIManager.mInstance.CloseUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        DataManager.Instance.uiPanels.Remove(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        UIManager.mInstance.OpenUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        Transform mFightBtn = UIManager.mInstance.GetUIObject(EnumUIType.Underframe).transform.Find("FightBtn");
        mFightBtn.gameObject.SetActive(true);
    }

    //显示关卡部分，若当前关卡是已解锁，则用自己区域关卡
    public void ShowGamePart(int curLevel)
    {
        // The chapter comes from part set in Awake, not from curLevel; curLevel only selects the
        // LevelInfo whose text and gun requirements are shown.
        ShowAwardBtn();
        //章节索引
         curPart = part;
        parts[curPart].transform.localPosition = new Vector3(0, 0, 0);
        parts[curPart].SetActive(true);
        partInfo.text = chapterBtns[curLevel].gameObject.GetComponent<LevelInfo>().levelInfo;
        SetGunImg(gun1sp, gun2sp, chapterBtns[curLevel].gameObject.GetComponent<LevelInfo>().gunLv1, chapterBtns[curLevel].gameObject.GetComponent<LevelInfo>().gunLv2);

        for (int i = 0; i < indexObjs.Length; i++)
        {
            if (i == curPart)
            {
                //当前按钮使用
                indexObjs[i].SetActive(true);
            }
            else
            {
                indexObjs[i].SetActive(false);
            }
        }

    }

    //设置枪精灵图片和枪等级
    public void SetGunImg(Sprite gunNameSp1, Sprite gunNameSp2, int needLv1, int needLv2)
    {
        //判断是否解锁
        if (DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[0] >= 0)
        {
            //第一把枪的等级
            gun1.SetActive(true);
            // Each equipped gun shows its name sprite and level. A level below the required one
            // turns the text red and shows the warning icon.
            int gunlv1 = DataManager.Instance.haveGuns[DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[0]].gunLevel;
            gun1NameImg.sprite = gunNameSp1;
            gun1NameImg.SetNativeSize();
            if (gunlv1 < needLv1)
            {
                jingao1Img.gameObject.SetActive(true);
                gun1LVText.text = "LV" + gunlv1;
                gun1LVText.color = new Color(255, 0, 0, 255);

            }
            else
            {
                jingao1Img.gameObject.SetActive(false);
                gun1LVText.text = "LV" + gunlv1;
                gun1LVText.color = new Color(255,255, 255, 255);
            }
            // The name image is scaled to a height of 20 with its aspect ratio kept. Example:
            // native 200×40 becomes 100×20.
            gun1NameImg.rectTransform.sizeDelta = new Vector2(gun1NameImg.rectTransform.sizeDelta.x / gun1NameImg.rectTransform.sizeDelta.y * 20, 20);

        }
        else
        {
            gun1.SetActive(false);
        }
        //判断第二把枪情况，第二栏为空时不提供升级第二把枪
        Upgrade2.gameObject.SetActive(DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[1] >= 0);
        if (DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[1] >= 0)
        {
            //第二把枪的等级
           
            gun2.SetActive(true);
            int gunlv2 = DataManager.Instance.haveGuns[DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[1]].gunLevel;
            gun2NameImg.sprite = gunNameSp2;
            gun2NameImg.SetNativeSize();
            gun2NameImg.rectTransform.sizeDelta = new Vector2(gun2NameImg.rectTransform.sizeDelta.x / gun2NameImg.rectTransform.sizeDelta.y * 20, 20);

            if (gunlv2 < needLv2)
            {
                jingao2Img.gameObject.SetActive(true);
                gun2LVText.text = "LV" + gunlv2;
                gun2LVText.color = new Color(255, 0, 0, 255);
            }
            else
            {
                jingao2Img.gameObject.SetActive(false);
                gun2LVText.text = "LV" + gunlv2;
                gun2LVText.color = new Color(255, 255, 255, 255);
            }
        }
        else
        {
            gun2.SetActive(false);
        }
    }
    //部分跳转
    public void SetLeft(int partIndex)
    {
        // partIndex is expected to equal curPart. Going left places the previous page one page
        // width (1080) to the left and tweens both pages over 0.5 s; the coroutine then hides the
        // old page. Example: from page 2, page 1 starts at -1080 and ends at 0, while page 2 ends
        // at +1080.
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        if (partIndex <= 0)
        {
            // 第一部分1-5关，点击左移无效
        }
        else
        {
            curPart = curPart - 1;
            DataManager.Instance.curLevelPart = curPart;

            for (int i = 0; i < indexObjs.Length; i++)
            {
                if (i == curPart)
                {
                    indexObjs[i].SetActive(true);
                }
                else
                {
                    indexObjs[i].SetActive(false);
                }
            }
            // 当前展示页回归中心
            FiveImagePos[partIndex].transform.localPosition = Vector3.zero;
            // 把前一部分，移动到当前页的左侧页
            parts[partIndex - 1].transform.localPosition = new Vector3(-1080, 0, 0);
            parts[partIndex - 1].SetActive(true);
            // 当前展示页右移，前一页左移
           parts[partIndex].transform.DOLocalMove(new Vector3(1080, 0, 0), 0.5f);
           parts[partIndex - 1].transform.DOLocalMove(new Vector3(0, 0, 0), 0.5f);
            StartCoroutine(WaitForTimeDoActive(partIndex));
        }
    }
    public void SetRight(int partIndex)
    {
        // Mirror of SetLeft: the next page starts at +1080 and the current page leaves to -1080,
        // with no move past page 4.
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        if (partIndex >= 4)
        {
            // 最后页，
        }
        else
        {
            curPart = curPart + 1;
            DataManager.Instance.curLevelPart = curPart;
            for (int i = 0; i < indexObjs.Length; i++)
            {
                if (i == curPart)
                {
                    indexObjs[i].SetActive(true);
                }
                else
                {
                    indexObjs[i].SetActive(false);
                }
            }
            // 当前展示页回归中心
            FiveImagePos[partIndex].transform.localPosition = Vector3.zero;
            // 把后一部分，移动到当前页的右侧页
            parts[partIndex + 1].transform.localPosition = new Vector3(1080, 0, 0);
            parts[partIndex + 1].SetActive(true);
            // 当前展示页左移，后一页左移到中心
            parts[partIndex].transform.DOLocalMove(new Vector3(-1080, 0, 0), 0.5f);
            parts[partIndex + 1].transform.DOLocalMove(new Vector3(0, 0, 0), 0.5f);
            StartCoroutine(WaitForTimeDoActive(partIndex));
        }
    }
    //获取免费钻石
    public void GetFreeDiamond()
    {
        // On a successful video it records task 9 and Achievement19 progress, fills DataManager's
        // award fields, opens AwardPagePanel, pushes it onto uiPanels for SetBack, and saves the
        // watch time in ticks.
        GMGSDK.ShowAdAndVideo(DataManager.Instance.ADPos, (result, adType, code, cdTime) =>
        {
            Debug.Log(adType);
            if (result)
            {
          
                PlayerPrefs.SetInt("Task9", 1);
                PlayerPrefs.SetInt("Achievement19", PlayerPrefs.GetInt("Achievement19") + 1);
                DataManager.Instance.awardtype = AwardType.WatchVideoGetDiamond;
                DataManager.Instance.gunsp = 0;
                DataManager.Instance.awardNum= DataManager.Instance.ReturnGetShopNum(ItemIdEnum.ShopVideoZuanShi);
                UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                time = DateTime.Now;
                DataManager.Instance.SetLastWatchTime(time.Ticks.ToString());
            }
            else if (adType == PushType.Video && cdTime > 0)
            {

            }
        });
    }
    IEnumerator WaitForTimeDoActive(int index)
    {
        // The wait equals the 0.5 s tween, so the old page is hidden only after it has left the
        // view.
        yield return new WaitForSeconds(0.5f);
        parts[index].SetActive(false);
    }
    //每日任务界面
    public void DailyTaskClick()
    {
        TASKPPPl.SetActive(true);
    }
    /// <summary>
    /// 无尽挑战关卡选择
    /// </summary>
    public void EndlessLeft()
    {
        // The endless selector is clamped below at point 0.
        if (DataManager.Instance.CurSlectEndlessPoint > 0)
        {
            DataManager.Instance.CurSlectEndlessPoint--;
            Endlesslevel.text = (1 + DataManager.Instance.CurSlectEndlessPoint).ToString();
        }
    }
    public void EndlessRight()
    {
        // The upper bound is the highest endless point reached, so only points already reached can
        // be chosen.
        if (DataManager.Instance.CurSlectEndlessPoint < DataManager.Instance.getEndlessPoint())
        {
            DataManager.Instance.CurSlectEndlessPoint++;
            Endlesslevel.text = (1 + DataManager.Instance.CurSlectEndlessPoint).ToString();
        }
    }

    
}
