/*
 * Shows seven sign-in gift buttons, and each button's click arrives with its own index. A gift is
 * granted only for the button whose index equals the saved Days count, and only when at least one
 * day of DateTime ticks has passed since FirstSignTime. Granting advances Days, restamps the time
 * and opens the award page. isSevendayClose is false while this panel runs and becomes true in
 * SetBack.
 */
using UnityEngine.UI;
using UnityEngine;

public class SevensDaySignInPagePanel : MonoBehaviour
{
    public Button backBtn;
    public Button[] getGiftBtns;
    // Gold of each day's gift
    public int[] giftGold;
    // Use this for initialization
    void Start()
    {
        DataManager.Instance.isSevendayClose = false;
        EventTriggerListener.Get(backBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, new OnTouchEventHandle(OnButtonClick));
        for (int i = 0; i < getGiftBtns.Length; i++)
        {
            // The index i is passed as an extra argument and arrives in _params[0].
            EventTriggerListener.Get(getGiftBtns[i].gameObject).SetEventHandle(EnumTouchEventType.OnClick, new OnTouchEventHandle(OnButtonClick), i);
        }
    }
    void OnEnable()
    {
        UIManager.mInstance.PanelAction.Add(SetBack);
    }
    void OnDisable()
    {
        if (UIManager.mInstance.PanelAction.Count > 0)
        {
            UIManager.mInstance.PanelAction.Remove(SetBack);
        }
    }
    private void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        // The back button is registered without an index, so it gets 0 here.
        int count = _params.Length == 0 ? 0 : (int)_params[0];
        if (go == backBtn.gameObject)
        {
            SetBack();
        }
        else if (go == getGiftBtns[count].gameObject && count == PlayerPrefs.GetInt("Days")
            && System.DateTime.Now.Ticks - long.Parse(PlayerPrefs.GetString("FirstSignTime", "0")) >= 864000000000L)
        {
            // Signs day count+1: SelecetGunPanel shows the panel again a day after FirstSignTime
            // and hides its button after the seventh day.
            PlayerPrefs.SetInt("Days", count + 1);
            // Stamping the claim time restarts the one-day wait from this click, not from any
            // fixed time of day.
            PlayerPrefs.SetString("FirstSignTime", System.DateTime.Now.Ticks.ToString());
            PlayerPrefs.SetInt("Achievement7", PlayerPrefs.GetInt("Achievement7") + 1);
            DataManager.Instance.awardtype = AwardType.WatchVideoGetGold;
            DataManager.Instance.gunsp = 3;
            // giftGold is indexed by the day being claimed, so it needs at least as many entries
            // as getGiftBtns.
            DataManager.Instance.awardNum = giftGold[count];
            UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
        }
    }

    /// <summary>
    /// Closes the top uiPanels entry, pops it and reopens the new top, so it needs at least two
    /// entries.
    /// </summary>
    public void SetBack()
    {
        DataManager.Instance.isSevendayClose = true;
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[2]);
        UIManager.mInstance.CloseUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        DataManager.Instance.uiPanels.Remove(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        UIManager.mInstance.OpenUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
    }
}
