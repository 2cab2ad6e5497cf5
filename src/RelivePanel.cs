/*
 * Revive offer shown after the player dies. Start marks the player dead and hooks up the buttons.
 * Each OnEnable starts a 9-to-0 sprite countdown that ends by swapping this panel for LostPanel.
 * Reviving costs a rewarded video, capped per day through DataManager counters, or payDaimondNum
 * diamonds. A diamond shortfall pauses the game and opens GoldLackPagePanel. Back pushes LostPanel
 * onto the stack and opens it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class RelivePanel : MonoBehaviour
{

    public Button watchVideo;
    public Button payDiamond;
    public Button back;
    public Transform cuntDown;
    public Sprite[] cuntDownNums;
    /// <summary>
    /// Set when a video revive succeeds; its Ticks are saved as the last watch time.
    /// </summary>
    System.DateTime time;
    public int payDaimondNum;

    // Use this for initialization
    void Start()
    {
        Player.instance.IsJueseDie = true;
        EventTriggerListener.Get(watchVideo.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(payDiamond.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(back.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }

    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == watchVideo.gameObject)
        {
            SetWatchVideo();
        }
        if (go == payDiamond.gameObject)
        {
            SetPayDiamond();
        }
        if (go == back.gameObject)
        {
            SetBack();
        }
    }

    void OnEnable()
    {
        // Counts from index 9 down to 0, so cuntDownNums needs 10 sprites, and LostPanel opens
        // after about 10 seconds.
        ShowcCuntDown(9);
    }

    // Update is called once per frame
    void Update()
    {
        // When islive is set and at least 5 diamonds are held, the flag is cleared and a paid
        // revive is tried once. If payDaimondNum is above 5, for example 7 held against a cost of
        // 10, SetPayDiamond takes the shortfall branch.
        if (DataManager.Instance.GetDiamondNum() - 5 >= 0 && DataManager.Instance.islive)
        {
            DataManager.Instance.islive = false;
            SetPayDiamond();
        }

    }


    public void SetBack()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[2]);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.RelivePanel);
        // LostPanel is pushed onto the panel stack before it opens; the countdown end opens it
        // without pushing.
        DataManager.Instance.uiPanels.Add(EnumUIType.LostPanel);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.LostPanel);
    }

    public void SetADPos()
    {
        // Chapters 0 to 9 map to ADPos -21 to -30, and any other chapter maps to -31; for example,
        // chapter 4 gives -25. SetWatchVideo passes ADPos to the ad call.
        switch (DataManager.Instance.curSelectChapterI)
        {
            case 0:
                DataManager.Instance.ADPos = -21;
                break;
            case 1:
                DataManager.Instance.ADPos = -22;
                break;
            case 2:
                DataManager.Instance.ADPos = -23;
                break;
            case 3:
                DataManager.Instance.ADPos = -24;
                break;
            case 4:
                DataManager.Instance.ADPos = -25;
                break;
            case 5:
                DataManager.Instance.ADPos = -26;
                break;
            case 6:
                DataManager.Instance.ADPos = -27;
                break;
            case 7:
                DataManager.Instance.ADPos = -28;
                break;
            case 8:
                DataManager.Instance.ADPos = -29;
                break;
            case 9:
                DataManager.Instance.ADPos = -30;
                break;
            default:
                DataManager.Instance.ADPos = -31;
                break;
        }
    }

    void OnDisable()
    {
    }

    public void SetWatchVideo()
    {
        // Counted on every press, even when the daily cap is hit or the ad fails.
        DataManager.Instance.revieveCount++;

        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);


        // Passes the saved last-watch ticks so the daily count can be reset; long.Parse throws if
        // the stored string is not a number.
        DataManager.Instance.JudgeTimeSurpassOneDayInWatchVideo(long.Parse(DataManager.Instance.GetLastWatchTimeInRelive()), ref DataManager.Instance.curReliveVideoShowCntConfig);
        // At the cap, a TextPanel is shown for 3 seconds instead of an ad.
        if (DataManager.Instance.curReliveVideoShowCntConfig >= DataManager.Instance.ReliveVideoShowCntConfig)
        {
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.TextPanel);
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
                    // The pre-increment saves the count that includes this watch.
                    DataManager.Instance.SetReliveWatchVideoNum(++DataManager.Instance.curReliveVideoShowCntConfig);
                    Player.instance.IsJueseDie = false;
                    Debug.Log("广告cg");
                    Player.instance.SetPlayerRevive();
                    Singleton<UIManager>.mInstance.CloseUI(EnumUIType.RelivePanel);
                    // Removes the top stack entry, on the expectation that it is this panel;
                    // RemoveAt throws if the stack is empty.
                    DataManager.Instance.uiPanels.RemoveAt(DataManager.Instance.uiPanels.Count - 1);


                    time = System.DateTime.Now;
                    DataManager.Instance.SetLastWatchTimeInRelive(time.Ticks.ToString());
                    GamePanel.instance.ShowRoleInit();
                }
                else
                {
                    // Only the cooldown result code shows an alert; other failures do nothing.
                    if (code == AdPlayResultCode.AD_CDING)
                    {
                        GameManager.instance.ShowAlertTips("This day video is up to the limit. Please try again tomorrow.");
                    }
                }
            });
        }

    }

    IEnumerator WaitForTimeClossTextPanel()
    {
        yield return new WaitForSeconds(3.0f);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.TextPanel);
    }

    public void SetPayDiamond()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        // With 12 diamonds and a cost of 10, the player revives and 2 remain.
        if (DataManager.Instance.GetDiamondNum() - payDaimondNum >= 0)
        {
            Player.instance.IsJueseDie = false;
            Player.instance.SetPlayerRevive();
            DataManager.Instance.SetDiamondNum(DataManager.Instance.GetDiamondNum() - payDaimondNum);
            Singleton<UIManager>.mInstance.CloseUI(EnumUIType.RelivePanel);
            DataManager.Instance.uiPanels.RemoveAt(DataManager.Instance.uiPanels.Count - 1);

            GamePanel.instance.ShowRoleInit();
        }
        else
        {
            // The shortfall pauses play and sets goldAndDiamond to 2 and ADPos to -3 before
            // GoldLackPagePanel opens.
            DataManager.Instance.goldAndDiamond = 2;
            TimeScale.SetPause(true);
            DataManager.Instance.isShowTopAndDown = true;
            DataManager.Instance.ADPos = -3;
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GoldLackPagePanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.GoldLackPagePanel);
        }
    }
    public void ShowcCuntDown(int mtime)
    {
        StartCoroutine(WaitShowcCuntDown(mtime));
    }

    IEnumerator WaitShowcCuntDown(int mtime)
    {
        while (mtime >= 0)
        {
            // mtime indexes the sprite array directly, so it must stay below cuntDownNums.Length.
            cuntDown.GetComponent<Image>().sprite = cuntDownNums[mtime];

            yield return new WaitForSeconds(1.0f);

            mtime--;
        }

        if (mtime < 0)
        {
            // Reached only after the countdown runs out.
            Singleton<UIManager>.mInstance.CloseUI(EnumUIType.RelivePanel);
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.LostPanel);
        }


    }


}
