/*
 * Drives the turntable panel's buttons: back, a diamond-paid spin, a free spin and a spin unlocked
 * by watching a video ad. Start routes all four clicks into OnButtonClick, which dispatches to one
 * Set method. Each spin path hands the actual spin to TurntableEvent.self, and the back, free and
 * diamond paths act only while its isCanExit flag is set. While enabled, the panel sets the shared
 * ad position to -6 and registers SetBack in UIManager's PanelAction list, removing it again on
 * disable. Opened panels are tracked as a stack in DataManager.uiPanels, which SetBack pops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class TurntablePanel : MonoBehaviour {
	//返回键
	public Button backBtn;
	public Button diamondGetBtn;
	public Button freeGetBtn;
	public Button videoGetBtn;
	public GameObject textMess;
	/// <summary>
	/// Diamond cost of one paid spin, checked against and then subtracted from the balance in
	/// SetDiamondGet.
	/// </summary>
	public int payDiamond;
	/// <summary>
	/// Holds the moment a video spin was earned; only its ticks are stored.
	/// </summary>
	private DateTime time;


	void Start () {
		EventTriggerListener.Get (backBtn.gameObject).SetEventHandle (EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get (diamondGetBtn.gameObject).SetEventHandle (EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get (freeGetBtn.gameObject).SetEventHandle (EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get (videoGetBtn.gameObject).SetEventHandle (EnumTouchEventType.OnClick, OnButtonClick);

	}
		

	void Update () {
		
	}

	void OnEnable(){
		// UnderframePanel.SetVideo passes ADPos to the ad call, so after this panel has been
		// enabled that call also requests slot -6.
		DataManager.Instance.ADPos = -6;
		Singleton<UIManager>.mInstance.PanelAction.Add (SetBack);
	}

	void OnDisable(){
		// The count check only skips the Remove call when the list is empty.
		if (Singleton<UIManager>.mInstance.PanelAction.Count > 0)
			Singleton<UIManager>.mInstance.PanelAction.Remove (SetBack);
	}
		

	void OnButtonClick (GameObject go, object _args, params object[] _params)
	{
		if (go == backBtn.gameObject)
			SetBack ();
		
		if (go == diamondGetBtn.gameObject) {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
            SetDiamondGet ();
		}

		if (go == videoGetBtn.gameObject) {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
            SetVideoGet ();
		}

		if (go == freeGetBtn.gameObject) {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
            SetFreeGet ();
		}

	}

	public void SetBack ()
	{
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[2]);
        // Pops the top of the uiPanels stack and reopens the entry beneath it. This needs at least
        // two entries, or reading the last index fails. Nothing happens while the turntable
        // forbids leaving.
        if (TurntableEvent.self.isCanExit) {
			Singleton<UIManager>.mInstance.CloseUI (DataManager.Instance.uiPanels [DataManager.Instance.uiPanels.Count - 1]);
			DataManager.Instance.uiPanels.Remove (DataManager.Instance.uiPanels [DataManager.Instance.uiPanels.Count - 1]);
			Singleton<UIManager>.mInstance.OpenUI (DataManager.Instance.uiPanels [DataManager.Instance.uiPanels.Count - 1]);
		}
	}
		
	public void SetFreeGet ()
	{
		if (TurntableEvent.self.isCanExit) {
			TurntableEvent.self.ClickStartTurntable ();
		}
	}

	public void SetDiamondGet ()
	{
		if (TurntableEvent.self.isCanExit) {
			// Example: with 50 diamonds and payDiamond 30 the difference is 20, so the spin starts
			// and the balance becomes 20. With 20 diamonds the difference is -10, so the shortfall
			// panel opens instead.
			if ((DataManager.Instance.GetDiamondNum () - payDiamond) >= 0) {
				GMGSDK.SendPageLog (false, "TurntablePanel", "AwardPanel", string.Empty);
				TurntableEvent.self.PayDiamondStartTurntable ();
				DataManager.Instance.SetDiamondNum (DataManager.Instance.GetDiamondNum () - payDiamond);
			} else {
				DataManager.Instance.goldAndDiamond = 2;
				Singleton<UIManager>.mInstance.OpenUI (EnumUIType.GoldLackPagePanel);
				// The shortfall panel is pushed onto uiPanels so it sits on the stack like other
				// opened panels.
				DataManager.Instance.uiPanels.Add (EnumUIType.GoldLackPagePanel);
			}
		}
	}

	public void SetVideoGet ()
	{
		// Passes the turntable video counter by ref along with the stored last-watch ticks, so the
		// limit check below sees whatever value that call leaves. long.Parse throws if the stored
		// text is not a number.
		DataManager.Instance.JudgeTimeSurpassOneDayInWatchVideo(long.Parse(DataManager.Instance.GetLastWatchTimeInTurntable()), ref DataManager.Instance.curTurntableVideoShowCntConfig);
		if (TurntableEvent.self.spinning) {
			return;
		} else {
			// At the daily limit only a notice is shown, and the coroutine closes it three seconds
			// later.
			if (DataManager.Instance.curTurntableVideoShowCntConfig >= DataManager.Instance.TurntableVideoShowCntConfig) {
				Singleton<UIManager>.mInstance.OpenUI (EnumUIType.TextPanel);
				StartCoroutine (WaitForTimeClossTextPanel ());
			} else {
				GMGSDK.ShowAdAndVideo (-6, delegate(bool result, PushType adType, AdPlayResultCode code, int cdTime) {
					if (result) {
						// On a watched ad, marks Task9, adds one to the Achievement19 count and
						// starts the video spin. It then stores the current time in ticks, which
						// the top of this method reads next time.
						PlayerPrefs.SetInt("Task9", 1);
						PlayerPrefs.SetInt("Achievement19", PlayerPrefs.GetInt("Achievement19") + 1);
						GMGSDK.SendPageLog (false, "TurntablePanel", "AwardPanel", string.Empty);
						textMess.SetActive (true);
						TurntableEvent.self.WatchVideoStartTurntable ();
						time = DateTime.Now;
						DataManager.Instance.SetLastWatchTimeInTurntable (time.Ticks.ToString());

					} else {
						if (code == AdPlayResultCode.OutOfAdShowCount) {
							GameManager.instance.ShowAlertTips ("This day video is up to the limit. Please try again tomorrow.");
						}
					}
				});
			}
		}
	}
		
	IEnumerator WaitForTimeClossTextPanel(){
		yield return new WaitForSeconds (3f
        );
		Singleton<UIManager>.mInstance.CloseUI (EnumUIType.TextPanel);
	}
}
