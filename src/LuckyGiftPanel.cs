using UnityEngine;

/// <summary>
/// 礼包界面 (the hub's vip button, a locked gun's button): its buttons buy VIP or open the gift-pack panels, which buy and close themselves.
/// </summary>
public class LuckyGiftPanel : MonoBehaviour
{
    // 显示时返回键关闭礼包界面
    void OnEnable()
    {
        Singleton<UIManager>.mInstance.PanelAction.Add(Close);
    }

    void OnDisable()
    {
        Singleton<UIManager>.mInstance.PanelAction.Remove(Close);
    }

    public void OpenGift(EnumUIType giftPanel)
    {
        Singleton<UIManager>.mInstance.OpenUI(giftPanel);
    }

    // 礼包界面的VIP按钮：与大厅同一个VIP购买
    public void ClickVipBtn()
    {
        SelecetGunPanel.ClickVipBtn();
    }

    public void Close()
    {
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.LuckyGiftPanel);
    }
}
