/*
 * Runs the settings panel: aim speed, sound volume, background track, a one-time player name, and
 * redeem codes. Start loads the saved slider values, and Update then watches the sliders each
 * frame. Any change is saved to PlayerPrefs, and volume changes are also pushed to SoundManager. A
 * redeem code is checked against its own used-flag in PlayerPrefs. The reward is then written into
 * DataManager fields and the award panel is opened. The three tab methods switch which sub-panel
 * and which highlighted button is shown.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class settingPanel : MonoBehaviour {

    /// <summary>
    /// Last values seen by Update, one per slider. They start at 0, so the first Update after Start
    /// treats every loaded slider value as a change and applies it. The exception is a stored value
    /// of exactly 0, which is skipped.
    /// </summary>
    float tempSliderValue;
    float voiceSliderValue;
    float musicSliderValue;
    [CNName("准星移速")]
    public Slider curSlider;
    [CNName("按钮声音")]
    public Slider voiceCurSlider;
    [CNName("BGM声音")]
    public Slider musicCurSlider;
    [CNName("兑换码文本")]
    public InputField da;
    public InputField username;
    public GameObject ChangenameOj;
    public GameObject NameTitle;
    public GameObject Alredychange;

    private void Awake()
    {
        // The stored track index is zero-based but shown one-based. A missing key reads as 0, so
        // the label shows "BGM 1".
        TXTCurBGM.text = "BGM " + (1 + PlayerPrefs.GetInt("UIBGM"));
    }
    public void setUserName()
    {
       
        // A non-empty stored name means a name was already set, so this method lets the name be
        // set only once. Later calls just replay the tip animation with a message.
        if (PlayerPrefs.GetString("UserName") != string.Empty)
        {
            Alredychange.transform.GetComponent<Text>().text = "The name has been changed!";
            Alredychange.SetActive(true);
            Alredychange.GetComponent<DOTweenAnimation>().DORestart();
        }
        else
        {
            PlayerPrefs.SetString("UserName", username.text);
            ChangenameOj.SetActive(false);
            NameTitle.SetActive(true);
            NameTitle.GetComponent<Text>().text = PlayerPrefs.GetString("UserName");
        }
    }

    private void Start()
    {
        // The second argument is the default used when the key has never been saved.
        curSlider.value = PlayerPrefs.GetFloat("crossStarMoveSpeed", 0.15f);
        //按钮声音
        voiceCurSlider.value = PlayerPrefs.GetFloat("voiceCurSlider", 0.5f);
        //音乐声音
        musicCurSlider.value = PlayerPrefs.GetFloat("musicCurSlider", 0.5f);


        //设置UI
        if (PlayerPrefs.GetString("UserName") != string.Empty)
        {
            // With a stored name, the input row is hidden and the title is shown in its place.
            // Here the title text comes from DataManager.GetUID.
            ChangenameOj.SetActive(false);
            NameTitle.SetActive(true);
            NameTitle.GetComponent<Text>().text = DataManager.Instance.GetUID();
        }
        else
        {
            ChangenameOj.SetActive(true);
            NameTitle.SetActive(false);
        }
    }
    /// <summary>
    /// 键盘点击事件
    /// </summary>
    public void ClickInputField()
    {
        // Matching is an exact, case-sensitive string comparison. Each code has its own
        // RedeemCodeN flag, so a code already used and unknown text both fall through to the same
        // "Invalidation code!" tip.
        switch (da.text)
        {
            case "gameplanningisdead":
                if (PlayerPrefs.GetInt("RedeemCode1") == 1) { TipsPlay(); } else
                {
                    redeemCode1();
                }
                break;
            case "LTDM888888":
                if (PlayerPrefs.GetInt("RedeemCode2") == 1) { TipsPlay(); } else
                {
                    redeemCode2();
                }
                break;
            case "WhosYourDaddy":
                if (PlayerPrefs.GetInt("RedeemCode3") == 1) { TipsPlay(); } else
                {
                    redeemCode3();
                }
                break;
            case "HappyNewYear":
                if (PlayerPrefs.GetInt("RedeemCode4") == 1) { TipsPlay(); } else
                {
                    redeemCode4();
                }
                break;
            case "Mylotsofmoney":
                if (PlayerPrefs.GetInt("RedeemCode5") == 1) { TipsPlay(); } else
                {
                    redeemCode5();
                }
                break;
            case "Iwantalotofdiamonds":
                if (PlayerPrefs.GetInt("RedeemCode6") == 1) { TipsPlay(); } else
                {
                    redeemCode6();
                }
                break;
            case "Pikachu":
                if (PlayerPrefs.GetInt("RedeemCode7") == 1) { TipsPlay(); } else
                {
                    redeemCode7();
                }
                break;
            case "2018HappyNewYear":
                if (PlayerPrefs.GetInt("RedeemCode8") == 1) { TipsPlay(); } else
                {
                    redeemCode8();
                }
                break;
            default:
                {
                    TipsPlay();
                    break;
                }
        }
    }

    /// <summary>
    /// Shared tip for rejected codes. It reuses the Alredychange text object and restarts its
    /// DOTween animation from the beginning.
    /// </summary>
    private void TipsPlay()
    {
        Alredychange.transform.GetComponent<Text>().text = "Invalidation code!";
        Alredychange.SetActive(true);
        Alredychange.GetComponent<DOTweenAnimation>().DORestart();
    }
    /// <summary>
    /// Hides the tip and puts back its position and opacity, so the next DORestart starts from the
    /// same visible state.
    /// </summary>
    public void TipsReset()
    {
        Alredychange.SetActive(false);
        Alredychange.transform.localPosition = Vector3.zero;
        Alredychange.transform.GetComponent<Text>().DOFade(1, 0.1f);
    }


    #region 兑换码事件
    /// <summary>
    /// 兑换码1  gameplanningisdead
    /// </summary>
    void redeemCode1()
    {
        // The used-flag is saved before the panel opens. The reward values are then written into
        // DataManager, so they are in place by the time OpenUI runs. The redeem methods below
        // differ only in these three values and in their flag key.
        PlayerPrefs.SetInt("RedeemCode1", 1);
        DataManager.Instance.gunsp = 0;
        DataManager.Instance.awardNum = 20;
        DataManager.Instance.awardtype = AwardType.WatchVideoGetDiamond;
        UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
    }
    /// <summary>
    /// 兑换码2 LTDM888888
    /// </summary>
    void redeemCode2()
    {
        PlayerPrefs.SetInt("RedeemCode2", 1);
        DataManager.Instance.gunsp = 1;
        DataManager.Instance.awardNum = 88;
        DataManager.Instance.awardtype = AwardType.WatchVideoGetDiamond;
        UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
    }
    /// <summary>
    /// 兑换码3   WhosYourDaddy
    /// </summary>
    void redeemCode3()
    {
        PlayerPrefs.SetInt("RedeemCode3", 1);
        DataManager.Instance.gunsp = 3;
        DataManager.Instance.awardNum = 1000;
        DataManager.Instance.awardtype = AwardType.WatchVideoGetGold;
        UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
    }
    /// <summary>
    /// 兑换码4   HappyNewYear
    /// </summary>
    void redeemCode4()
    {
        PlayerPrefs.SetInt("RedeemCode4", 1);
        DataManager.Instance.gunsp = 1;
        DataManager.Instance.awardNum = 50;
        DataManager.Instance.awardtype = AwardType.WatchVideoGetDiamond;
        UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
    }
    /// <summary>
    /// 兑换码5   Mylotsofmoney
    /// </summary>
    void redeemCode5()
    {
        PlayerPrefs.SetInt("RedeemCode5", 1);
        DataManager.Instance.gunsp = 5;
        DataManager.Instance.awardNum = 5000;
        DataManager.Instance.awardtype = AwardType.WatchVideoGetGold;
        UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
    }
    void redeemCode6()
    {
        PlayerPrefs.SetInt("RedeemCode6", 1);
        DataManager.Instance.gunsp = 0;
        DataManager.Instance.awardNum = 10;
        DataManager.Instance.awardtype = AwardType.WatchVideoGetDiamond;
        UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
    }
    /// <summary>
    /// 兑换码7
    /// </summary>
    void redeemCode7()
    {
        PlayerPrefs.SetInt("RedeemCode7", 1);
        DataManager.Instance.gunsp = 3;
        DataManager.Instance.awardNum = 2000;
        DataManager.Instance.awardtype = AwardType.WatchVideoGetGold;
        UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
    }
    /// <summary>
    /// 兑换码8
    /// </summary>
    void redeemCode8()
    {
        PlayerPrefs.SetInt("RedeemCode8", 1);
        DataManager.Instance.gunsp = 3;
        DataManager.Instance.awardNum = 8888;
        DataManager.Instance.awardtype = AwardType.WatchVideoGetGold;
        UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
    }
    #endregion

    /// <summary>
    /// Sliders are polled rather than given callbacks. Comparing against the cached values means
    /// PlayerPrefs and SoundManager are written only on frames where a value actually moved.
    /// </summary>
    private void Update()
    {
        //准星移速
        if (tempSliderValue != curSlider.value)
        {
            tempSliderValue = curSlider.value;
            PlayerPrefs.SetFloat("crossStarMoveSpeed", curSlider.value);
        }
        //音效
        if (voiceSliderValue != voiceCurSlider.value)
        {
            voiceSliderValue = voiceCurSlider.value;

            // The new volume has to be stored on SoundManager before SetAllSoundVoice runs, so
            // that the call applies the updated value.
            SoundManager.self.soundvoice = voiceSliderValue;
            SoundManager.self.SetAllSoundVoice();
            PlayerPrefs.SetFloat("voiceCurSlider", voiceCurSlider.value);
        }
        //背景声道声音
        if (musicSliderValue != musicCurSlider.value)
        {
            musicSliderValue = musicCurSlider.value;
            SoundManager.self.musicvoice = musicSliderValue;
            SoundManager.self.SetBGMsound();
            PlayerPrefs.SetFloat("musicCurSlider", musicCurSlider.value);
        }
    }

    /// <summary>
    /// Label showing the current track as a one-based number. It is refreshed in Awake, PreBGM and
    /// NextBGM.
    /// </summary>
    public Text TXTCurBGM;
    /// <summary>
    /// 上一首音乐
    /// </summary>
    public void PreBGM()
    {
        //实际为上一首的背景音乐
        PlayerPrefs.SetInt("UIBGM", (PlayerPrefs.GetInt("UIBGM") + SoundManager.self.ef_UI.Length - 1) % SoundManager.self.ef_UI.Length);
        // The line above steps the index back with wraparound. Adding Length before subtracting 1
        // keeps the operand non-negative, because C# % keeps the dividend's sign. With 3 tracks,
        // index 0 becomes (0+3-1)%3 = 2, shown as "BGM 3". ef_UI must be non-empty, or the modulo
        // by zero throws.
        SoundManager.self.SetPlayBgAC(SoundManager.self.ef_UI[PlayerPrefs.GetInt("UIBGM")]);
        TXTCurBGM.text = "BGM " + (1 + PlayerPrefs.GetInt("UIBGM"));
    }
    /// <summary>
    /// Steps the index forward and wraps to 0 after the last track. With 3 tracks, index 2 becomes
    /// (2+1)%3 = 0. The new index is saved first and then read back, both to pick the clip and to
    /// set the label.
    /// </summary>
    public void NextBGM()
    {
        //实际为下一首的背景音乐
        PlayerPrefs.SetInt("UIBGM", (PlayerPrefs.GetInt("UIBGM") + 1) % SoundManager.self.ef_UI.Length);
        SoundManager.self.SetPlayBgAC(SoundManager.self.ef_UI[PlayerPrefs.GetInt("UIBGM")]);
        TXTCurBGM.text = "BGM " + (1 + PlayerPrefs.GetInt("UIBGM"));
    }

    /// <summary>
    /// 改名按钮
    /// </summary>
    public GameObject Btnchangeinfo;
    /// <summary>
    /// 声音按钮
    /// </summary>
    public GameObject Btnsetsound;
    /// <summary>
    /// 灵敏度按钮
    /// </summary>
    public GameObject BtnLingmin;
    /// <summary>
    /// 改名界面
    /// </summary>
    public GameObject ChangeInfo;
    /// <summary>
    /// 设置声音界面
    /// </summary>
    public GameObject SetSoundP;
    /// <summary>
    /// 灵敏度界面
    /// </summary>
    public GameObject SetLingmin;

    /// <summary>
    /// 选中时按钮背景
    /// </summary>
    public Sprite selePic;
    /// <summary>
    /// 没选中时按钮背景
    /// </summary>
    public Sprite UnPic;
    /// <summary>
    /// 更改名字按钮
    /// </summary>
    public void ClickChangeInfo()
    {
        // Each of the three tab methods activates exactly one sub-panel and gives only its own
        // button the selected sprite. This keeps panel visibility and button highlight in step.
        ChangeInfo.SetActive(true);
        SetSoundP.SetActive(false);
        SetLingmin.SetActive(false);
        Btnchangeinfo.GetComponent<Image>().sprite = selePic;
        Btnsetsound.GetComponent<Image>().sprite = UnPic;
        BtnLingmin.GetComponent<Image>().sprite = UnPic;
    }
    /// <summary>
    /// 设置声音按钮
    /// </summary>
    public void ClickSetSound()
    {
        ChangeInfo.SetActive(false);
        SetSoundP.SetActive(true);
        SetLingmin.SetActive(false);
        Btnchangeinfo.GetComponent<Image>().sprite = UnPic;
        Btnsetsound.GetComponent<Image>().sprite = selePic;
        BtnLingmin.GetComponent<Image>().sprite = UnPic;
    }
    /// <summary>
    /// 灵敏度按钮
    /// </summary>
    public void ClicksetLinmin()
    {
        ChangeInfo.SetActive(false);
        SetSoundP.SetActive(false);
        SetLingmin.SetActive(true);
        Btnchangeinfo.GetComponent<Image>().sprite = UnPic;
        Btnsetsound.GetComponent<Image>().sprite = UnPic;
        BtnLingmin.GetComponent<Image>().sprite = selePic;
    }


}
