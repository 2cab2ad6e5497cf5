/*
 * Drives a gift pack panel whose confirm button starts a purchase. A successful result unlocks gun
 * 11 at its configured level limit and adds 1200 diamonds, then saves and closes the panel.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class weilaizhanshilibao : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    
    }
	
    // Update is called once per frame
    void Update()
    {
		
    }

    public void CloseBtnClick()
    {
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.weilaizhanshiGiftPanel);
    }

    public void ConfirmBtnClick()
    {
        Payment.Instance.StartBuyItem(ItemIdEnum.futurelibao,ItemIdEnum.futurelibao, 28, (payResult) =>
        {
            // isPaying is cleared on every result, and rewards follow only when payResult is true.
            DataManager.Instance.isPaying = false;
            if (payResult)
            {
                ChargeSucces();
            }
        });
    }

    void ChargeSucces()
    {
        PlayerPrefs.SetInt("futurelibao", 1);

        DataManager.Instance.haveGuns[11].isHave = true;

        // Only diamonds are added here, with no gold and no AddTotalCoins call.
        DataManager.Instance.SetDiamondNum(DataManager.Instance.GetDiamondNum() + 1200);
        DataManager.Instance.haveGuns[11].gunLevel = ConfigData.Instance().gunConfigData[11][1].levelLimit;
        DataManager.Instance.SetSaveData();

        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.weilaizhanshiGiftPanel);
    }
}
