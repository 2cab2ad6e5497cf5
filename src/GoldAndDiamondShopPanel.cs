/*
 * Runs the shop screen that trades diamonds for gold, with a gold page and a diamond page switched
 * by two tab buttons. Opening it clears the shop-click flag, picks the starting page from
 * DataManager.goldAndDiamond and registers SetBack with the UI manager's PanelAction list, and
 * closing it removes that entry and restores the underframe and the role header. SetBack pops the
 * shared uiPanels stack, and DiaChangeCoin spends diamonds and hands the reward to the award
 * panel.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class GoldAndDiamondShopPanel : MonoBehaviour
{
    public static GoldAndDiamondShopPanel instance;
    public Button backBtn;
    public Button goldBtn;
    public Button diamondBtn;
    public Sprite[] trueBtnImg;
    public GameObject goldPage;
    public GameObject diamondPage;
    public GameObject LackDiaP;

    // 钻石价格!
    private int[] diamondCost = new int[] { 10, 50, 100 };
    // 给予的金币数!
    public int[] rewardgoldNum = new int[] { 200, 1000, 2000 };

    // Use this for initialization
    void Start()
    {
        // Set in Start rather than Awake, so other scripts see the instance only after the panel's
        // first activation has reached Start.
        instance = this;
        EventTriggerListener.Get(goldBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, new OnTouchEventHandle(OnButtonClick));
        EventTriggerListener.Get(diamondBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, new OnTouchEventHandle(OnButtonClick));
        // 顶栏显示在商店之上：它的金币、钻石按钮切换商店页（OnDisable 用到它，关卡中 SetBack 随商店关闭它）
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.Top);
    }

    void OnEnable()
    {
        DataManager.Instance.isShopClick = false;
        SetShowInit();
        Singleton<UIManager>.mInstance.PanelAction.Add(SetBack);
    }
    void OnDisable()
    {
        DataManager.Instance.isShopClick = true;
        if (DataManager.Instance.isShowTopAndDown)
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.Underframe);
        if (Singleton<UIManager>.mInstance.PanelAction.Count > 0)
            Singleton<UIManager>.mInstance.PanelAction.Remove(SetBack);

        Transform roleHeadAndLv = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.Top).transform.Find("RoleHeadAndLV");
        roleHeadAndLv.gameObject.SetActive(true);
    }

    public void SetShowInit()
    {
        // goldAndDiamond selects the starting page and its tab: 1 is gold, 2 is diamond, and any
        // other value leaves them as they were.
        if (DataManager.Instance.goldAndDiamond == 1)
        {
            // Sprite 0 marks the tab whose page is shown and sprite 1 the other tab; SetGold,
            // SetDiamond and SetJumptoDia keep the same pairing.
            goldBtn.gameObject.GetComponent<Image>().sprite = trueBtnImg[0];
            diamondBtn.gameObject.GetComponent<Image>().sprite = trueBtnImg[1];
            goldPage.SetActive(true);
            diamondPage.SetActive(false);
        }
        else if (DataManager.Instance.goldAndDiamond == 2)
        {
            goldBtn.gameObject.GetComponent<Image>().sprite = trueBtnImg[1];
            diamondBtn.gameObject.GetComponent<Image>().sprite = trueBtnImg[0];
            goldPage.SetActive(false);
            diamondPage.SetActive(true);
        }
    }

    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == backBtn.gameObject)
            SetBack();
        else if (go == goldBtn.gameObject)
            SetGold();
        else if (go == diamondBtn.gameObject)
            SetDiamond();
    }

    public void SetBack()
    {
        DataManager.Instance.islive = true;
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[2]);
        // uiPanels works as a stack of open screens: the top entry is closed and removed and the
        // new top is reopened, e.g. [Main, Shop] closes Shop and reopens Main. It needs at least
        // two entries, or an index of -1 throws.
        Singleton<UIManager>.mInstance.CloseUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        DataManager.Instance.uiPanels.Remove(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        Singleton<UIManager>.mInstance.OpenUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        // When the shop was shown together with the top bar and underframe, both are hidden again
        // and the flag is cleared.
        if (DataManager.Instance.isShowTopAndDown)
        {
            DataManager.Instance.isShowTopAndDown = false;
            Singleton<UIManager>.mInstance.CloseUI(EnumUIType.Top);
            Singleton<UIManager>.mInstance.CloseUI(EnumUIType.Underframe);
        }
        // A time scale of 0 means play is paused; leaving the shop resumes it.
        if (Time.timeScale == 0)
        {
            TimeScale.SetPause(false);
        }
    }

    public void SetGold()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        goldBtn.gameObject.GetComponent<Image>().sprite = trueBtnImg[0];
        diamondBtn.gameObject.GetComponent<Image>().sprite = trueBtnImg[1];
        goldPage.SetActive(true);
        diamondPage.SetActive(false);
    }

    public void SetDiamond()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        goldBtn.gameObject.GetComponent<Image>().sprite = trueBtnImg[1];
        diamondBtn.gameObject.GetComponent<Image>().sprite = trueBtnImg[0];
        goldPage.SetActive(false);
        diamondPage.SetActive(true);
    }

    public void DiaChangeCoin(int index)
    {
        // index picks matching entries of diamondCost and rewardgoldNum, so it must be 0 to 2;
        // index 1 costs 50 diamonds, sets awardNum to 1000 and gunsp to 4.
        if (DataManager.Instance.GetDiamondNum() >= diamondCost[index])
        {
            DataManager.Instance.SetDiamondNum(DataManager.Instance.GetDiamondNum() - diamondCost[index]);
            DataManager.Instance.gunsp = index + 3;
            // The reward is stored in DataManager with its type for the award panel opened next;
            // no gold is added to the balance in this method.
            DataManager.Instance.awardNum = rewardgoldNum[index];
            DataManager.Instance.awardtype = AwardType.BuyGold;
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel);
        }
        else
            LackDiaP.SetActive(true);
    }

    /// <summary>
    /// Switches to the diamond page with its tab marked as selected and hides the
    /// not-enough-diamonds popup, without the click sound SetDiamond plays.
    /// </summary>
    public void SetJumptoDia()
    {
        goldPage.SetActive(false);
        diamondPage.SetActive(true);
        LackDiaP.SetActive(false);
        goldBtn.gameObject.GetComponent<Image>().sprite = trueBtnImg[1];
        diamondBtn.gameObject.GetComponent<Image>().sprite = trueBtnImg[0];
    }

    public void LackPClose()
    {
        LackDiaP.SetActive(false);
    }
}
