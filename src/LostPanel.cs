/*
 * Runs the defeat screen. OnEnable opens an ad slot chosen from the pass count, plays the drop-in
 * animation of lost and keeps the two buttons locked for two seconds. Start then computes and
 * shows the score, sends the game-over log and shows the gun entry that matches the current
 * chapter. Every exit path goes through OnClickExitSure, which starts StartGoBackCapter. That
 * coroutine waits for the "Clear" scene load, clears DataManager's panel stack and opens the panel
 * picked by the flags that SetUpgrade or SetShop set beforehand.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class LostPanel : MonoBehaviour
{

    public Button returnBtn;
    public Button gunShop;

    public Text headKillnum;
    public Text nomoreKillnum;
    public Text totalScore;
    /// <summary>
    /// Filled once in Start and passed both to the total text and to the game-over log.
    /// </summary>
    public int score;
    public Transform lost;
    /// <summary>
    /// End pose of the drop-in animation; OnEnable first puts lost at (-11, 451) with scale 2.
    /// </summary>
    public Vector3 posLost;
    /// <summary>
    /// Cleared in OnEnable and set by WaitForClick after 2 seconds; OnButtonClick ignores both
    /// buttons until then, but SetUpgrade and SetShop are not gated by it.
    /// </summary>
    public bool isclick;
    public Image gun;
    public Image gunName;

    /// <summary>
    /// Inspector entries; Start shows the one whose id equals DataManager's curSelectChapterI.
    /// </summary>
    [System.Serializable]
    public class gunTuiJian
    {
        public int id;
        public Sprite gunSp;
        public Sprite gunNameSp;
    }

    public gunTuiJian[] gunTui;

    /// <summary>
    /// Cleared in Start and read by StartGoBackCapter to pick the panel opened after the load.
    /// </summary>
    bool isJumpRoleUpadte;
    bool isJumpGunShop;

    // Use this for initialization
    void Start()
    {
        PromotionManager.instance.LoadData();

        // Before teacherStep 16 the shop button is hidden and the return button moves to the
        // centre slot (0, -193).
        if (DataManager.Instance.teacherStep < 16)
        {
            returnBtn.gameObject.transform.localPosition = new Vector3(0, -193, 0);
            gunShop.gameObject.SetActive(false);
        }
        else
        {
            gunShop.gameObject.SetActive(true);
        }

        isJumpGunShop = false;
        isJumpRoleUpadte = false;

        EventTriggerListener.Get(returnBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(gunShop.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);

        // For example, 3 head kills at headKillScor 50 plus DataManager.score 10 times
        // nomoreKillNum 4 gives 150 + 40 = 190.
        score = DataManager.Instance.HeadKillNum * DataManager.Instance.headKillScor + DataManager.Instance.score * DataManager.Instance.nomoreKillNum;
		nomoreKillnum.text = DataManager.Instance.nomoreKillNum + string.Empty;  
		headKillnum.text = DataManager.Instance.HeadKillNum + string.Empty;  
		totalScore.text = score + string.Empty;

        GMGSDK.SendGameOverLog(false, DataManager.Instance.revieveCount, 1000, score, 20, 0);

        // The loop does not stop at a match, so the last entry with a matching id wins; with no
        // match the images keep their current sprites.
        for (int i=0;i< gunTui.Length;i++)
        {
            if(gunTui[i].id== DataManager.Instance.curSelectChapterI)
            {
                gun.sprite = gunTui[i].gunSp;
                gunName.sprite = gunTui[i].gunNameSp;

                gun.SetNativeSize();
                gunName.SetNativeSize();

                // Scales the native size to a height of 105 and keeps the aspect ratio: a 300 by
                // 150 sprite becomes 210 by 105, and gunName does the same at height 32.
                gun.rectTransform.sizeDelta = new Vector2(gun.rectTransform.sizeDelta.x / gun.rectTransform.sizeDelta.y * 105, 105);
                gunName.rectTransform.sizeDelta = new Vector2(gunName.rectTransform.sizeDelta.x / gunName.rectTransform.sizeDelta.y * 32, 32);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The flag is only cleared here; nothing else reacts to it.
        if (PromotionManager.instance.isLoadDate)
        {
            PromotionManager.instance.isLoadDate = false;
        }

        // Checked every frame: once the current role reaches level 12, the return button is pinned
        // to the same centre slot used when the shop is hidden.
        if (DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].level >= 12)
        {
            returnBtn.gameObject.transform.localPosition = new Vector3(0, -193, 0);
        }


    }


    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        // Both buttons share this handler, and each branch plays click sound 2 before leaving.
        if (go == returnBtn.gameObject && isclick)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[2]);
            SetReturnBtn();
        }
        if (go == gunShop.gameObject && isclick)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[2]);
            SetShop();
        }
    }

    /// <summary>
    /// Raises the role-upgrade flag, then follows the normal exit, so RoleupgradePanel opens once
    /// the load is done.
    /// </summary>
    public void SetUpgrade()
    {
        isJumpRoleUpadte = true;
        SetReturnBtn();
    }

    public void SetShop()
    {
        isJumpGunShop = true;
        SetReturnBtn();
    }

    /// <summary>
    /// After one second, replaces SelectGunPanel with RoleupgradePanel and pushes RoleupgradePanel
    /// onto the panel stack.
    /// </summary>
    IEnumerator SetWaitForTime()
    {
        yield return new WaitForSeconds(1.0f);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.SelectGunPanel);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.RoleupgradePanel);
        DataManager.Instance.uiPanels.Add(EnumUIType.RoleupgradePanel);
    }

    public void SetReturnBtn()
    {
        OnClickExitSure();
    }

    public void OnClickExitSure()
    {
        // Unpauses and marks the run as failed before the loading panel opens and the scene load
        // starts.
        TimeScale.SetPause(false);
        LevelManager.instance.isGameOver = true;
        GameManager.instance.gamestate = GameState.Failed;

        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelLoading);
        // The background clip is the ef_UI entry at the "UIBGM" index; PlayerPrefs returns 0 when
        // that key is not saved.
        SoundManager.self.SetPlayBgAC(SoundManager.self.ef_UI[PlayerPrefs.GetInt("UIBGM")]);

        StartCoroutine(StartGoBackCapter());
    }

    IEnumerator StartGoBackCapter()
    {

        // Pooled objects are hidden before the scene switch, and then the coroutine waits until
        // PanelLoading finishes; with both flags false, that loader closes itself.
        ResourcePool.Instance.SetHideAll();
        GameManager.instance.UIPool.SetHideAll();
        yield return StartCoroutine(Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelLoading).GetComponent<PanelLoading>().StartLoadScene("Clear",false,false));

        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.GamePanel);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.LostPanel);
        // The stack is rebuilt from empty, with SelectGunPanel recorded first and the chosen
        // destination above it, although only the destination is opened.
        DataManager.Instance.uiPanels.Clear();

        if (isJumpRoleUpadte)
        {
            // Only the role flag is cleared here; the shop flag is reset only in Start.
            isJumpRoleUpadte = false;
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.RoleupgradePanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.SelectGunPanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.RoleupgradePanel);
        }
        else if (isJumpGunShop)
        {
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GunStorePagePanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.SelectGunPanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.GunStorePagePanel);
        }
        else
        {
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.SelectGunPanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.SelectGunPanel);
        }
    }



    void OnEnable()
    {
        // Ad, sound, click lock and the animation start pose are applied on every activation, not
        // just the first.
        SetADPos();
        isclick = false;
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[6]);
        lost.localScale = new Vector3(2, 2, 2);
        lost.localPosition = new Vector3(-11, 451, 0);
        StartCoroutine(WaitShowStar());
        StartCoroutine(WaitForClick());
    }

    public void SetADPos()
    {
        // 0 to 9 levels passed map to ad positions 11 to 20, and ten or more use 21.
        switch (DataManager.Instance.GetPassLevelNum() + 1)
        {
            case 0:
                DataManager.Instance.OpenScreenAdvertisement(11);
                break;
            case 1:
                DataManager.Instance.OpenScreenAdvertisement(12);
                break;
            case 2:
                DataManager.Instance.OpenScreenAdvertisement(13);
                break;
            case 3:
                DataManager.Instance.OpenScreenAdvertisement(14);
                break;
            case 4:
                DataManager.Instance.OpenScreenAdvertisement(15);
                break;
            case 5:
                DataManager.Instance.OpenScreenAdvertisement(16);
                break;
            case 6:
                DataManager.Instance.OpenScreenAdvertisement(17);
                break;
            case 7:
                DataManager.Instance.OpenScreenAdvertisement(18);
                break;
            case 8:
                DataManager.Instance.OpenScreenAdvertisement(19);
                break;
            case 9:
                DataManager.Instance.OpenScreenAdvertisement(20);
                break;
            default:
                DataManager.Instance.OpenScreenAdvertisement(21);
                break;
        }
    }

    IEnumerator WaitForClick()
    {
        yield return new WaitForSeconds(2.0f);
        isclick = true;
    }
    /// <summary>
    /// After half a second, lost moves and scales to rest in 0.05 seconds; then it pulses to 1.2
    /// and back once, since two Yoyo loops go out and return.
    /// </summary>
    IEnumerator WaitShowStar()
    {
        yield return new WaitForSeconds(0.5f);
        lost.DOLocalMove(posLost, 0.05f);
        lost.DOScale(Vector3.one, 0.05f);
        yield return new WaitForSeconds(0.06f);
        lost.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.03f).SetLoops(2, LoopType.Yoyo);
    }

    void OnDisable()
    {
    }


}
