/*
 * In-game pause menu. Start reads three slider values from PlayerPrefs, hooks up the buttons,
 * opens ad slot 37 and shows banner 105. Update compares each slider with its cached value every
 * frame and applies and saves only the ones that changed. OnEnable chooses the button layout by
 * mode and chapter. Restart reloads the current level in place, Home goes through the "Clear"
 * scene load back to SelectGunPanel, and Back resumes play through GamePanel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PausePanel : MonoBehaviour
{

    /// <summary>
    /// Assigned in Start, so it is null until the first panel has started, and the latest started
    /// panel wins.
    /// </summary>
    public static PausePanel instance;

    
    [CNName("准星移速")]  
    public Slider curSlider;
    [CNName("按钮声音")]
    public Slider voiceCurSlider;
    [CNName("BGM声音")]
    public Slider musicCurSlider;
    /// <summary>
    /// Caches begin at 0, so the first Update after Start applies and saves all three settings
    /// unless a slider sits exactly at 0.
    /// </summary>
    private float tempSliderValue;
    private float voiceSliderValue;
    private float musicSliderValue;
    public Button reStart;
    public Button homePage;
    public Button backBtn;
    public GameObject BtnReturn;
    public GameObject BtnRestart;
    // Use this for initialization
    void Start()
    {
        instance = this;
        curSlider.value = PlayerPrefs.GetFloat("crossStarMoveSpeed", 0.15f);
        voiceCurSlider.value = PlayerPrefs.GetFloat("voiceCurSlider",0.5f);
        musicCurSlider.value = PlayerPrefs.GetFloat("musicCurSlider",0.5f);

        EventTriggerListener.Get(reStart.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(homePage.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(backBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);

        DataManager.Instance.OpenScreenAdvertisement(37);

        GMGSDK.ShowBanner(105, (bool resoult) =>
        {
            if (resoult)
            {
                GMGSDK.HasBannerShow();
                Debug.Log("成功");
            }
            else
            {
                GMGSDK.HasBannerShow();
                Debug.Log("失败");
            }
        });
    }



    // Update is called once per frame
    void Update()
    {

        if (tempSliderValue != curSlider.value)
        {
            tempSliderValue = curSlider.value;
            // Speed is value times 4 plus 0.5; the default 0.15 gives 1.1.
            GamePanel.instance.crossStarMoveSpeed = tempSliderValue * 4+0.5f;
            PlayerPrefs.SetFloat("crossStarMoveSpeed", curSlider.value);
        }
        if (voiceSliderValue != voiceCurSlider.value)
        {
            voiceSliderValue = voiceCurSlider.value;
            SoundManager.self.soundvoice = voiceSliderValue;
            // Each volume change is stored on SoundManager and then pushed to all sounds (or to
            // the BGM for music) before it is saved.
            SoundManager.self.SetAllSoundVoice();
            PlayerPrefs.SetFloat("voiceCurSlider", voiceCurSlider.value);
        }
        if (musicSliderValue != musicCurSlider.value)
        {
            musicSliderValue = musicCurSlider.value;
            SoundManager.self.musicvoice = musicSliderValue;
            SoundManager.self.SetBGMsound();
            PlayerPrefs.SetFloat("musicCurSlider", musicCurSlider.value);
        }
    }

    void OnEnable()
    {
        // Non-endless chapters above 31 hide Restart and centre the Return button; every other
        // case shows both side by side.
        if (!DataManager.Instance.IsEndlessPoint && DataManager.Instance.curSelectChapterI > 31)
        {
            BtnReturn.transform.localPosition = new Vector3(0, -125, 0);
            BtnRestart.SetActive(false);
        }
        else
        {
            BtnReturn.transform.localPosition = new Vector3(-135, -125, 0);
            BtnRestart.SetActive(true);
        }
    }

    void OnDisable()
    {
        GMGSDK.HideBanner();
    }



    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == reStart.gameObject)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
            ReStartGame();
        }
        if (go == homePage.gameObject)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
            OnClickExitSure();

        }
        if (go == backBtn.gameObject)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
            ContinueGame();

        }
    }


    public void ReStartGame()
    {
        // Marks the run as failed, closes the game panel and empties both pools before the level
        // loads again.
        GameManager.instance.gamestate = GameState.Failed;
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.GamePanel);

        ResourcePool.Instance.SetHideAll();
        GameManager.instance.UIPool.SetHideAll();

        // Endless mode reloads by CurSlectEndlessPoint, and chapter mode by curSelectChapterI.
        if (DataManager.Instance.IsEndlessPoint)
        {
            LevelManager.instance.EndlessloadGameLevel(DataManager.Instance.CurSlectEndlessPoint);
        }
        else
        {
            LevelManager.instance.loadGameLevel(DataManager.Instance.curSelectChapterI);
        }

    }

    public void ContinueGame()
    {

        GamePanel.instance.SetGameNotPause();

    }

    /// <summary>
    /// Same exit path as the defeat screen: unpause, mark game over, open the loading panel, set
    /// the UI music and start the return coroutine.
    /// </summary>
    public void OnClickExitSure()
    {
        TimeScale.SetPause(false);
        LevelManager.instance.isGameOver = true;
        GameManager.instance.gamestate = GameState.Failed;

        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelLoading);
        SoundManager.self.SetPlayBgAC(SoundManager.self.ef_UI[PlayerPrefs.GetInt("UIBGM")]);

        StartCoroutine(StartGoBackCapter());
    }

    IEnumerator StartGoBackCapter()
    {

        ResourcePool.Instance.SetHideAll();
        GameManager.instance.UIPool.SetHideAll();
        yield return StartCoroutine(Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelLoading).GetComponent<PanelLoading>().StartLoadScene("Clear",false,false));

        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.GamePanel);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.SelectGunPanel);
        // The panel stack is reset so that it holds only SelectGunPanel.
        DataManager.Instance.uiPanels.Clear();
        DataManager.Instance.uiPanels.Add(EnumUIType.SelectGunPanel);
    }

}
