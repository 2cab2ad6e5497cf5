/*
 * Promotion detail popup kept as a single static instance. Awake registers it and hides it, OpenUI
 * fills it with the detail image and shows it, and its buttons either open the promoted game or
 * just close.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏内推详情UI
/// </summary>
public class PromotionDetailUI : MonoBehaviour
{
    public RawImage img;

    private PromotionManager mgr;
    private static PromotionDetailUI instance;

    private PromotionPos pos;
    private PromotionDataVO data;

    void Awake()
    {
        instance = this;
        mgr = PromotionManager.instance;
        gameObject.SetActive(false);
    }

    void SetData(PromotionPos pos, PromotionDataVO data)
    {
        this.pos = pos;
        this.data = data;
        // Shows the detail texture; it is null if that image failed to download.
        img.texture = data.imgTexture;
    }

    /// <summary>
    /// 点击关闭
    /// </summary>
    public void OnClickClose()
    {
        Close();
    }

    /// <summary>
    /// 点击打开
    /// </summary>
    public void OnClickOpen()
    {
        // Opens the game through PromotionManager, then closes the popup.
        mgr.OpenUrl(pos, data.gameData);
        Close();
    }

    void Close()
    {
        gameObject.SetActive(false);
    }


    /// <summary>
    /// Relies on the instance set in Awake; until Awake has run, instance is null.
    /// </summary>
    public static void OpenUI(PromotionPos pos, PromotionDataVO data)
    {
        instance.SetData(pos, data);
        instance.gameObject.SetActive(true);
    }
}
