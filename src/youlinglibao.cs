/*
 * Drives a gift pack panel whose confirm button starts a purchase. A successful result unlocks
 * saved player 1 at level 1 and adds 20400 gold and 300 diamonds, then saves and closes the panel.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class youlinglibao : MonoBehaviour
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
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.youlingGiftPanel);
    }

    public void ConfirmBtnClick()
    {
        Payment.Instance.StartBuyItem(ItemIdEnum.ghostlibao,ItemIdEnum.ghostlibao, 29, (payResult) =>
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
        PlayerPrefs.SetInt("youlinglibao", 1);

        DataManager.Instance._savePlayers[1].IsHave = true;
        DataManager.Instance._savePlayers[1].level = 1;
        // The saved "PlayerLevel1" key mirrors the level set on _savePlayers[1] just above.
        PlayerPrefs.SetInt("PlayerLevel1", 1);
        DataManager.Instance.SetGoleNum(DataManager.Instance.GetGoldNum() + 20400);
        DataManager.Instance.SetDiamondNum(DataManager.Instance.GetDiamondNum() + 300);
        DataManager.Instance.AddTotalCoins(20400, 300);
        DataManager.Instance.SetSaveData();

        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.youlingGiftPanel);
    }
}
