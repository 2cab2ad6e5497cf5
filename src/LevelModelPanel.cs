/*
 * Menu panel whose three buttons share one click handler. OnEnable registers SetBack in
 * UIManager.PanelAction and OnDisable removes it, so the shared back action reaches this panel
 * only while the panel is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelModelPanel : MonoBehaviour
{
	public Button backBtn;
	public Button mkvBtn;
	public Button specialBtn;

	void Start()
	{
		EventTriggerListener.Get(backBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get(mkvBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get(specialBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
	}

    void OnEnable()
    {
        Singleton<UIManager>.mInstance.PanelAction.Add(SetBack);

    }


    void OnDisable()
    {
        if (Singleton<UIManager>.mInstance.PanelAction.Count > 0)
        {
            Singleton<UIManager>.mInstance.PanelAction.Remove(SetBack);
        }
    }

    void OnButtonClick(GameObject go, object _args, params object[] _params)
	{
		if (go == backBtn.gameObject)
		{
			SetBack();
		}

		else if (go == mkvBtn.gameObject)
		{
			SetMKV();
		}
		else if (go == specialBtn.gameObject)
		{
			SetSpecial();
		}
	}
    /// <summary>
    /// Sets the back.
    /// </summary>
    public void SetBack()
	{
		SoundManager.self.SetPlayUIBtnSound (SoundManager.self.uiBtnAudioClip [2]);
		// Treats uiPanels as a stack: closes and pops the top, then reopens the panel beneath.
		// With fewer than two entries, the last line indexes out of range.
		Singleton<UIManager>.mInstance.CloseUI (DataManager.Instance.uiPanels [DataManager.Instance.uiPanels.Count - 1]);
		DataManager.Instance.uiPanels.Remove (DataManager.Instance.uiPanels [DataManager.Instance.uiPanels.Count - 1]);
		Singleton<UIManager>.mInstance.OpenUI (DataManager.Instance.uiPanels [DataManager.Instance.uiPanels.Count - 1]);
	}
    /// <summary>
    /// Sets the M k v.
    /// </summary>
	public void SetMKV()
	{
	}
    /// <summary>
    /// Sets the special.
    /// </summary>
	public void SetSpecial()
	{
	}
}
