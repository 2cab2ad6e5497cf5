/*
 * Handles the not-enough-currency popup, offering three exits: close it, go to a level, or open
 * the gold and diamond shop. Each exit updates both the UI manager and the shared uiPanels stack,
 * and SetBack is registered with PanelAction while the popup is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

public class GoldLackPagePanel : MonoBehaviour
{
    public Button backBtn;
    public Button goBtn;
    public Button buyBtn;

    DateTime time;

    // Use this for initialization
    void Start()
    {
    }

    void OnEnable()
    {
        Singleton<UIManager>.mInstance.PanelAction.Add(SetBack);
    }

    void OnDisable()
    {
        if (Singleton<UIManager>.mInstance.PanelAction.Count > 0)
            Singleton<UIManager>.mInstance.PanelAction.Remove(SetBack);
    }

    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
    }

    public void SetBack()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[2]);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.GoldLackPagePanel);
        DataManager.Instance.uiPanels.Remove(EnumUIType.GoldLackPagePanel);
        if (Time.timeScale == 0)
        {
            TimeScale.SetPause(false);
        }
    }

    public void SetGo()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        DataManager.Instance.curSelectChapterI = 26;
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.GoldLackPagePanel);
        // The popup entry is removed as the top of the stack, then the screen beneath it is closed
        // but left on the stack before the level at chapter index 26 is loaded; this needs at
        // least two entries.
        DataManager.Instance.uiPanels.Remove(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        Singleton<UIManager>.mInstance.CloseUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        LevelManager.instance.loadGameLevel(DataManager.Instance.curSelectChapterI);
    }

    public void SetBuy()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[3]);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.GoldLackPagePanel);
        DataManager.Instance.uiPanels.Remove(EnumUIType.GoldLackPagePanel);
        // The shop replaces the popup in both the UI and the stack, and opens on the page that
        // goldAndDiamond selects.
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GoldAndDiamondShopPanel);
        DataManager.Instance.uiPanels.Add(EnumUIType.GoldAndDiamondShopPanel);
    }
}
