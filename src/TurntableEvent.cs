/*
 * Runs the prize wheel. The three start methods all go through StartTurntable, which picks the
 * prize at random and sets the start and end angles. Update turns the wheel with an ease-out over
 * spinTime, and once it stops it pays the prize and opens the award page. isCanExit stays false
 * until the award page calls ClickExitAwardPage.
 */
using UnityEngine;

/// <summary>
/// 转盘本体（界面是 TurntablePanel）：免费（每天一次）、付钻石、看视频三种开转。转动时 spinning 为真；
/// 从开转到奖励界面关掉 isCanExit 为假。停下后发这一格的奖励，以 AwardInTurntable 打开 AwardPagePanel
/// （DataManager.lucky 标记，关掉时调 ClickExitAwardPage）。看视频的次数按天计。
/// </summary>
public class TurntableEvent : MonoBehaviour
{
    public static TurntableEvent self;
    public bool isCanExit = true;
    public bool spinning = false;

    //转的盘（绕 z 轴顺时针转）
    public Transform wheel;
    //每一格的奖励，第 i 格在盘上 i*360/格数 度处（z 为 0 时第 0 格在指针下，逆时针排）
    public TurntableAward[] awards;
    public float spinTime = 4;
    public int spinTurns = 5;

    [System.Serializable]
    public class TurntableAward
    {
        public int gold;
        public int diamond;
        //奖励界面显示的图
        public Texture texture;
    }

    float curTm, startAngle, endAngle;
    int awardI;

    void Awake()
    {
        self = this;
    }

    //免费转，每天一次
    public void ClickStartTurntable()
    {
        // The key is the local date as yyyyMMdd. Once today's string is stored, free clicks do
        // nothing until the date changes.
        string today = System.DateTime.Now.ToString("yyyyMMdd");
        if (PlayerPrefs.GetString("TurntableFreeDay") == today)
        {
            return;
        }
        PlayerPrefs.SetString("TurntableFreeDay", today);
        StartTurntable();
    }

    //钻石由 TurntablePanel 扣
    public void PayDiamondStartTurntable()
    {
        StartTurntable();
    }

    public void WatchVideoStartTurntable()
    {
        DataManager.Instance.curTurntableVideoShowCntConfig++;
        DataManager.Instance.SetWatchVideoNumInTurntable(DataManager.Instance.curTurntableVideoShowCntConfig);
        StartTurntable();
    }

    //奖励界面关掉后才能再转、退出
    public void ClickExitAwardPage()
    {
        isCanExit = true;
    }

    void StartTurntable()
    {
        isCanExit = false;
        spinning = true;
        //成就：转盘次数
        PlayerPrefs.SetInt("Achievement10", PlayerPrefs.GetInt("Achievement10") + 1);
        curTm = 0;
        // The prize is picked uniformly before the spin (Random.Range with int bounds excludes the
        // max), and the animation only shows it.
        awardI = Random.Range(0, awards.Length);
        // The start angle falls in [-360, 0). For example, z at 90 with 8 slots and prize 3 spins
        // from -270 to -1800-135 = -1935, which is 1665 degrees clockwise.
        startAngle = wheel.localEulerAngles.z % 360 - 360;
        endAngle = -360 * spinTurns - awardI * 360f / awards.Length;
    }

    void Update()
    {
        if (!spinning)
        {
            return;
        }
        // Unscaled time keeps the wheel turning even when Time.timeScale is 0.
        curTm += Time.unscaledDeltaTime;
        float t = Mathf.Clamp01(curTm / spinTime);
        //先快后慢
        wheel.localEulerAngles = new Vector3(0, 0, Mathf.Lerp(startAngle, endAngle, 1 - (1 - t) * (1 - t) * (1 - t)));
        if (t < 1)
        {
            return;
        }
        spinning = false;
        TurntableAward award = awards[awardI];
        // The prize is added to the current balances and also recorded in the totals.
        DataManager.Instance.SetGoleNum(DataManager.Instance.GetGoldNum() + award.gold);
        DataManager.Instance.SetDiamondNum(DataManager.Instance.GetDiamondNum() + award.diamond);
        DataManager.Instance.AddTotalCoins(award.gold, award.diamond);
        DataManager.Instance.gunSkin = award.texture;
        DataManager.Instance.awardtype = AwardType.AwardInTurntable;
        DataManager.Instance.lucky = true;
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel);
    }
}
