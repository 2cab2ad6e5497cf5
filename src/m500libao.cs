/*
 * Drives a gift pack panel whose confirm button starts a purchase. On success it unlocks gun 10 at
 * its configured level limit, adds 20000 gold and 800 diamonds, then saves and closes the panel.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class m500libao : MonoBehaviour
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
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.m500GiftPanel);
    }

    public void ConfirmBtnClick()
    {
        Payment.Instance.StartBuyItem(ItemIdEnum.m500libao,ItemIdEnum.m500libao, 25, (payResult) =>
        {
            // isPaying is cleared whether or not the purchase succeeded.
            DataManager.Instance.isPaying = false;
            if (payResult)
            {
                ChargeSucces();
            }
        });
    }

    void ChargeSucces()
    {
        PlayerPrefs.SetInt("m500libao", 1);

        PlayerPrefs.SetInt("gunmaterials" + 10.ToString() + "guns" + 2.ToString() + "ishave", 1);
        DataManager.Instance.haveGuns[10].isHave = true;

        DataManager.Instance.SetGoleNum(DataManager.Instance.GetGoldNum() + 20000);
        DataManager.Instance.SetDiamondNum(DataManager.Instance.GetDiamondNum() + 800);
        DataManager.Instance.AddTotalCoins(20000, 800);

        // The level comes from entry 1 of gun 10's config list, and SetSaveData is called after
        // every field has been changed.
        DataManager.Instance.haveGuns[10].gunLevel = ConfigData.Instance().gunConfigData[10][1].levelLimit;
        DataManager.Instance.SetSaveData();

        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.m500GiftPanel);
    }
}
