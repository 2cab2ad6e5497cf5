/*
 * Drives a gift pack panel. Closing just hides the panel. Confirming starts a purchase and, on a
 * successful result, grants two guns at their configured level limit plus gold and diamonds, then
 * saves and closes the panel.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class huoliyazhilibao : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    
    }
	
    // Update is called once per frame
    void Update()
    {
		
    }

    /// <summary>
    /// 礼包界面关闭按钮
    /// </summary>
    public void CloseBtnClick()
    {
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.huoliyazhiGiftPanel);
    }

    /// <summary>
    /// 确定按钮
    /// </summary>
    public void ConfirmBtnClick()
    {	
        // The payment callback clears isPaying on any result. Rewards are granted only when
        // payResult is true.
        Payment.Instance.StartBuyItem(ItemIdEnum.firelibao,ItemIdEnum.firelibao, 27, (payResult) =>
        {
            DataManager.Instance.isPaying = false;
            if (payResult)
            {
                ChargeSucces();
            }
        });
    }

    /// <summary>
    /// 购买成功后的处理
    /// </summary>
    void ChargeSucces()
    {
        PlayerPrefs.SetInt("huolilibao", 1);

        // The key is built by concatenation, so gun 9 with 2 gives "gunmaterials9guns2ishave".
        PlayerPrefs.SetInt("gunmaterials" + 9.ToString() + "guns" + 2.ToString() + "ishave", 1);
        PlayerPrefs.SetInt("gunmaterials" + 8.ToString() + "guns" + 2.ToString() + "ishave", 1);
        DataManager.Instance.haveGuns[9].isHave = true;
        DataManager.Instance.haveGuns[8].isHave = true;

        // Gold and diamonds are raised by the same 48500 and 920 that AddTotalCoins records.
        DataManager.Instance.SetGoleNum(DataManager.Instance.GetGoldNum() + 48500);
        DataManager.Instance.SetDiamondNum(DataManager.Instance.GetDiamondNum() + 920);
        DataManager.Instance.AddTotalCoins(48500, 920);

        DataManager.Instance.haveGuns[8].gunLevel = ConfigData.Instance().gunConfigData[8][1].levelLimit;
        DataManager.Instance.haveGuns[9].gunLevel = ConfigData.Instance().gunConfigData[9][1].levelLimit;
        DataManager.Instance.SetSaveData();

        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.huoliyazhiGiftPanel);
    }
}
