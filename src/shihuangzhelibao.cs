/*
 * Drives a gift pack panel whose confirm button starts a purchase. A successful result unlocks
 * guns 6 and 4 and raises both to the level limit in their config entry 1. It also adds 33500 gold
 * and 110 diamonds, then saves and closes the panel.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class shihuangzhelibao : MonoBehaviour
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
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.shihuangzheGiftPanel);
    }

    public void ConfirmBtnClick()
    {
        Payment.Instance.StartBuyItem(ItemIdEnum.juckmenlibao,ItemIdEnum.juckmenlibao, 26, (payResult) =>
        {
            // isPaying is cleared on every result, and only a true result grants the rewards.
            DataManager.Instance.isPaying = false;
            if (payResult)
            {
                ChargeSucces();
            }
        });
    }

    void ChargeSucces()
    {
        PlayerPrefs.SetInt("shihuanglibao", 1);

        // Gun 6 is stored under "gunmaterials6guns1ishave", with 1 in the place where the other
        // gun's key uses 2.
        PlayerPrefs.SetInt("gunmaterials" + 6.ToString() + "guns" + 1.ToString() + "ishave", 1);
        PlayerPrefs.SetInt("gunmaterials" + 4.ToString() + "guns" + 2.ToString() + "ishave", 1);
        DataManager.Instance.haveGuns[6].isHave = true;
        DataManager.Instance.haveGuns[4].isHave = true;

        DataManager.Instance.SetGoleNum(DataManager.Instance.GetGoldNum() + 33500);
        DataManager.Instance.SetDiamondNum(DataManager.Instance.GetDiamondNum() + 110);
        DataManager.Instance.AddTotalCoins(33500, 110);
        DataManager.Instance.haveGuns[4].gunLevel = ConfigData.Instance().gunConfigData[4][1].levelLimit;
        DataManager.Instance.haveGuns[6].gunLevel = ConfigData.Instance().gunConfigData[6][1].levelLimit;
        // Saving comes after every reward field is set.
        DataManager.Instance.SetSaveData();

        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.shihuangzheGiftPanel);
    }
}
