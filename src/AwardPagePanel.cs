/*
 * Shows the result of a purchase, video reward, turntable spin or gift, using the award type,
 * amounts and images that DataManager.Instance holds when the panel is enabled. For several types,
 * OnEnable also credits gold or diamonds and updates the running totals, so those values must be
 * set before the panel opens, and each enable credits them again. While the panel is active,
 * SetBack sits in UIManager's PanelAction list. SetBack closes the panel, removes it from the
 * uiPanels stack and reopens the panel under it. Two light objects spin the whole time.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// 奖励界面
/// </summary>
public class AwardPagePanel : MonoBehaviour
{

    public static AwardPagePanel instance;
    /// <summary>
    /// 标题文本
    /// </summary>
    public Text titleText;
    /// <summary>
    /// 奖励的内容
    /// </summary>
    public Text awardText;
    /// <summary>
    /// 获得的奖励图片
    /// </summary>
    public RawImage awardImg;
    /// <summary>
    /// 钻石和金币
    /// </summary>
    public Text goldAndDiamondText;
    /// <summary>
    /// Shown only for GoldAndDiam, when one text reports both currencies.
    /// </summary>
    public GameObject goldAndDiamond;
    /// <summary>
    /// Shown only for AwardType.None, when no reward is granted.
    /// </summary>
    public GameObject sorry;
    /// <summary>
    /// 完成按钮
    /// </summary>
    public Button doneBtn;
    /// <summary>
    /// 光1
    /// </summary>
    public GameObject light1;
    /// <summary>
    /// 光2
    /// </summary>
    public GameObject light2;
    /// <summary>
    /// 奖励图片数组
    /// </summary>
    public Texture[] awardsp;
    /// <summary>
    /// 枪的图片数组
    /// </summary>
    public Texture[] gunsprite;

    public GameObject m500Gift;
    public GameObject JuckmenGift;
    public GameObject FireGift;
    public GameObject FutureGift;
    public GameObject GhostGift;
    public GameObject VIPOj;

    public bool IsFormChoiceLevel = false;
    void Start()
    {
        // The done button is wired through EventTriggerListener rather than the Button's own
        // onClick, and OnButtonClick receives the event.
        EventTriggerListener.Get(doneBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }

    void Update()
    {
        // Unscaled time keeps the lights turning while Time.timeScale is 0, at 10 × 10 = 100
        // degrees per second, in opposite directions.
        light1.transform.Rotate(new Vector3(0, 0, 10) * Time.unscaledDeltaTime * 10);
        light2.transform.Rotate(new Vector3(0, 0, -10) * Time.unscaledDeltaTime * 10);
    }



    void OnEnable()
    {
        // The currency cases change balances here, so opening the panel is the act that grants the
        // reward.
        switch (DataManager.Instance.awardtype)
        {
            case AwardType.BuyVIP:
                titleText.text = "Purchase Succeeds";
                awardImg.gameObject.SetActive(false);
                VIPOj.SetActive(true);
                break;
            //购买钻石界面
            case AwardType.BuyDiamond:
                //支付成功
                titleText.text = "Purchase Succeeds";
                awardText.text = "+" + DataManager.Instance.awardNum;
                // The reward picture is chosen by gunsp even for currency purchases, so gunsp has
                // to index awardsp for these types.
                awardImg.texture = awardsp[DataManager.Instance.gunsp];
                awardImg.SetNativeSize();
                DataManager.Instance.SetDiamondNum(DataManager.Instance.GetDiamondNum() + DataManager.Instance.awardNum);
                DataManager.Instance.AddTotalCoins(0, DataManager.Instance.awardNum);
                break;
            //购买金币
            case AwardType.BuyGold:
                //支付成功
                titleText.text = "Purchase Succeeds";
                awardText.text = "+" + DataManager.Instance.awardNum;
                awardImg.texture = awardsp[DataManager.Instance.gunsp];
                awardImg.SetNativeSize();
                DataManager.Instance.SetGoleNum(DataManager.Instance.GetGoldNum() + DataManager.Instance.awardNum);
                DataManager.Instance.AddTotalCoins(DataManager.Instance.awardNum,0);
                break;
            case AwardType.WatchVideoGetGold:
                //奖励界面
                titleText.text = "Get Award";
                awardText.text = "+"+ DataManager.Instance.awardNum;
                awardImg.texture = awardsp[DataManager.Instance.gunsp];
                awardImg.SetNativeSize();
                DataManager.Instance.SetGoleNum(DataManager.Instance.GetGoldNum() + DataManager.Instance.awardNum);
                
                DataManager.Instance.AddTotalCoins(DataManager.Instance.awardNum, 0);
                break;
            case AwardType.WatchVideoGetDiamond:
                //奖励界面
                titleText.text = "Get Award";
                awardText.text = "+" + DataManager.Instance.awardNum;
                awardImg.texture = awardsp[DataManager.Instance.gunsp];
                awardImg.SetNativeSize();
                DataManager.Instance.SetDiamondNum(DataManager.Instance.GetDiamondNum() + DataManager.Instance.awardNum);
                DataManager.Instance.AddTotalCoins(0, DataManager.Instance.awardNum);
                break;
            case AwardType.AwardInTurntable:
                //奖励界面
                titleText.text = "Get Award";
                awardText.text = "";
                // Turntable and skin awards use a texture that DataManager supplies, not one from
                // this panel's arrays.
                awardImg.texture = DataManager.Instance.gunSkin;
                awardImg.SetNativeSize();
                break;
            /*Gun*/
            //获得枪支界面
            case AwardType.GetGun:
                titleText.text = "Purchase Succeeds";
                awardImg.texture = gunsprite[DataManager.Instance.gunsp];
                // Gun and skin images are moved to a fixed spot before or after SetNativeSize
                // gives them their own pixel size.
                awardImg.transform.localPosition = new Vector3(-45, -170, -700);
                awardImg.SetNativeSize();
                break;
            /*Skin*/
            //获得皮肤界面
            case AwardType.GetSkin:
                titleText.text = "Get Award";
                awardImg.texture = DataManager.Instance.gunSkin;
                awardImg.SetNativeSize();
                awardImg.transform.localPosition = new Vector3(-45,-170, -700);
                break;
            //获得金币和钻石界面
            case AwardType.GoldAndDiam:
                titleText.text = "Get Award";
                awardImg.gameObject.SetActive(false);
                goldAndDiamond.SetActive(true);
                // awardNum2 is the gold amount and awardNum the diamond amount, and both are added
                // to the balances.
                goldAndDiamondText.text = "Gold:" + DataManager.Instance.awardNum2 + "  Diamond:" + DataManager.Instance.awardNum;
                sorry.SetActive(false);
                DataManager.Instance.SetGoleNum(DataManager.Instance.GetGoldNum() + DataManager.Instance.awardNum2);
                DataManager.Instance.SetDiamondNum(DataManager.Instance.GetDiamondNum() + DataManager.Instance.awardNum);
                break;
            case AwardType.None:
                titleText.text = "Get Award";
                awardImg.gameObject.SetActive(false);
                goldAndDiamond.SetActive(false);
                sorry.SetActive(true);
                break;
            case AwardType.M500gift:
                m500Gift.SetActive(true);
                awardImg.gameObject.SetActive(false);
                titleText.text = "Purchase Succeeds";
                break;
            case AwardType.juckmengift:
                awardImg.gameObject.SetActive(false);

                JuckmenGift.SetActive(true);
                break;
            case AwardType.firegift:
                awardImg.gameObject.SetActive(false);

                FireGift.SetActive(true);
                break;
            case AwardType.futuregift:
                awardImg.gameObject.SetActive(false);

                FutureGift.SetActive(true);
                break;
            case AwardType.ghostgift:
                awardImg.gameObject.SetActive(false);

                GhostGift.SetActive(true);
                break;
        }
        // For the other types the image is scaled to a height of 95 and keeps its aspect ratio; a
        // 300×150 image becomes 190×95. The five excluded types keep their native size.
        if (DataManager.Instance.awardtype != AwardType.GetGun&&
        DataManager.Instance.awardtype != AwardType.BuyGold&&
        DataManager.Instance.awardtype != AwardType.BuyDiamond&&
        DataManager.Instance.awardtype != AwardType.WatchVideoGetDiamond&&
        DataManager.Instance.awardtype != AwardType.WatchVideoGetGold)
        awardImg.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2((awardImg.gameObject.GetComponent<RectTransform>().sizeDelta.x / awardImg.gameObject.GetComponent<RectTransform>().sizeDelta.y) * 95, 95);
        
        // SetBack is registered so UIManager can close this panel through its action list, and
        // OnDisable removes it again.
        UIManager.mInstance.PanelAction.Add(SetBack);
    }

    void OnDisable()
    {
        // The removal is skipped when the list is already empty.
        if (UIManager.mInstance.PanelAction.Count > 0)
        {
            UIManager.mInstance.PanelAction.Remove(SetBack);
        }
    }


    /// <summary>
    /// Only clicks on the done button are handled; it plays UI sound 2 before closing.
    /// </summary>
    private void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == doneBtn.gameObject)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[2]);
            SetBack();
        }
    }

    /// <summary>
    /// 返回page
    /// </summary>
    public void SetBack()
    {
        Debug.Log("aaaaaaaaaa");
        switch (DataManager.Instance.awardtype)
        {
            case AwardType.BuyDiamond:

                break;
            case AwardType.BuyGold:

                break;
            case AwardType.GetGun:
                // If the tutorial is at step 9 when a gun is bought, closing this panel moves the
                // guide on to the gun store's third teaching step.
                if (DataManager.Instance.teacherStep == 9)
                {
                    DataManager.Instance.OpenGuide(GunStorePagePanel.instance.teachStep3);
                }
                break;
            case AwardType.WatchVideoGetDiamond:

                break;
            case AwardType.WatchVideoGetGold:

                break;
            case AwardType.AwardInTurntable:

                break;
            default:
                Debug.Log("bbbbbbbbbbb");
                break;
        }
        Debug.Log("1111111111");

        // The lucky flag is cleared before the turntable's exit handler runs, so a second SetBack
        // does not call that handler again.
        if(DataManager.Instance.lucky)
        {
            Debug.Log("22222222");
            DataManager.Instance.lucky = false;
            Debug.Log("33333333333");
            TurntableEvent.self.ClickExitAwardPage();
            Debug.Log("444444444444");
        }
        Debug.Log("555555555555");

        UIManager.mInstance.CloseUI(EnumUIType.AwardPagePanel);
        Debug.Log("666666666666");
        // The uiPanels list works as a stack of open panels. Once this panel's entry is removed,
        // the last element is the panel to go back to.
        DataManager.Instance.uiPanels.Remove(EnumUIType.AwardPagePanel);
        Debug.Log("777777777777");
        Debug.Log("count=="+DataManager.Instance.uiPanels.Count);
        // With nothing left on the stack there is nothing to reopen.
        if (DataManager.Instance.uiPanels.Count < 1)
        {
            return;
        }
        // The level choice screen is not reopened here, even when it is on top of the stack.
        if (DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1] == EnumUIType.ChoiceLevelPanel)
        {
            return;
        }
        Debug.Log("88888888888");
        UIManager.mInstance.OpenUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        Debug.Log("999999999");
    }

}
