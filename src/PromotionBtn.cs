/*
 * Promotion button that, each time it is enabled, asks PromotionManager for a loaded promotion of
 * its type, hides itself when none is ready, and otherwise shows the icon or banner texture and
 * logs the impression. A click opens PromotionDetailUI when hasDetail is set, or else opens the
 * promoted game directly.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
[RequireComponent(typeof(RawImage))]

/// <summary>
/// 内推游戏按钮
/// </summary>
public class PromotionBtn : MonoBehaviour
{
    public PromotionPos pos;
    public PromotionType btnType;       // 内推图标类型
    public bool hasDetail;

    private PromotionManager mgr;
    private PromotionDataVO data;

    void OnEnable()
    {
        mgr = PromotionManager.instance;
        // A null result means nothing of this type has finished loading, so the button hides
        // itself until it is next enabled.
        data = mgr.GetPromontion(btnType, hasDetail);
        Debug.Log("内推按钮 pos:"+pos+" type:"+btnType+" hasDetail:"+hasDetail+" data:"+data);
        if(data == null)
        {
            gameObject.SetActive(false);
            return;
        }
        var rawImage = GetComponent<RawImage>();
        // Types other than IconOrThree and Banner leave the RawImage texture unchanged.
        if (btnType == PromotionType.IconOrThree)
        {
            rawImage.texture = data.iconTexture;
        }
        if (btnType == PromotionType.Banner)
        {
            rawImage.texture = data.bannerTexture;
        }

        var btn = GetComponent<Button>();
        // The listener of an earlier enable is removed first, so a click runs OnBtnClick once.
        btn.onClick.RemoveListener(OnBtnClick);
        btn.onClick.AddListener(OnBtnClick);

        // An impression is logged on every enable that found data.
        GMGSDK.SendGamePromotionLog((int)pos, data.gameData.id);
    }

    void OnBtnClick()
    {
        if (hasDetail)
            PromotionDetailUI.OpenUI(pos, data);
        else
            mgr.OpenUrl(pos, data.gameData);
    }
}
