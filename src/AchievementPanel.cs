/*
 * Runs the achievement screen, whose 22 achievements each have a tier level, a progress counter
 * and a completion flag, all kept in PlayerPrefs under keys ending in the achievement number
 * (index + 1). Awake builds the reward table and numbers the in-progress rows. FixedUpdate then
 * calls InitAchieveTXT again and again, so the progress text, target text and claim buttons follow
 * PlayerPrefs while the panel is open. ClickGetReward pays out the current tier, moves the level
 * up and sets the completion flag after the last tier. ClickCompleteAchieve lists the finished
 * achievements.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AchievementPanel : MonoBehaviour
{
    public Image UnAchiBtn;
    public Image AchiBtn;
    public Sprite seletImage;
    public Sprite OriImage;

    /// <summary>
    /// One claim button per achievement, by the same index as AchievementReward. Its first child's
    /// Text shows the reward amount, and its Image and Button are switched on only while the tier's
    /// target is met.
    /// </summary>
    public Button[] BtnAchieve;
    //已完成的成就点
    [CNName("已完成成就点")]
    public Text[] AchieveTxt;
    //目标成就点
    [CNName("目标成就点")]
    public Text[] TargetTxt;
    //成就中的文本下标
    public Text[] IndexAchieving;
    //未成就的文本下标
    public Text[] IndexAchievement;
    public Transform achevingGrid;

    public Transform achevementGrid;
    //完成的成就
    public GameObject[] Achievingitems;
    //未完成
    public GameObject[] Achieveditems;
    //奖励图片
    public Sprite RewardSprigeGold, RewardSprigeDia;
    //包含未完成成就的界面
    public Transform UnAchievePanel;
    //包含已经完成成就的界面
    public Transform AchievedPanel;
    // 杀敌数目
    int[] killEnemys = { 10, 50, 100, 500, 1000, 5000, 10000 };

    int[] headShot = { -2, -5, -10, -20, -50, -100, -300 };

    int[] gunCollect = { -5, -10, -20, -50, -200, -500 };

    int[] roleUpgrade = { -25, -50, -100 };

    int[] haveMaxGun = { -100, -200, -500 };

    /// <summary>
    /// Each array holds one reward per tier, so its length is the number of tiers; gunUpgrade, for
    /// example, has four tiers.
    /// </summary>
    int[] gunUpgrade = { 2, 6, 8, 10 };

    int[] signDays = { 1, 3, 5, 7, 10, 15, 30 };

    int[] getCoins = { 100, 500, 1000, 5000, 10000, 100000 };

    int[] getDiamonds = { 5, 10, 50, 100, 500, 1000, 10000 };

    int[] turnTabel = { 5, 10, 50, 100, 500, 1000, 10000 };

    int[] chapterPass = { 500, 1000, 2000, 4000, 8000 };

    int[] SpecialCollect = { -30 };

    int[] diedTimes = { 1, 3, 5, 10, 50, 100, 500 };

    int[] buycharge = { -10 };

    int[] buyVIP = { -20 };

    int[] Boss1Kill = { 300, 500, 1000, 2000, 5000 };

    int[] Boss2Kill = { -5, -10, -20, -30, -50 };

    int[] endlessWave = { 500, 1000, 2000, 4000, 8000 };

    int[] watchVideo = { 5, 10, 20, 60, 100 };

    int[] isGetLaser = { 5000 };
    int[] getGunSkin = {  -50, -150, -300 };
    int[] isGetRole = { -100 };
    
    /// <summary>
    /// A positive entry pays that much gold and a negative entry pays its absolute value in
    /// diamonds. Index i must match the PlayerPrefs keys numbered i + 1 and row i of
    /// DataManager.Instance.AchievementItems.
    /// </summary>
    public Boo.Lang.List<int[]> AchievementReward=new Boo.Lang.List<int[]>();//成就奖励
    /// <summary>
    /// The order of these Add calls fixes each achievement's index, and every 22-step loop in this
    /// class depends on that order.
    /// </summary>
    public void InitachievementData()
    {
        AchievementReward.Add(killEnemys);
        AchievementReward.Add(headShot);
        AchievementReward.Add(gunCollect);
        AchievementReward.Add(roleUpgrade);
        AchievementReward.Add(haveMaxGun);
        AchievementReward.Add(gunUpgrade);
        AchievementReward.Add(signDays);
        AchievementReward.Add(getCoins);
        AchievementReward.Add(getDiamonds);
        AchievementReward.Add(turnTabel);
        AchievementReward.Add(chapterPass);
        AchievementReward.Add(SpecialCollect);
        AchievementReward.Add(diedTimes);
        AchievementReward.Add(buycharge);
        AchievementReward.Add(buyVIP);
        AchievementReward.Add(Boss1Kill);
        AchievementReward.Add(Boss2Kill);
        AchievementReward.Add(endlessWave);
        AchievementReward.Add(watchVideo);
        AchievementReward.Add(isGetLaser);
        AchievementReward.Add(getGunSkin);
        AchievementReward.Add(isGetRole);
    }

    void Awake()
    {
        // The reward table has to be filled before InitAchieveTXT indexes into it.
        InitachievementData();
        InitAchieveTXT();
        var shownCount = 0;
        var rowIndex = 0;
        // Numbers only active in-progress rows, 1, 2, 3 and so on. rowIndex still advances on
        // hidden rows so each label stays paired with its own row's slot in IndexAchieving.
        foreach (Transform g in achevingGrid)
        {
            if (g.gameObject.activeSelf)
            {
                IndexAchieving[rowIndex].text = (shownCount + 1).ToString();
                shownCount++;
            }
            rowIndex++;
        }
    }

    void Start()
    {

    }
    /// <summary>
    /// Rereads PlayerPrefs on every physics step, so progress made elsewhere appears without
    /// reopening the panel.
    /// </summary>
    public void FixedUpdate()
    {
        InitAchieveTXT();
    }
    //切换到  -未完成    
    public void  ClickAchieve()
    {
        UnAchiBtn.sprite = seletImage;
        AchiBtn.sprite = OriImage;
        AchievedPanel.gameObject.SetActive(false);
        UnAchievePanel.gameObject.SetActive(true);
    }
    //切换到 - 已完成
    public void ClickCompleteAchieve()
    {
        UnAchiBtn.sprite = OriImage;
        AchiBtn.sprite = seletImage;
        AchievedPanel.gameObject.SetActive(true);
        UnAchievePanel.gameObject.SetActive(false);
        // Finished rows are numbered in order with no gaps; if only achievements 1 and 4 are
        // complete, their labels read 1 and 2.
        var DoneIndex = 0;
        int isDone;
        for (var i = 0; i < 22; i++)
        {
            isDone = PlayerPrefs.GetInt("complete" + (i + 1).ToString());
            if (isDone == 1)
            {
                Achieveditems[i].SetActive(true);
                IndexAchievement[i].text = (DoneIndex + 1).ToString();
                DoneIndex++;
            }
            else
            {
                Achieveditems[i].SetActive(false);
            }
        }
    }
    /// <summary>
    /// Writes the same reward labels as the first half of InitAchieveTXT, without touching
    /// progress, targets or buttons.
    /// </summary>
    void setReward()
    {
        int isdone, level;
        string LevelS;

        for (int i = 0; i < 22; i++)
        {
            isdone = PlayerPrefs.GetInt("complete" + (i + 1).ToString());
            if (isdone == 1)
            {

                continue;
            }
            //为下一個成就项目奖励赋值
            LevelS = "AchievementLevel" + (1 + i).ToString();
            level = PlayerPrefs.GetInt(LevelS, 0);
            // The stored level picks the tier, so it must stay below the array length; a level of
            // 0 selects the first tier.
            var reward = AchievementReward[i][level];
            if (reward > 0)
            {
                {
                    BtnAchieve[i].transform.GetChild(0).transform.GetComponent<Text>().text = reward.ToString();
                }
            }
            else
            {
                {
                    // A diamond reward is stored negative and shown positive, so -10 is displayed
                    // as 10.
                    BtnAchieve[i].transform.GetChild(0).transform.GetComponent<Text>().text = (-1 * reward).ToString();
                }
            }
        }
    }
    /// <summary>
    /// For each unfinished achievement, shows the current tier's reward and target. It also shows
    /// the progress, capped at the target, and turns the claim button on once progress reaches the
    /// target.
    /// </summary>
    void InitAchieveTXT()
    {
        int isdone, level;
        for (int i = 0; i < 22; i++)
        {
            isdone = PlayerPrefs.GetInt("complete" + (i + 1).ToString());
            if (isdone == 1)
            {
                // A finished achievement has no tier left to read, so its row is hidden and the
                // lookups below are skipped.
                Achievingitems[i].SetActive(false);
                continue;
            }
            //为下一個成就项目奖励赋值
            string LevelS = "AchievementLevel" + (1 + i).ToString();
            level = PlayerPrefs.GetInt(LevelS, 0);
            var reward = AchievementReward[i][level];
            if (reward > 0)
            {
                {
                    BtnAchieve[i].transform.GetChild(0).transform.GetComponent<Text>().text = reward.ToString();
                }
            }
            else
            {
                {
                    BtnAchieve[i].transform.GetChild(0).transform.GetComponent<Text>().text = (-1 * reward).ToString();
                }
            }
            //设置目标成就数目
            {
                // The target comes from DataManager.Instance.AchievementItems at the same level
                // that indexes the reward.
                TargetTxt[i].text = DataManager.Instance.AchievementItems[i][PlayerPrefs.GetInt(LevelS, 0)].ToString();
            }
            //设置成就完成进度
            string AchieveProgress = "Achievement" + (1 + i).ToString();
            //成就达到当前等级
            if (PlayerPrefs.GetInt(AchieveProgress) >= DataManager.Instance.AchievementItems[i][PlayerPrefs.GetInt(LevelS, 0)])
            {
                // Once reached, the progress label shows the target rather than the raw counter,
                // so it never reads past it.
                AchieveTxt[i].text = DataManager.Instance.AchievementItems[i][PlayerPrefs.GetInt(LevelS, 0)].ToString();
                //可以领奖
                BtnAchieve[i].GetComponent<Image>().enabled = true;
                BtnAchieve[i].GetComponent<Button>().enabled = true;
            }
            else
            {
                BtnAchieve[i].GetComponent<Image>().enabled = false;
                BtnAchieve[i].GetComponent<Button>().enabled = false;
                AchieveTxt[i].text = PlayerPrefs.GetInt(AchieveProgress).ToString();
            }
        }
    }
    public void ClickBack()
    {
        gameObject.SetActive(false);
    }
    //领取按钮
    public void ClickGetReward(int btnIndex)
    {
        string LevelS = "AchievementLevel" + (1 + btnIndex).ToString();
        // The sign of the tier's reward chooses the currency. For a reward of -10 the diamond
        // count becomes count - (-10), which is 10 more.
        if (AchievementReward[btnIndex][PlayerPrefs.GetInt(LevelS)] > 0)
        {
            //获金币
            DataManager.Instance.SetGoleNum(DataManager.Instance.GetGoldNum() +AchievementReward[btnIndex][PlayerPrefs.GetInt(LevelS)]);
            //保存数据
            DataManager.Instance.SetSaveData();
            DataManager.Instance.AddTotalCoins(AchievementReward[btnIndex][PlayerPrefs.GetInt(LevelS)],0);
        }
        else
        {
            //消耗钻石
            DataManager.Instance.SetDiamondNum(DataManager.Instance.GetDiamondNum() - AchievementReward[btnIndex][PlayerPrefs.GetInt(LevelS)]);
            //保存数据
            DataManager.Instance.SetSaveData();
        }
        // Moving the level up makes the next refresh show the next tier's reward and target.
        PlayerPrefs.SetInt(LevelS, 1 + PlayerPrefs.GetInt(LevelS));
        // Level equal to the array length means every tier is claimed; gunUpgrade is complete
        // after its fourth claim.
        if (PlayerPrefs.GetInt(LevelS) == AchievementReward[btnIndex].Length)
        {
            PlayerPrefs.SetInt("complete" + (1 + btnIndex).ToString(), 1);
        }
        // Refreshes at once, so the button hides and the labels change without waiting for
        // FixedUpdate.
        InitAchieveTXT();
        
    }
}
