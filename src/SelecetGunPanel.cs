/*
 * Runs the gun-selection hub: Start shows the model for the current role index, routes every
 * button through one click handler, and starts coroutines for the guide and VIP popups. Update
 * redraws the two equipped-gun images every frame from the role's saved selection. Once the guide
 * reaches step 16 and a day has passed since the last sign-in, Update also opens the seven-day
 * sign-in panel. Moving to another screen closes this panel through UIManager and pushes the new
 * screen onto DataManager.Instance.uiPanels, whose last entry back buttons pop. Purchases go
 * through Payment with a callback that clears isPaying and grants the item only when the result is
 * true.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

public class SelecetGunPanel : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, not Awake, so code that reads it before this panel's first Start finds
    /// null or an earlier panel.
    /// </summary>
    public static SelecetGunPanel instance;
    public Button backBtn;
    public Button sevensDayBtn;
    public Button turntableBtn;
    public Button GunsBtn;
    public Button changeBtn;
    public Button vipGetBtn;
    public Button vipBtn;
    public Button exitBtn;
    public Button leftBtn;
    public Button rightBtn;
    public GameObject VIPPanel;
    public Button taskBtn;
    public Button roleUpgrade;
    public Button arGunBtn;
    public Button hrGunBtn;
    public Button BuyBtn;
    /// <summary>
    /// The current role's selectGunIs[0] and [1], re-read by SetShowGun each frame; a negative
    /// value means that slot has no gun.
    /// </summary>
    int gunID1;
    int gunID2;
    public UnityEngine.UI.Image gunImg1;
    public UnityEngine.UI.Image gunName1;
    public UnityEngine.UI.Image gunImg2;
    public UnityEngine.UI.Image gunName2;
    public SlideEventTrigger slideEventTrigger;
    /// <summary>
    /// One model per role, indexed by DataManager.Instance.RoleIndex. Start and LeftOnclick handle
    /// indices 0 and 1 directly, while RightOnclick wraps at role.Length - 1.
    /// </summary>
    public Transform[] role;
    /// <summary>
    /// Opened by Start when teacherStep is 6; teachSte2 is opened by WaitTime when teacherStep is
    /// 15.
    /// </summary>
    public TeachStep teachStep;
    public TeachStep teachSte2;
    [Serializable]
    public class DisplayGunSkin
    {
        public Sprite[] gunDIsSkin;
    }
    [Serializable]
    public class ShowGun
    {
        public int gunId;
        public Sprite gunSprite;
        public Sprite gunName;
    }
    /// <summary>
    /// Parallel to guns: SetShowGun pairs guns[i] with RoleDisPlayGun[i] and with
    /// DataManager.Instance.haveGuns[i], so the three must list gun entries in the same order.
    /// </summary>
    public DisplayGunSkin[] RoleDisPlayGun = new DisplayGunSkin[18];
    public ShowGun[] guns = new ShowGun[18];

    /// <summary>
    /// Only hides the popup; no purchase or restart flag changes.
    /// </summary>
    public void VipPanelExitBtn()
    {
        VIPPanel.SetActive(false);
    }

    /// <summary>
    /// Sign-in timing is kept in DateTime ticks. lastSignTime holds the "FirstSignTime" preference
    /// string, and mistiming holds the whole days between it and now.
    /// </summary>
    private string nowSignTime;
    private long nowSignTimeNum;
    public string lastSignTime;
    private long lastSignTimeNum;
    private long mistiming;
    public bool IsPlayGame;
    /// <summary>
    /// Days counts claimed sign-in gifts, so the button disappears once the seventh gift is claimed
    /// (Days 7 or more).
    /// </summary>
    private void Awake()
    {
        if (PlayerPrefs.GetInt("Days") > 6)
        {
            sevensDayBtn.gameObject.SetActive(false);
        }
        else
        {
            sevensDayBtn.gameObject.SetActive(true);
        }
    }

    void Start()
    {
        // Hides the other of the two models before showing the current one, so exactly one role is
        // visible.
        if (DataManager.Instance.RoleIndex == 0)
        {
            role[1].gameObject.SetActive(false);
        }
        else
        {
            role[0].gameObject.SetActive(false);
        }
        role[DataManager.Instance.RoleIndex].gameObject.SetActive(true);
        SetBtnActive();
        PromotionManager.instance.LoadData();
        // mistiming is the tick difference divided by 864000000000, the number of DateTime ticks
        // in one day, so it truncates to whole days: 1.9 days gives 1, 23 hours gives 0.
        DateTime dt = System.DateTime.Now;
        //   时间赋值：
       
        nowSignTimeNum = dt.Ticks;
        nowSignTime = dt.Ticks.ToString();
        // With no saved time the default "0" makes the difference the full tick count of now,
        // which is far more than one day, so a first run counts as due. A stored value that is not
        // a number makes long.Parse throw.
        lastSignTime = PlayerPrefs.GetString("FirstSignTime", "0");
        lastSignTimeNum = long.Parse(lastSignTime);
        mistiming = (nowSignTimeNum - lastSignTimeNum)/ 864000000000L;
        // Resetting isShowSevenSign to 0 re-arms Update, which reopens the sign-in panel once the
        // guide allows it.
        if (mistiming >= 1)
        {
            DataManager.Instance.isShowSevenSign = 0;
        }        
        if (DataManager.Instance.teacherStep == 6)
        {
            DataManager.Instance.OpenGuide(teachStep);
        }
        StartCoroutine(WaitTime());
        // Horizontal drags spin the current role model through OnClickMoveX.
        slideEventTrigger.setMoveAction(OnClickMoveX, OnClickMoveY);
        gunID1 = DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[0];
        gunID2 = DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[1];
        instance = this;
        #region 增加监听按钮的情况
        // Every button shares OnButtonClick, which tells them apart by comparing the sender with
        // each button's GameObject.
        EventTriggerListener.Get(backBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, new OnTouchEventHandle(OnButtonClick));

        EventTriggerListener.Get(sevensDayBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick,
            new OnTouchEventHandle(OnButtonClick));

        EventTriggerListener.Get(turntableBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick,
            new OnTouchEventHandle(OnButtonClick));

        EventTriggerListener.Get(taskBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick,
            new OnTouchEventHandle(OnButtonClick));

        EventTriggerListener.Get(roleUpgrade.gameObject).SetEventHandle(EnumTouchEventType.OnClick,
            new OnTouchEventHandle(OnButtonClick));

        EventTriggerListener.Get(arGunBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick,
            new OnTouchEventHandle(OnButtonClick));

        EventTriggerListener.Get(hrGunBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick,
            new OnTouchEventHandle(OnButtonClick));

        EventTriggerListener.Get(GunsBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick,
           new OnTouchEventHandle(OnButtonClick));

        EventTriggerListener.Get(changeBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick,
           new OnTouchEventHandle(OnButtonClick));

        EventTriggerListener.Get(vipBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick,
           new OnTouchEventHandle(OnButtonClick));
        EventTriggerListener.Get(leftBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick,
          new OnTouchEventHandle(OnButtonClick));
        EventTriggerListener.Get(rightBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick,
          new OnTouchEventHandle(OnButtonClick));
        EventTriggerListener.Get(BuyBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick,
          new OnTouchEventHandle(OnButtonClick));
        #endregion        
        DataManager.Instance.OpenScreenAdvertisement(35);
        // waitLIbao decides whether the VIP popup appears on this entry to the hub.
        StartCoroutine(waitLIbao());
    }
    // 请求VIP
    public static void ClickVipBtn()
    {
        if (PlayerPrefs.GetInt("IsVip") == 1)
        {
            return;
        }
        Payment.Instance.StartBuyItem(ItemIdEnum.VIP, ItemIdEnum.VIP, 6, (payResult) =>
        {
            // Cleared before the result is checked, so a failed or cancelled payment also releases
            // the flag.
            DataManager.Instance.isPaying = false;
            if (payResult)
            {
                // Gun entries 13 and 15 become owned at level 1 and are saved before the VIP
                // preference flags are written.
                DataManager.Instance.haveGuns[13].isHave = true;
                DataManager.Instance.haveGuns[13].gunLevel = 1;
                DataManager.Instance.haveGuns[15].isHave = true;
                DataManager.Instance.haveGuns[15].gunLevel = 1;
                DataManager.Instance.SetSaveData();
                PlayerPrefs.SetInt("Achievement15", 1);
                PlayerPrefs.SetInt("Achievement14", 1);
                PlayerPrefs.SetInt("IsVip", 1);
                DataManager.Instance.isVip = true;
                GMGSDK.GMGSDK.SetIsVIP(DataManager.Instance.isVip);
                DataManager.Instance.awardtype = AwardType.BuyVIP;
                DataManager.Instance.awardNum = 270;
                DataManager.Instance.awardNum2 = 6000;
                GMGSDK.GMGSDK.SendPageLog(false, "libaojiemian", "awardPagePanel", string.Empty);
                UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                // Pushed so the award page becomes the last uiPanels entry for back navigation.
                DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                GMGSDK.GMGSDK.SendConsumeLog(true, 100, 1, 100, 2);
				GMGSDK.GMGSDK.SendConsumeLog(true, 100, 1, 100, 30);
            }
        });
    }

    /// <summary>
    /// After 0.2 s, shows the VIP popup only when all of these hold: the game was restarted, the
    /// guide is at step 16 or later, the seven-day panel has been closed (its SetBack sets
    /// isSevendayClose), and the player is not a VIP. Clearing IsRestartGame limits it to once per
    /// restart.
    /// </summary>
    IEnumerator waitLIbao()
    {
        yield return new WaitForSeconds(0.2f);
        if (!DataManager.Instance.IsRestartGame)
            yield break;
        if (DataManager.Instance.teacherStep < 16)
            yield break;
        if (!DataManager.Instance.isSevendayClose)
            yield break;
        if (PlayerPrefs.GetInt("IsVip") == 1)
            yield break;
        VIPPanel.SetActive(true);
        DataManager.Instance.IsRestartGame = false;
    }

    /// <summary>
    /// Waits half a second, then opens the second guide step if the tutorial is at step 15.
    /// </summary>
    IEnumerator WaitTime()
    {
        yield return new WaitForSeconds(0.5f);
        if (DataManager.Instance.teacherStep == 15)
        {
            DataManager.Instance.OpenGuide(teachSte2);
        }
    }
    /// <summary>
    /// 设置按钮的显示
    /// </summary>
    void SetBtnActive()
    {
        if (DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].IsHave)
        {
            BuyBtn.gameObject.SetActive(false);
            roleUpgrade.gameObject.SetActive(true);
        }
        else
        {
            BuyBtn.gameObject.SetActive(true);
            roleUpgrade.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Redrawing every frame keeps the gun images in step with selection changes made elsewhere.
    /// </summary>
    void Update()
    {
        SetShowGun();
        if (DataManager.Instance.teacherStep >= 16 && DataManager.Instance.isShowSevenSign == 0)
        {
            // Set to 1 at once so this block runs a single time until Start finds a day has passed
            // and resets it to 0.
            DataManager.Instance.isShowSevenSign = 1;
            DataManager.Instance.SetSevenSign();
            if (PlayerPrefs.GetInt("Days") < 7)
            {
                SetSevenDaySign();
            }
        }
    }

    public GameObject RedPointFlag;
    void OnEnable()
    {
        // The red point stays on while any of these six flags is not 1; it turns off only when all
        // six are 1.
        if (PlayerPrefs.GetInt("m500libao") != 1 || PlayerPrefs.GetInt("IsVip") != 1 ||
            PlayerPrefs.GetInt("shihuanglibao") != 1 || PlayerPrefs.GetInt("huolilibao") != 1 ||
            PlayerPrefs.GetInt("futurelibao") != 1 || PlayerPrefs.GetInt("youlinglibao") != 1)
        {
            RedPointFlag.SetActive(true);
        }
        else
        {
            RedPointFlag.SetActive(false);
        }
        DataManager.Instance.ADPos = -1;

        GameManager.instance.gamestate = GameState.ChooseGun;
        // SetBack is registered on enable and removed on disable, so reopening the panel does not
        // leave duplicate entries in PanelAction.
        UIManager.mInstance.PanelAction.Add(SetBack);
        // The top and bottom bars show over the hub and the screens opened from it.
        UIManager.mInstance.OpenUI(EnumUIType.Top);
        // OnEnable opens both bars and SetBack closes both.
        UIManager.mInstance.OpenUI(EnumUIType.Underframe);
        // One-time grant of role 1. Writing "maigeibiao" first keeps later enables from granting
        // it again, and the buttons are switched directly without going through SetBtnActive.
        if (InitData.self.isUnlockRole2 && PlayerPrefs.GetInt("maigeibiao") == 0)
        {
            PlayerPrefs.SetInt("maigeibiao", 1);
            DataManager.Instance._savePlayers[1].IsHave = true;
            DataManager.Instance._savePlayers[1].level = 1;
            PlayerPrefs.SetInt("PlayerLevel1", 1);
            BuyBtn.gameObject.SetActive(false);
            roleUpgrade.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// 设置左右枪图片
    /// </summary>
    public void SetShowGun()
    {

        gunID1 = DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[0];
        gunID2 = DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[1];
        for (int i = 0; i < guns.Length; i++)
        {
            if (gunID1 >= 0)
            {
                if (guns[i].gunId == gunID1)
                {
                    gunImg1.gameObject.SetActive(true);
                    gunName1.gameObject.SetActive(true);
                    gunImg1.sprite = RoleDisPlayGun[i].gunDIsSkin[DataManager.Instance.haveGuns[i].mateIndex];
                    gunImg1.SetNativeSize();
                    // SetNativeSize first gives the sprite's own size, then the width is scaled to
                    // a fixed height of 55 to keep the aspect ratio: a 200x80 sprite becomes
                    // 137.5x55. The name image below uses a height of 24 the same way.
                    gunImg1.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(gunImg1.gameObject.GetComponent<RectTransform>().sizeDelta.x / gunImg1.gameObject.GetComponent<RectTransform>().sizeDelta.y * 55f, 55f);
                    gunName1.sprite = guns[i].gunName;
                    gunName1.SetNativeSize();
                    gunName1.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(gunName1.gameObject.GetComponent<RectTransform>().sizeDelta.x / gunName1.gameObject.GetComponent<RectTransform>().sizeDelta.y * 24f, 24f);
                }
            }
            else
            {
                // A negative ID hides both the image and the name for slot 1 on every loop pass.
                gunImg1.gameObject.SetActive(false);
                gunName1.gameObject.SetActive(false);
            }

            if (gunID2 >= 0)
            {
                if (guns[i].gunId == gunID2)
                {
                    gunImg2.gameObject.SetActive(true);
                    gunName2.gameObject.SetActive(true);
                    gunImg2.sprite = RoleDisPlayGun[i].gunDIsSkin[DataManager.Instance.haveGuns[i].mateIndex];
                    gunImg2.SetNativeSize();
                    gunImg2.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(gunImg2.gameObject.GetComponent<RectTransform>().sizeDelta.x / gunImg2.gameObject.GetComponent<RectTransform>().sizeDelta.y * 55f, 55f);
                    gunName2.sprite = guns[i].gunName;
                    gunName2.SetNativeSize();
                    gunName2.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(gunName2.gameObject.GetComponent<RectTransform>().sizeDelta.x / gunName2.gameObject.GetComponent<RectTransform>().sizeDelta.y * 24f, 24f);
                }
            }
            else
            {
                gunImg2.gameObject.SetActive(false);
                gunName2.gameObject.SetActive(false);
            }

        }
    }
    void OnDisable()
    {
        // Skips removal when PanelAction is empty.
        if (UIManager.mInstance.PanelAction.Count > 0)
        {
            UIManager.mInstance.PanelAction.Remove(SetBack);
        }
    }
    /// <summary>
    /// A purchase starts only on Android or iPhone players; on any other platform, including the
    /// Editor, the click does nothing. Success marks role 1 (whatever RoleIndex is) as owned at
    /// level 1 and mirrors the level in "PlayerLevel1".
    /// </summary>
    public void BuyOnclick()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            Payment.Instance.StartBuyItem(ItemIdEnum.juese, ItemIdEnum.juese, 30, (payResult) =>
            {
                DataManager.Instance.isPaying = false;
                if (payResult)
                {
                    Debug.Log("购买角色");
                    DataManager.Instance._savePlayers[1].IsHave = true;
                    DataManager.Instance._savePlayers[1].level = 1;
                    PlayerPrefs.SetInt("PlayerLevel1", 1);
                    BuyBtn.gameObject.SetActive(false);
                    roleUpgrade.gameObject.SetActive(true);
                    GMGSDK.GMGSDK.SendConsumeLog(true, 100, 1, 100, 6);
                }
            });
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Payment.Instance.StartBuyItem(ItemIdEnum.juese, ItemIdEnum.juese, 30, (payResult) =>
            {
                DataManager.Instance.isPaying = false;
                if (payResult)
                {
                    Debug.Log("购买角色");
                    DataManager.Instance._savePlayers[1].IsHave = true;
                    DataManager.Instance._savePlayers[1].level = 1;
                    PlayerPrefs.SetInt("PlayerLevel1", 1);
                    BuyBtn.gameObject.SetActive(false);
                    roleUpgrade.gameObject.SetActive(true);
                    GMGSDK.GMGSDK.SendConsumeLog(true, 100, 1, 100, 6);
                }
            });
        }
    }
    /// <summary>
    /// Hides the current model, moves to the next index and wraps to 0 after the last one, shows
    /// the new model and refreshes Buy/upgrade. With two roles, index 1 goes to 0.
    /// </summary>
    public void RightOnclick()
    {
        if (DataManager.Instance.RoleIndex >= role.Length - 1)
        {
            role[DataManager.Instance.RoleIndex].gameObject.SetActive(false);
            DataManager.Instance.RoleIndex = 0;
            role[DataManager.Instance.RoleIndex].gameObject.SetActive(true);
            SetBtnActive();
        }
        else
        {
            role[DataManager.Instance.RoleIndex].gameObject.SetActive(false);
            DataManager.Instance.RoleIndex = DataManager.Instance.RoleIndex + 1;
            role[DataManager.Instance.RoleIndex].gameObject.SetActive(true);
            SetBtnActive();
        }
    }
    /// <summary>
    /// From index 0 it jumps to 1; otherwise it steps down by one. With two roles this toggles
    /// between 0 and 1.
    /// </summary>
    public void LeftOnclick()
    {
        if (DataManager.Instance.RoleIndex <= 0)
        {
            role[DataManager.Instance.RoleIndex].gameObject.SetActive(false);
            DataManager.Instance.RoleIndex = 1;
            role[DataManager.Instance.RoleIndex].gameObject.SetActive(true);
            SetBtnActive();
        }
        else
        {
            role[DataManager.Instance.RoleIndex].gameObject.SetActive(false);
            DataManager.Instance.RoleIndex = DataManager.Instance.RoleIndex - 1;
            role[DataManager.Instance.RoleIndex].gameObject.SetActive(true);
            SetBtnActive();
        }
    }

    /// <summary>
    /// The checks are independent ifs rather than else-ifs, but each GameObject matches at most one
    /// button, so one action runs per click.
    /// </summary>
    private void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == BuyBtn.gameObject)
        {
            BuyOnclick();
        }
        if (go == leftBtn.gameObject)
        {
            LeftOnclick();
        }
        if (go == rightBtn.gameObject)
        {
            RightOnclick();
        }
        if (go == backBtn.gameObject)
        {
            SetBack();
        }
        if (go == sevensDayBtn.gameObject)
        {
            SetSevenDaySign();
        }
        if (go == turntableBtn.gameObject)
        {
            SetTurntable();
        }
        if (go == taskBtn.gameObject)
        {
            SetTask();
        }
        if (go == roleUpgrade.gameObject)// 游侠升级
        {
            GMGSDK.GMGSDK.SendPageLog(false, "GunSelect", "RoleUpgrade", string.Empty);
            SetRoleUpgrade();
        }
        if (go == arGunBtn.gameObject)
        {
            GMGSDK.GMGSDK.SendPageLog(false, "GunSelect", "GunUpgrade", string.Empty);
            // gunLan chooses which slot SetSelecetGun checks: 0 for arGunBtn, 1 for hrGunBtn.
            DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].gunLan = 0;
            SetSelecetGun();
        }
        if (go == hrGunBtn.gameObject)
        {
            GMGSDK.GMGSDK.SendPageLog(false, "GunSelect", "GunUpgrade", string.Empty);
            DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].gunLan = 1;
            DataManager.Instance.ClossGuide();
            SetSelecetGun();
        }
        if (go == changeBtn.gameObject)
        {
            // Does nothing when the current role's second slot is empty. Otherwise it swaps the
            // two slots of both role 0 and role 1, so [3, 7] becomes [7, 3] for each role, then
            // saves and redraws.
            if (DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[1] < 0)
                return;
            //游侠
            int ID = DataManager.Instance._savePlayers[0].selectGunIs[0];
            DataManager.Instance._savePlayers[0].selectGunIs[0] = DataManager.Instance._savePlayers[0].selectGunIs[1];
            DataManager.Instance._savePlayers[0].selectGunIs[1] = ID;
            //骑士
            int ID1 = DataManager.Instance._savePlayers[1].selectGunIs[0];
            DataManager.Instance._savePlayers[1].selectGunIs[0] = DataManager.Instance._savePlayers[1].selectGunIs[1];
            DataManager.Instance._savePlayers[1].selectGunIs[1] = ID1;
            DataManager.Instance.SetSaveData();
            SetShowGun();
        }
        if (go == GunsBtn.gameObject) //显示商店
        {
            GMGSDK.GMGSDK.SendPageLog(false, "GunSelect", "GunStore",string.Empty);
            DataManager.Instance.ClossGuide();
            UIManager.mInstance.CloseUI(EnumUIType.SelectGunPanel);
            UIManager.mInstance.OpenUI(EnumUIType.GunStorePagePanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.GunStorePagePanel);
            // The store opened from here gets isShowLanPag true; the empty-slot path in
            // SetSelecetGun sets it to false.
            DataManager.Instance.isShowLanPag = true;
        }
        if (go == vipBtn.gameObject)
        {
            ClickLibaoBtn();
        }
    }
    /// <summary>
    /// Rotates about world Y by -0.5 degrees per unit of drag: a coefficient of 10 turns the model
    /// -5 degrees.
    /// </summary>
    public void OnClickMoveX(float coefficient)
    {
        Vector2 dir = Vector2.zero;
        dir.x = coefficient;
        role[DataManager.Instance.RoleIndex].Rotate(new Vector3(0f, -dir.x, 0f) * 0.5f, Space.World);
    }

    /// <summary>
    /// Instance version of ClickVipBtn. On success it also hides VIPPanel and vipGetBtn, and it
    /// does not set Achievement15 or send the page log.
    /// </summary>
    public void SetVip()
    {
        if (PlayerPrefs.GetInt("IsVip") == 1)
        {
            return;
        }
        Payment.Instance.StartBuyItem(ItemIdEnum.VIP, ItemIdEnum.VIP, 6, (payResult) =>
        {
            DataManager.Instance.isPaying = false;
            if (payResult)
            {
                DataManager.Instance.haveGuns[13].isHave = true;
                DataManager.Instance.haveGuns[13].gunLevel = 1;
                DataManager.Instance.haveGuns[15].isHave = true;
                DataManager.Instance.haveGuns[15].gunLevel = 1;
                DataManager.Instance.SetSaveData();
                PlayerPrefs.SetInt("Achievement14", 1);
                PlayerPrefs.SetInt("IsVip", 1);
                DataManager.Instance.isVip = true;
                GMGSDK.GMGSDK.SetIsVIP(DataManager.Instance.isVip);
                VIPPanel.SetActive(false);
                vipGetBtn.gameObject.SetActive(false);
                DataManager.Instance.awardtype = AwardType.BuyVIP;
                DataManager.Instance.awardNum = 270;
                DataManager.Instance.awardNum2 = 6000;
                UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                GMGSDK.GMGSDK.SendConsumeLog(true, 100, 1, 100, 2);
            }
        });
    }

    public void OnClickMoveY(float coefficient)
    {
        role[DataManager.Instance.RoleIndex].Rotate(new Vector3(0, 0f, 0f) * 0.5f, Space.World);
    }
    /// <summary>
    /// Closes this panel and the Top and Underframe bars opened in OnEnable, pops the last uiPanels
    /// entry and opens PanelMain. uiPanels must not be empty here.
    /// </summary>
    public void SetBack()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[2]);
        UIManager.mInstance.CloseUI(EnumUIType.SelectGunPanel);
        UIManager.mInstance.CloseUI(EnumUIType.Top);
        UIManager.mInstance.CloseUI(EnumUIType.Underframe);
        DataManager.Instance.uiPanels.Remove(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        UIManager.mInstance.OpenUI(EnumUIType.PanelMain);
    }
    /// <summary>
    /// Opens the sign-in panel over this one without closing the hub, unlike the other navigation
    /// methods.
    /// </summary>
    public void SetSevenDaySign()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        UIManager.mInstance.OpenUI(EnumUIType.SevenDaySignInPagePanel);
        DataManager.Instance.uiPanels.Add(EnumUIType.SevenDaySignInPagePanel);
    }
    public void SetTurntable()
    {
        GMGSDK.GMGSDK.SendPageLog(false, "SelectGunPanel", "TurntablePanel", string.Empty);
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        UIManager.mInstance.CloseUI(EnumUIType.SelectGunPanel);
        UIManager.mInstance.OpenUI(EnumUIType.TurntablePanel);
        DataManager.Instance.uiPanels.Add(EnumUIType.TurntablePanel);
    }
    /// <summary>
    /// Swaps this panel for the shop and pushes the shop onto uiPanels.
    /// </summary>
    public void SetGoldAndDiamendShop()
    {
        UIManager.mInstance.CloseUI(EnumUIType.SelectGunPanel);
        UIManager.mInstance.OpenUI(EnumUIType.GoldAndDiamondShopPanel);
        DataManager.Instance.uiPanels.Add(EnumUIType.GoldAndDiamondShopPanel);
    }
    /// <summary>
    /// 游侠升级
    /// </summary>
    public void SetRoleUpgrade()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        UIManager.mInstance.CloseUI(EnumUIType.SelectGunPanel);
        UIManager.mInstance.OpenUI(EnumUIType.RoleupgradePanel);
        DataManager.Instance.uiPanels.Add(EnumUIType.RoleupgradePanel);
    }
    /// <summary>
    /// 显示升级枪的页面
    /// </summary>
    public void SetSelecetGun()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        if (DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].gunLan] >= 0)
        {
            UIManager.mInstance.CloseUI(EnumUIType.SelectGunPanel);
            UIManager.mInstance.OpenUI(EnumUIType.GunUpgradePanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.GunUpgradePanel);
        }
        else
        {
            UIManager.mInstance.CloseUI(EnumUIType.SelectGunPanel);
            UIManager.mInstance.OpenUI(EnumUIType.GunStorePagePanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.GunStorePagePanel);
            DataManager.Instance.isShowLanPag = false;
        }
    }
    public void SetTask()
    {
        // Same check as the Fight button: a role not owned asks to be bought first.
        if (!DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].IsHave)
        {
            UnderframePanel.instance.BuyRolePanel.SetActive(true);
            return;
        }
        UnderframePanel.instance.SetStartGame();
        ChoiceLevelPanel.intance.DailyTaskClick();
    }
    /// <summary>
    /// Opens the gift panel over the hub without closing this panel or adding to uiPanels.
    /// </summary>
    public void ClickLibaoBtn()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        UIManager.mInstance.OpenUI(EnumUIType.LuckyGiftPanel);
    }

    /// <summary>
    /// Shown by SetBtnClick and hidden by clickSetPanelClose.
    /// </summary>
    public GameObject SettingPan;
    public void SetBtnClick()
    {
        SettingPan.SetActive(true);
    }
    public void clickSetPanelClose()
    {
        SettingPan.SetActive(false);
    }
}
