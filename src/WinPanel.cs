/*
 * Runs the victory screen shown after a level ends, in either an endless-mode layout or a
 * normal-chapter layout. Awake picks the layout and slides the panel in. OnEnable then computes
 * the score, fills the texts, looks up the chapter's gold row, advances saved progress, animates
 * the stars and enables the buttons after two seconds. Opening a reward box writes amount and type
 * into DataManager and opens AwardPagePanel. ClickTimes, firstOpen and two ad flags are shared
 * between clickOpenBox and ClickOpenAnother. Leaving goes through OnClickExitSure, which loads the
 * "Clear" scene and then opens SelectGunPanel or RoleupgradePanel.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System;
using UnityEngine.UI;
using System.Collections.Generic;

public class WinPanel : MonoBehaviour
{
    public Button returnBtn;
    public Button gdBtn;

    public Button upgradeBtn;

    public Button watchVideo;

    public Vector3 posStar;

    /// <summary>
    /// Star objects, matched by index with starPos. OnEnable uses entries 0 to openStarNum - 1, so
    /// both arrays need as many entries as the highest star count SetGoldAward can give, which is
    /// 5.
    /// </summary>
    public GameObject[] stars;

    public Transform[] starPos;

    /// <summary>
    /// Star count from 0 to 5, chosen by SetGoldAward from the score tier.
    /// </summary>
    public int openStarNum;

    public GameObject top;

    /// <summary>
    /// Gates every handler in OnButtonClick. The normal-chapter branch of OnEnable clears it, and
    /// WaitForClick sets it two seconds after each enable.
    /// </summary>
    public bool isclick = false;

    /// <summary>
    /// Computed in OnEnable as HeadKillNum * headKillScor + DataManager score * nomoreKillNum. For
    /// example, 3 * 50 + 10 * 12 = 270.
    /// </summary>
    public int score;

    public Text nomoreKillnum;

    public Text headKillnum;

    public Text totalScore;

    public Text goldAward;

    public Text textMess;

    public GameObject BGPanel;

    public GameObject InfoText1;
    public GameObject InfoText2;
    public GameObject InfoText3;
    public GameObject InfoText4;
    public GameObject BoxPanel;
    public GameObject EndlesswinP;
    public Text EndlessTime;
    public Text endlessScore;
    public Text endlessHeadshot;
    public Text endlessKill;

    public GameObject GOEndlessTime;
    public GameObject GOendlessScore;
    public GameObject GOendlessHeadshot;
    public GameObject GOendlessKill;
    /// <summary>
    /// Whole seconds, truncated, assigned only in Awake and only in endless mode. OnEnable formats
    /// it after Awake has run.
    /// </summary>
    public int CurPointTime; //当前关卡完成时间

    public GameObject Btn1;
    public GameObject Btn2;
    public GameObject EndlessBoxP;
    /// <summary>
    /// Peak scale of the pulse that WaitShowStar plays once a star lands.
    /// </summary>
    Vector3 starSizeData = new Vector3(1.35f, 1.35f, 1.35f);
    /// <summary>
    /// Base gold for every box roll. SetGoldAward or SetGoldAwardInAwardLevel sets it before any
    /// box can be opened.
    /// </summary>
    private int RewardGoldNumber;
    public Button OpenAnotherbox;
    public Button BtnBox1;
    public Button BtnBox2;
    public Button BtnBox3;
    public Sprite openBoxPic;
    public Sprite CloseBoxPic;

    /// <summary>
    /// Index of the box opened most recently. ClickOpenAnother disables that box and re-enables the
    /// other two. Any value other than 0 or 1 falls into its branch that disables box 3.
    /// </summary>
    private int firstOpen = 0;

    /// <summary>
    /// Boxes opened so far in chapters below 32, where it caps opens at two. The chapter 32 and
    /// above branch only reads it and disables the box buttons instead.
    /// </summary>
    public int ClickTimes = 0;

    /// <summary>
    /// Set before the extra-box ad result is known. A failed or cancelled ad therefore still blocks
    /// ClickOpenAnother from running again.
    /// </summary>
    bool isClickADaddtimes = false;
    public GameObject BtnADsAddtime;
    /// <summary>
    /// One row of the per-level gold table, matched on curLevel against curSelectChapterI.
    /// totalscore is the full-marks score threshold, and awarrdGold is doubled before it reaches
    /// SetGoldAward.
    /// </summary>
    [Serializable]
    public class PassAward
    {
        public int curLevel;
        public float totalscore;
        public int awarrdGold;
    }

    public List<PassAward> passAward = new List<PassAward>();

    /// <summary>
    /// Set when the ClickOpenAnother ad succeeds, so clickOpenBox opens the second box without
    /// showing its own ad.
    /// </summary>
    private bool isWatchADSSuv = false;

    /// <summary>
    /// Read by StartGoBackCapter after the scene load to choose RoleupgradePanel over
    /// SelectGunPanel.
    /// </summary>
    private bool isJumpRoleUpadte;

    /// <summary>
    /// awarrdGold of the matched passAward row, or 0 when none matched. It is doubled for the
    /// game-over log and used by SetWatchVideo.
    /// </summary>
    int awardNumber = 0;

    /// <summary>
    /// Moment of the last successful win-screen video. It is saved as ticks for the next
    /// daily-limit check.
    /// </summary>
    private DateTime time;
    #region 无尽模式操作
    /// <summary>
    /// Runs before the first OnEnable. That lets OnEnable format CurPointTime, which is set here.
    /// </summary>
    private void Awake()
    {
        if (DataManager.Instance.IsEndlessPoint)//无尽模式进入
        {
            // After endless point 29, Btn1 is hidden and Btn2 is moved to x = 0, leaving a single
            // centered button.
            if (DataManager.Instance.CurSlectEndlessPoint == 29)//通过最后一关
            {
                Btn1.SetActive(false);
                Btn2.transform.localPosition = new Vector3(0, Btn2.transform.localPosition.y, Btn2.transform.localPosition.z);
            }
            PlayerPrefs.SetInt("Task7", 1);
            // Elapsed time since the level started. Truncating gives whole seconds: 125,900 ms
            // becomes 125 s.
            TimeSpan ts = DateTime.Now.Subtract(GamePanel.instance.StartTimes);
            Debug.Log("总时间" + ts.TotalMilliseconds);
            CurPointTime = (int)(ts.TotalMilliseconds / 1000);
            // Daily task 11: the longest endless run today, in whole minutes.
            PlayerPrefs.SetInt("Task11", Math.Max(PlayerPrefs.GetInt("Task11"), CurPointTime / 60));
            EndlesswinP.SetActive(true);
            BGPanel.SetActive(false);
            // 0.2 s slide to local y = -40. Its completion starts the first endless text reveal,
            // so the sequence begins only after the panel has arrived.
            EndlesswinP.transform.DOLocalMoveY(-40, 0.2f).OnComplete(() =>
            {
                endlessTxt1Sacle();
            });
            
        }
        else
        {
            EndlesswinP.SetActive(false);
            BGPanel.SetActive(true);
            // Same slide for the normal layout. It chains into the first info text instead.
            BGPanel.transform.DOLocalMoveY(-40, 0.2f).OnComplete(() =>
            {
                infoText1Scale();
            });
            
        }
    }

    /// <summary>
    /// Each endless step shows one hidden object and plays its DOTweenAnimation forward. A second
    /// call does not rewind a tween that has already finished.
    /// </summary>
    public void endlessTxt1Sacle()
    {
        GOEndlessTime.SetActive(true);
        GOEndlessTime.GetComponent<DOTweenAnimation>().DOPlayForward();
    }

    public void endlessTxt2Sacle()
    {
        GOendlessKill.SetActive(true) ;
        GOendlessKill.GetComponent<DOTweenAnimation>().DOPlayForward();
    }

    public void endlessTxt3Sacle()
    {
        GOendlessHeadshot.SetActive(true);
        GOendlessHeadshot.GetComponent<DOTweenAnimation>().DOPlayForward();
    }

    public void endlessTxt4Sacle()
    {
       
        GOendlessScore.SetActive(true);
        GOendlessScore.GetComponent<DOTweenAnimation>().DOPlayForward();
    }

    /// <summary>
    /// Shows the endless reward box panel. ClickEndlessBox hides it again after one claim.
    /// </summary>
    public void endlessSetbox()
    {
        EndlessBoxP.SetActive(true);
    }

    /// <summary>
    /// Shows both endless buttons. Awake may have hidden Btn1 for the final point, and this makes
    /// it visible again.
    /// </summary>
    public void endlessScaleOver()
    {
        Btn1.SetActive(true);
        Btn2.SetActive(true);
    }
    #endregion

    #region UI滚动
    /// <summary>
    /// DORestart rewinds before playing, so calling an info step again replays it from the start,
    /// unlike the endless steps.
    /// </summary>
    public void infoText1Scale()
    {
        InfoText1.SetActive(true);
        InfoText1.GetComponent<DOTweenAnimation>().DORestart();
    }

    public void infoText2Scale()
    {
        InfoText2.SetActive(true);
        InfoText2.GetComponent<DOTweenAnimation>().DORestart();
    }

    public void infoText3Scale()
    {
        InfoText3.SetActive(true);
        InfoText3.GetComponent<DOTweenAnimation>().DORestart();


    }
    public void infoText4Scale()
    {
    }
    #endregion

    /// <summary>
    /// Award is 100 + 30 per endless point. OnEnable has already advanced CurSlectEndlessPoint, so
    /// finishing point 5 gives 100 + 6 * 30 = 280. At the final point it stays 29, giving 970.
    /// </summary>
    public void ClickEndlessBox()
    {
        DataManager.Instance.gunsp = 3;
        DataManager.Instance.awardNum = 100 + DataManager.Instance.CurSlectEndlessPoint  * 30;
        DataManager.Instance.awardtype = AwardType.BuyGold;
        UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);

        // Hiding the panel here allows the box to be claimed only once per showing.
        EndlessBoxP.SetActive(false);
    }

    public void InfoShowOver()
    {
        // The coroutine belongs to this component, so deactivating the panel within the second
        // cancels the box reveal.
        StartCoroutine(waitShowBoxP());
    }

    IEnumerator waitShowBoxP()
    {
        yield return new WaitForSeconds(1);
        BoxPanel.SetActive(true);

    }




    void Start()
    {
        // Counts Task6 only when the finished chapter equals the saved MissionPoint value.
        if (DataManager.Instance.curSelectChapterI == PlayerPrefs.GetInt("MissionPoint"))
        {
            PlayerPrefs.SetInt("Task6", PlayerPrefs.GetInt("Task6") + 1);
        }

        // Chapters 32 to 37 inclusive set Task8.
        if (DataManager.Instance.curSelectChapterI >=32&& DataManager.Instance.curSelectChapterI <= 37)
        {
            PlayerPrefs.SetInt("Task8", 1);
        }

      
        PromotionManager.instance.LoadData();

        isJumpRoleUpadte = false;
        // The video button stays hidden until teacherStep reaches 16.
        if (DataManager.Instance.teacherStep < 16)
        {
            watchVideo.gameObject.SetActive(false);
        }
        else
        {
            watchVideo.gameObject.SetActive(true);
        }

        // Start runs once per component, so these handlers are registered once, while OnEnable may
        // run many times.
        EventTriggerListener.Get(returnBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick, new object[0]);
        EventTriggerListener.Get(watchVideo.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick, new object[0]);
        EventTriggerListener.Get(upgradeBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick, new object[0]);
    }



    void Update()
    {
        // The flag is cleared when it is read, so gdBtn is activated once for each time the flag
        // is raised.
        if (PromotionManager.instance.isLoadDate)
        {
            PromotionManager.instance.isLoadDate = false;
            gdBtn.gameObject.SetActive(true);
        }
        if (DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].level >= 12)
        {
        }
    }

    /// <summary>
    /// Used for chapters 32 and above instead of the star table. No star count is set on this path.
    /// </summary>
    public void SetGoldAwardInAwardLevel()
    {
        goldAward.text = GamePanel.instance.SetAwardlevelAward()+"";
        RewardGoldNumber = GamePanel.instance.SetAwardlevelAward();
    }
    /// <summary>
    /// Opens box index 0 to 2. Each roll sets the award page data, then opens the award page, which
    /// adds the gold and counts it. The swap sprite only changes for indices 0 to 2.
    /// </summary>
    public void clickOpenBox(int index)
    {
        // Chapters 32 and above get a single box. A roll of 0–32 gives the base amount, 33–65
        // gives base + 20%, and 66–99 gives base − 10%. With base 250 that is 250, 300 or 225.
        if (DataManager.Instance.curSelectChapterI >= 32)
        {
            if (ClickTimes > 0)
            {
                return;
            }
            else
            {
                int randomNum = UnityEngine.Random.Range(0, 100);
                if (randomNum < 33)
                {
                    DataManager.Instance.gunsp = 3;
                    DataManager.Instance.awardNum = RewardGoldNumber;
                    DataManager.Instance.awardtype = AwardType.WatchVideoGetGold;
                    UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                }
                else if (randomNum < 66)
                {
                    DataManager.Instance.gunsp = 3;
                    DataManager.Instance.awardNum = RewardGoldNumber + (int)(RewardGoldNumber * 0.2f);
                    DataManager.Instance.awardtype = AwardType.WatchVideoGetGold;
                    UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                }
                else
                {
                    DataManager.Instance.gunsp = 3;
                    DataManager.Instance.awardNum = RewardGoldNumber - (int)(RewardGoldNumber * 0.1f);
                    DataManager.Instance.awardtype = AwardType.WatchVideoGetGold;
                    UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                }
                // After the single open, the extra-box offer is hidden, the return button is
                // centered, and all three boxes are disabled so none can be tapped again.
                OpenAnotherbox.gameObject.SetActive(false);
                returnBtn.gameObject.SetActive(true);
                returnBtn.transform.localPosition = new Vector3(0, returnBtn.transform.localPosition.y, returnBtn.transform.localPosition.z);

                BtnBox1.gameObject.GetComponent<Button>().enabled = false;
                BtnBox2.gameObject.GetComponent<Button>().enabled = false;
                BtnBox3.gameObject.GetComponent<Button>().enabled = false;
                firstOpen = index;
                switch (index)
                {
                    case 0:
                        BtnBox1.GetComponent<Image>().sprite = openBoxPic;
                        break;
                    case 1:
                        BtnBox2.GetComponent<Image>().sprite = openBoxPic;
                        break;
                    case 2:
                        BtnBox3.GetComponent<Image>().sprite = openBoxPic;
                        break;
                    default:
                        break;
                }
            }
        }
        else
        {
            // Chapters below 32 allow at most two opens. The first open is free, and the second
            // needs an ad unless ClickOpenAnother already ran one successfully.
            if (ClickTimes > 1)
            {
                return;
            }
            else
            {
                if (ClickTimes == 1 && !isWatchADSSuv)
                {
                    // Everything after the ad happens only in its success callback. On failure
                    // ClickTimes stays 1, so tapping a box retries the ad.
                    GMGSDK.ShowAdAndVideo(-2, (result, adType, code, cdTime) =>
                    {
                        Debug.Log(adType);
                        if (result)
                        {
                            PlayerPrefs.SetInt("Achievement19", PlayerPrefs.GetInt("Achievement19") + 1);
                            if (ClickTimes > 0)
                            {
                                OpenAnotherbox.gameObject.SetActive(false);
                                returnBtn.transform.localPosition = new Vector3(0, returnBtn.transform.localPosition.y, returnBtn.transform.localPosition.z);
                            }

                            // A roll of 0–44 gives the base gold, 45–89 gives base + 10%, and
                            // 90–99 gives 2 diamonds with gunsp 0. With base 200 the gold outcomes
                            // are 200 and 220.
                            int randomNum = UnityEngine.Random.Range(0, 100);
                            if (randomNum < 45)
                            {
                                DataManager.Instance.gunsp = 3;
                                DataManager.Instance.awardNum = RewardGoldNumber;
                                DataManager.Instance.awardtype = AwardType.WatchVideoGetGold;
                                UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                            }
                            else if (randomNum < 90)
                            {
                                DataManager.Instance.gunsp = 3;
                                DataManager.Instance.awardNum = RewardGoldNumber + (int)(RewardGoldNumber * 0.1f);
                                DataManager.Instance.awardtype = AwardType.WatchVideoGetGold;
                                UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                            }
                            else if (randomNum < 100)
                            {
                                DataManager.Instance.gunsp = 0;
                                DataManager.Instance.awardNum = 2;
                                DataManager.Instance.awardtype = AwardType.WatchVideoGetDiamond;
                                UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                            }
                            if (isClickADaddtimes)
                            {
                                returnBtn.gameObject.SetActive(true);
                            }
                            else
                            {
                                // The extra-box offer appears only after the first open and only
                                // if ClickOpenAnother has not started yet.
                                if (ClickTimes == 0)
                                {
                                    OpenAnotherbox.gameObject.SetActive(true);
                                }
                                returnBtn.gameObject.SetActive(true);
                            }
                            firstOpen = index;
                            switch (index)
                            {
                                case 0:
                                    BtnBox1.GetComponent<Image>().sprite = openBoxPic;
                                    break;
                                case 1:
                                    BtnBox2.GetComponent<Image>().sprite = openBoxPic;
                                    break;
                                case 2:
                                    BtnBox3.GetComponent<Image>().sprite = openBoxPic;
                                    break;
                                default:
                                    break;
                            }
                            // Incremented last, so the ClickTimes == 0 checks above still see the
                            // count from before this open.
                            ClickTimes++;
                        }
                    });
                    return;
                }
                else
                {
                    // The first open, or the second when the ClickOpenAnother ad already paid for
                    // it. ClickTimes > 0 marks the second, which hides the offer and centers the
                    // return button.
                    if (ClickTimes > 0)
                    {
                        OpenAnotherbox.gameObject.SetActive(false);
                        returnBtn.transform.localPosition = new Vector3(0, returnBtn.transform.localPosition.y, returnBtn.transform.localPosition.z);
                    }

                    // Same odds and amounts as the ad callback above.
                    int randomNum = UnityEngine.Random.Range(0, 100);
                    if (randomNum < 45)
                    {
                        DataManager.Instance.gunsp = 3;
                        DataManager.Instance.awardNum = RewardGoldNumber;
                        DataManager.Instance.awardtype = AwardType.WatchVideoGetGold;
                        UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                    }
                    else if (randomNum < 90)
                    {
                        DataManager.Instance.gunsp = 3;
                        DataManager.Instance.awardNum = RewardGoldNumber + (int)(RewardGoldNumber*0.1f);
                        DataManager.Instance.awardtype = AwardType.WatchVideoGetGold;
                        UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                    }
                    else if (randomNum < 100)
                    {
                        DataManager.Instance.gunsp = 0;
                        DataManager.Instance.awardNum = 2;
                        DataManager.Instance.awardtype = AwardType.WatchVideoGetDiamond;
                        UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                    }
                    if (isClickADaddtimes)
                    {
                        returnBtn.gameObject.SetActive(true);
                    }
                    else
                    {
                        if (ClickTimes == 0)
                        {
                            OpenAnotherbox.gameObject.SetActive(true);
                        }
                        returnBtn.gameObject.SetActive(true);
                    }
                    firstOpen = index;
                    switch (index)
                    {
                        case 0:
                            BtnBox1.GetComponent<Image>().sprite = openBoxPic;
                            break;
                        case 1:
                            BtnBox2.GetComponent<Image>().sprite = openBoxPic;
                            break;
                        case 2:
                            BtnBox3.GetComponent<Image>().sprite = openBoxPic;
                            break;
                        default:
                            break;
                    }
                    // Once this reaches 2, the guard at the top rejects every further tap.
                    ClickTimes++;
                }
            }
        }
    }

    /// <summary>
    /// 额外再开一个
    /// </summary>
    public void ClickOpenAnother()
    {
        // Runs at most once per panel, because the flag is set before the ad result is known.
        if (isClickADaddtimes)
        {
            return;
        }
        else
        {
            isClickADaddtimes = true;
            BtnADsAddtime.SetActive(false);
            returnBtn.transform.localPosition = new Vector3(0, returnBtn.transform.localPosition.y, returnBtn.transform.localPosition.z);
           GMGSDK.ShowAdAndVideo(-2, (result, adType, code, cdTime) =>
            {
                Debug.Log(adType);
                if (result)
                {
                    isWatchADSSuv = true;
                    PlayerPrefs.SetInt("Task9", 1);
                    PlayerPrefs.SetInt("Achievement19", PlayerPrefs.GetInt("Achievement19") + 1);
                    // Re-enables every box except the one already opened, so the next clickOpenBox
                    // call must use a different box. In chapters below 32 the boxes were not
                    // disabled by the first open.
                    if (firstOpen == 0)
                    {
                        BtnBox1.gameObject.GetComponent<Button>().enabled = false;
                        BtnBox2.gameObject.GetComponent<Button>().enabled = true;
                        BtnBox3.gameObject.GetComponent<Button>().enabled = true;
                    }
                    else if (firstOpen == 1)
                    {
                        BtnBox1.gameObject.GetComponent<Button>().enabled = true;
                        BtnBox2.gameObject.GetComponent<Button>().enabled = false;
                        BtnBox3.gameObject.GetComponent<Button>().enabled = true;
                    }
                    else
                    {
                        BtnBox1.gameObject.GetComponent<Button>().enabled = true;
                        BtnBox2.gameObject.GetComponent<Button>().enabled = true;
                        BtnBox3.gameObject.GetComponent<Button>().enabled = false;
                    }

                }
                else
                {
                    // A cooldown result with time remaining shows the wait in seconds. Every other
                    // failure shows the network message.
                    if (adType == PushType.PushAdPlayResultCodeTag2 && cdTime > 0)
                    {
                        GameManager.instance.ShowAlertTips("Watch too dense video, please try again in" + cdTime + " seconds ");
                    }
                    else
                    {
                        GameManager.instance.ShowAlertTips("The network environment is not good, please try again later.");
                    }
                }
            });
        }

    }

        /// <summary>
        /// Each tier compares the score field strictly against a fraction of sc, so OnEnable must
        /// compute score first. With sc 1000, goldNum 200 and score 650, the &gt; 600 tier gives 3
        /// stars and 160 + 20 = 180 gold. A score exactly equal to sc lands in the 4-star tier.
        /// </summary>
        public void SetGoldAward(float sc, int goldNum)
    {
        if(score> sc)
        {
            // Both the 5-star and 4-star tiers pay the full goldNum, as 80% plus 20%.
            int gold = (int)(goldNum * 0.8) + (int)((goldNum * 0.2));
            goldAward.text = gold + "";
            openStarNum = 5;
            RewardGoldNumber = gold;
        }
        else if(score > sc * 0.8)
        {
            int gold = (int)(goldNum * 0.8) + (int)((goldNum * 0.2));
            goldAward.text = gold + "";
            openStarNum = 4;
            RewardGoldNumber = gold;
        }
         else if( score >sc *0.6)
        {
            // The 1- to 3-star tiers pay 80% plus half of the remaining 20%. Each part is
            // truncated separately.
            int gold = (int)(goldNum * 0.8) + (int)((goldNum * 0.2 * 0.5));
            goldAward.text = gold + "";
            openStarNum = 3;
            RewardGoldNumber = gold;
        }
        else if (score > sc * 0.4)
        {
            int gold = (int)(goldNum * 0.8) + (int)((goldNum * 0.2 * 0.5));
            goldAward.text = gold + "";
            openStarNum = 2;
            RewardGoldNumber = gold;
        }
        else if( score > sc*0.2)
        {

            int gold = (int)(goldNum * 0.8) + (int)((goldNum * 0.2 * 0.5));
            goldAward.text = gold + "";
            openStarNum = 1;
            RewardGoldNumber = gold;
        }
        else
        {
            // Scores at or below 20% of sc get 80% and no stars.
            int gold = (int)(goldNum * 0.8);
            goldAward.text = gold + "";
            openStarNum = 0;
            RewardGoldNumber = gold;
        }
    }

    /// <summary>
    /// The three checks are independent, and each does nothing until isclick is set. The return and
    /// upgrade buttons share click sound 2, and the video button uses sound 1.
    /// </summary>
    private void OnButtonClick(GameObject go, System.Object _args, params System.Object[] _params)
    {
        if (go == returnBtn.gameObject&&isclick)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[2]);
            SetReturnBtn();
        }
        if (go == watchVideo.gameObject&&isclick)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
            SetWatchVideo();
        }
        if (go == upgradeBtn.gameObject && isclick)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[2]);
            SetUpgrade();
        }
    }

    /// <summary>
    /// Sets the flag, then takes the normal exit path, where StartGoBackCapter reads it.
    /// </summary>
    public void SetUpgrade()
    {
        isJumpRoleUpadte = true;
        SetReturnBtn();
    }

    public void SetReturnBtn()
    {
        OnClickExitSure();
    }

    /// <summary>
    /// OnEnable already advanced CurSlectEndlessPoint, so this loads the next point. At the final
    /// point it reloads point 29.
    /// </summary>
    public void ClickNextPoint()
    {
        TimeScale.SetPause(false);
        GameManager.instance.gamestate = GameState.Failed;
        UIManager.mInstance.CloseUI(EnumUIType.GamePanel);
        UIManager.mInstance.CloseUI(EnumUIType.WinPanel);
        DataManager.Instance.uiPanels.Clear();
        LevelManager.instance.EndlessloadGameLevel(DataManager.Instance.CurSlectEndlessPoint);

    }


    /// <summary>
    /// Unpauses, marks the level over, shows the loading panel and switches music to the UI track
    /// chosen by the saved UIBGM index, before the scene change starts.
    /// </summary>
    public void OnClickExitSure()
    {
        TimeScale.SetPause(false);
        LevelManager.instance.isGameOver = true;
        GameManager.instance.gamestate = GameState.Failed;
        UIManager.mInstance.OpenUI(EnumUIType.PanelLoading);
        SoundManager.self.SetPlayBgAC(SoundManager.self.ef_UI[PlayerPrefs.GetInt("UIBGM")]);
        StartCoroutine(StartGoBackCapter());
    }

    /// <summary>
    /// Pools are hidden before the "Clear" scene loads. The panels close and uiPanels is rebuilt
    /// only after StartLoadScene has finished.
    /// </summary>
    IEnumerator StartGoBackCapter()
    {
        ResourcePool.Instance.SetHideAll();
        GameManager.instance.UIPool.SetHideAll();
        yield return StartCoroutine(UIManager.mInstance.GetUIObject(EnumUIType.PanelLoading).GetComponent<PanelLoading>().StartLoadScene("Clear", false, false));
        UIManager.mInstance.CloseUI(EnumUIType.GamePanel);
        UIManager.mInstance.CloseUI(EnumUIType.WinPanel);
        DataManager.Instance.uiPanels.Clear();
        if (isJumpRoleUpadte)
        {
            isJumpRoleUpadte = false;
            UIManager.mInstance.OpenUI(EnumUIType.RoleupgradePanel);
            // SelectGunPanel is recorded before RoleupgradePanel, although only RoleupgradePanel
            // is opened.
            DataManager.Instance.uiPanels.Add(EnumUIType.SelectGunPanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.RoleupgradePanel);
        }
        else
        {
            UIManager.mInstance.OpenUI(EnumUIType.SelectGunPanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.SelectGunPanel);
        }
    }
    /// <summary>
    /// 设置广告位置
    /// </summary>
    public void SetADPos()
    {
        // Chapters 0 to 9 each get their own ADPos and full-screen ad id, and all other chapters
        // share the default pair. SetWatchVideo later passes ADPos to the video call.
        switch (DataManager.Instance.curSelectChapterI)
        {
            case 0: //第一关
                DataManager.Instance.ADPos = -10;
                DataManager.Instance.OpenScreenAdvertisement(22);//第一关
                break;
            case 1: //第二关
                DataManager.Instance.ADPos = -11;
                DataManager.Instance.OpenScreenAdvertisement(23);
                break;
            case 2://第三关
                DataManager.Instance.ADPos = -12;//第三关
                DataManager.Instance.OpenScreenAdvertisement(24);
                break;
            case 3://第四关
                DataManager.Instance.ADPos = -13;
                DataManager.Instance.OpenScreenAdvertisement(25);
                break;
            case 4://第五关
                DataManager.Instance.ADPos = -14;
                DataManager.Instance.OpenScreenAdvertisement(26);
                break;
            case 5://第六关
                DataManager.Instance.ADPos = -15;
                DataManager.Instance.OpenScreenAdvertisement(27);
                break;
            case 6://第七关
                DataManager.Instance.ADPos = -16;
                DataManager.Instance.OpenScreenAdvertisement(28);
                break;
            case 7://第八关
                DataManager.Instance.ADPos = -17;
                DataManager.Instance.OpenScreenAdvertisement(29);
                break;
            case 8://第九关
                DataManager.Instance.ADPos = -18;
                DataManager.Instance.OpenScreenAdvertisement(30);
                break;
            case 9://第十关
                DataManager.Instance.ADPos = -19;
                DataManager.Instance.OpenScreenAdvertisement(31);
                break;

            default:
                DataManager.Instance.ADPos = -19;
                DataManager.Instance.OpenScreenAdvertisement(32);
                break;
        }
    }

    private void OnEnable()
    {
        score = DataManager.Instance.HeadKillNum * DataManager.Instance.headKillScor + DataManager.Instance.score * DataManager.Instance.nomoreKillNum;
        nomoreKillnum.text = DataManager.Instance.nomoreKillNum + "";
        headKillnum.text = DataManager.Instance.HeadKillNum + "";
        totalScore.text = score + "";
        //无尽模式
        endlessScore.text = score + "";
        endlessKill.text = DataManager.Instance.nomoreKillNum + "";
        endlessHeadshot.text = DataManager.Instance.HeadKillNum + "";
        // Minutes below 10 get a leading zero, and seconds are always two digits. 125 s shows as
        // "02  :  05", and 725 s as "12  :  05".
        if (CurPointTime / 60 < 10)
        {
            EndlessTime.text = "0" + (CurPointTime / 60).ToString() + "  :  " + (CurPointTime % 60).ToString("00");
        }else
        {
            EndlessTime.text = (CurPointTime / 60).ToString() + "  :  " + (CurPointTime % 60).ToString("00");
        }


        // Every matching row is processed, so the last duplicate of a curLevel wins. With no
        // match, the gold text and star count keep their previous values.
        for (int i = 0; i < passAward.Count; i++)
        {
            if (DataManager.Instance.curSelectChapterI == passAward[i].curLevel)
            {
                awardNumber = passAward[i].awarrdGold;
                if (DataManager.Instance.curSelectChapterI < 32)
                {
                    SetGoldAward(passAward[i].totalscore, 2 * awardNumber);
                }
                else
                {
                    Debug.Log("111111111111");
                    SetGoldAwardInAwardLevel();
                }
            }
        }
        // Sent once this level's score and award are known.
        GMGSDK.SendGameOverLog(true, DataManager.Instance.revieveCount, 1000f, score, 20, 2 * awardNumber);

        if (DataManager.Instance.IsEndlessPoint)//无尽模式进入
        {
            PlayerPrefs.SetInt("EndlessTotalScore", PlayerPrefs.GetInt("EndlessTotalScore") + score);
            // Endless progress stops at point 29. Reaching it pins the stored point and records 30
            // for Achievement18.
            if (DataManager.Instance.CurSlectEndlessPoint >= 29)
            {
                DataManager.Instance.SetEndlessPoint(29);
                PlayerPrefs.SetInt("Achievement18", 30);
                DataManager.Instance.CurSlectEndlessPoint = DataManager.Instance.getEndlessPoint();
            }
            else {
                // The stored point only moves forward. With 8 stored, finishing point 5 keeps 8
                // and finishing point 8 stores 9.
                DataManager.Instance.SetEndlessPoint(Math.Max(DataManager.Instance.getEndlessPoint(), DataManager.Instance.CurSlectEndlessPoint + 1));
                PlayerPrefs.SetInt("Achievement18", DataManager.Instance.getEndlessPoint());
                // Advancing the selection makes ClickNextPoint and ClickEndlessBox use the next
                // point.
                DataManager.Instance.CurSlectEndlessPoint++;
            }
        }
        else
        {
            isclick = false;
            // Progress advances only when the finished chapter is the highest unlocked one. For
            // example, unlocked 5 and finished 5 unlocks 6. Unlocking stops below ChapterMaxNum
            // and never goes past 31.
            if (DataManager.Instance.GetUnclockLevelNum() == DataManager.Instance.curSelectChapterI)
            {
                if (DataManager.Instance.GetUnclockLevelNum() < DataManager.Instance.ChapterMaxNum)//ChapterMaxNum 关卡总数
                {
                    if (DataManager.Instance.GetUnclockLevelNum() + 1 > 31)
                    {
                        DataManager.Instance.SetUnclockLevelNum(31);
                    }
                    else
                    {
                        DataManager.Instance.SetUnclockLevelNum(DataManager.Instance.GetUnclockLevelNum() + 1);
                    }
                }
                if (DataManager.Instance.GetPassLevelNum() < DataManager.Instance.ChapterMaxNum - 1)
                {
                    DataManager.Instance.SetPassLevelNum(DataManager.Instance.GetPassLevelNum() + 1);
                }
            }
        }



        // Star i starts after 0.2 + 0.2 * (i + 1) seconds. Five stars land at 0.4, 0.6, 0.8, 1.0
        // and 1.2 s.
        float playTime = 0.2f;
        if (DataManager.Instance.curSelectChapterI < 32)
        {

            for (int i = 0; i < openStarNum; i++)
            {
                playTime += 0.2f;

                stars[i].SetActive(true);
                // Reparented under top before its tween, so the move is relative to top.
                stars[i].transform.SetParent(top.transform);

                StartCoroutine(WaitShowStar(stars[i].transform, starPos[i].localPosition, starSizeData, playTime));

            }
        }
        // Both run on every enable, in endless mode as well as normal chapters.
        StartCoroutine(WaitForClick());
        SetADPos();
    }

    IEnumerator WaitForClick()
    {
        yield return new WaitForSeconds(2.0f);
        isclick = true;
    }

    /// <summary>
    /// Moves and scales the star to 1 over 0.1 s. It then pulses up to the given scale and back
    /// once, because a two-loop Yoyo ends where it started.
    /// </summary>
    IEnumerator WaitShowStar(Transform star, Vector3 targetPos, Vector3 scale, float mtime)
    {
        yield return new WaitForSeconds(mtime);
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[7]);
        star.DOLocalMove(targetPos, 0.1f);
        star.DOScale(Vector3.one, 0.1f);
        yield return new WaitForSeconds(0.1f);
        star.DOScale(scale, 0.1f).SetLoops(2, LoopType.Yoyo);
    }
    private void OnDisable()
    {
        // Endless mode leaves the stars as they are.
        if (DataManager.Instance.IsEndlessPoint)//无尽模式进入
        {
            return;
        }
        for (int i = 0; i < stars.Length; i++)
        {
            // Puts each star back at scale 2 and the fixed position, hidden, so the next enable's
            // tween starts from the same pose.
            stars[i].transform.localScale = new Vector3(2, 2, 2);
            stars[i].transform.localPosition = new Vector3(3.3f, 423, 0);
            stars[i].SetActive(false);
        }
    }
    public void SetWatchVideo()
    {
        Debug.Log("1");
        // The counter is passed by ref, so this call may change it before the limit check. The
        // saved time must parse as a long; an empty or non-numeric value makes long.Parse throw.
        DataManager.Instance.JudgeTimeSurpassOneDayInWatchVideo(long.Parse(DataManager.Instance.GetLastWatchTimeInWin()), ref DataManager.Instance.curWinVideoShowCntConfig);
        // The check is strictly greater, so a count equal to the configured limit still allows a
        // video.
        if (DataManager.Instance.curWinVideoShowCntConfig > DataManager.Instance.WinVideoShowCntConfig)
        {
            Debug.Log("当天看视频次数已过");
            UIManager.mInstance.OpenUI(EnumUIType.TextPanel);
            StartCoroutine(WaitForTimeClossTextPanel());
        }
        else
        {
            GMGSDK.ShowAdAndVideo(DataManager.Instance.ADPos, (result, adType, code, cdTime) =>
            {
                if (result)
                {
                    PlayerPrefs.SetInt("Task9", 1);
                    PlayerPrefs.SetInt("Achievement19", PlayerPrefs.GetInt("Achievement19") + 1);
                    // The pre-increment changes the in-memory counter before it is saved.
                    DataManager.Instance.SetWinWatchVideoNum(++DataManager.Instance.curWinVideoShowCntConfig);
                    Debug.Log("广告cg");
                    textMess.text = "Congratulations! Double reward";
                    textMess.gameObject.SetActive(true);
                    // Adds 2 * awardNumber gold and shows 4 * awardNumber. With awardNumber 100,
                    // 200 gold is added and the text reads 400.
                    DataManager.Instance.SetGoleNum(DataManager.Instance.GetGoldNum() + 2 * awardNumber);
                    goldAward.text = awardNumber * 4 + "";
                    time = System.DateTime.Now;
                    DataManager.Instance.SetLastWatchTimeInWin(time.Ticks.ToString());
                }
                else
                {
                    // Both checks can run on one failure: the daily-limit tip first, then the
                    // cooldown message in textMess.
                    if (code == AdPlayResultCode.Tag2)
                    {
                        GameManager.instance.ShowAlertTips("This day video is up to the limit. Please try again tomorrow.");
                    }
                    if (adType == PushType.PushAdPlayResultCodeTag2 && cdTime > 0)
                    {
                        textMess.text = "Watch too dense video, please try again in" + cdTime + " seconds ";
                        textMess.gameObject.SetActive(true);
                    }
                }
            });
        }
    }
    IEnumerator WaitForTimeClossTextPanel()
    {
        // The limit notice closes itself after 3 s. Deactivating this panel first cancels the
        // close.
        yield return new WaitForSeconds(3.0f);
        UIManager.mInstance.CloseUI(EnumUIType.TextPanel);
    }
}
