using UnityEngine;

/// <summary>
/// 礼包界面 (the hub's vip button): its buttons open the gift-pack panels, which buy and close themselves.
/// </summary>
public class LuckyGiftPanel : MonoBehaviour
{
    public void OpenGift(EnumUIType giftPanel)
    {
        Singleton<UIManager>.mInstance.OpenUI(giftPanel);
    }

    public void Close()
    {
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.LuckyGiftPanel);
    }
}
