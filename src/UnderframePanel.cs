/*
 * Runs a panel with a play button, a video-ad button that awards diamonds and a gdBtn shown once
 * promotion data finishes loading. Start opens the tutorial guide at steps 1 and 12 and routes
 * play and video clicks to OnButtonClick. Play either moves from the gun screens to level
 * selection or, when the selected role is not owned, shows a buy-role popup whose exit and confirm
 * handlers forward to SelecetGunPanel.instance. OnEnable requests promotion data, and Update
 * watches PromotionManager's flag to reveal gdBtn. Opened panels are pushed onto
 * DataManager.uiPanels.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Data;
using UnityEngine;
using UnityEngine.UI;
using Spine;
using Spine.Unity;
using DG.Tweening;

public class UnderframePanel : MonoBehaviour {
	/// <summary>
	/// Set in Start rather than Awake, so it stays null until this panel's Start has run.
	/// </summary>
	public static UnderframePanel instance;
	public Button playBtn;
	public Button videoBtn;
	public Button gdBtn;
	public Text textMess;
	GameObject underframePanel;
	//配置新手引导
	public TeachStep teachStep;


	[CNName("购买角色弹框退出")]
	public Button BuyRole_Exit;

	[CNName("购买角色弹框确认")]
	public Button BuyRole_Confirm;


	[CNName("购买角色弹框")]
	public GameObject BuyRolePanel;


	private System.DateTime time;
	// Use this for initialization
	void Start () {
		instance = this;

		if (DataManager.Instance.teacherStep==1) {
			DataManager.Instance.OpenGuide (teachStep);

		}
		if (DataManager.Instance.teacherStep==12) {
			DataManager.Instance.OpenGuide (teachStep);

		}


		EventTriggerListener.Get (playBtn.gameObject).SetEventHandle (EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get (videoBtn.gameObject).SetEventHandle (EnumTouchEventType.OnClick, OnButtonClick);

	}


	void OnEnable(){
		
		Debug.Log (1111);
		PromotionManager.instance.LoadData ();


	}

	void Update () {

		// isLoadDate is cleared after use, so gdBtn is switched on once per completed load.
		if (PromotionManager.instance.isLoadDate) {


			PromotionManager.instance.isLoadDate = false;
			gdBtn.gameObject.SetActive (true);

		}

	}


	void OnButtonClick (GameObject go, object _args, params object[] _params)
	{


		if (go == playBtn.gameObject) {

            // Ownership is read from the save slot at RoleIndex. An unowned role opens the buy
            // popup instead of starting the game.
            if (DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].IsHave == true)
            {
                SetStartGame();
            }
            else
            {
                BuyRolePanel.SetActive(true);
            }
		}
		if (go == videoBtn.gameObject) {
			SetVideo ();
		}

	}


	public void ExitCLICK()
	{

        SelecetGunPanel.instance.LeftOnclick();
		BuyRolePanel.SetActive (false);

	}

	public void ConfirmCLICK()
	{

        SelecetGunPanel.instance.BuyOnclick();


        BuyRolePanel.SetActive (false);
	}


	public void SetStartGame()
	{

		DataManager.Instance.ClossGuide ();

            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[0]);
            // Closes whichever gun screen is open: GunUpgradePanel if it is on the uiPanels stack,
            // otherwise SelectGunPanel. Both paths then hide the Underframe's FightBtn child and
            // push ChoiceLevelPanel. A missing FightBtn leaves fightButton null.
            if (DataManager.Instance.uiPanels.Contains(EnumUIType.GunUpgradePanel))
            {
                Singleton<UIManager>.mInstance.CloseUI(EnumUIType.GunUpgradePanel);
                underframePanel = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.Underframe);
                Transform fightButton = underframePanel.transform.Find("FightBtn");
                fightButton.gameObject.SetActive(false);
                Singleton<UIManager>.mInstance.OpenUI(EnumUIType.ChoiceLevelPanel);
                DataManager.Instance.uiPanels.Add(EnumUIType.ChoiceLevelPanel);
            }
            else
            {
                Singleton<UIManager>.mInstance.CloseUI(EnumUIType.SelectGunPanel);
                underframePanel = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.Underframe);
                Transform fightButton = underframePanel.transform.Find("FightBtn");
                fightButton.gameObject.SetActive(false);
                Singleton<UIManager>.mInstance.OpenUI(EnumUIType.ChoiceLevelPanel);
                DataManager.Instance.uiPanels.Add(EnumUIType.ChoiceLevelPanel);
            }
    }

  

		

	public void SetVideo ()
	{
		SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
		// Updates this panel's own video counter, separate from the turntable's, using the stored
		// last-watch ticks. long.Parse throws on non-numeric text.
		DataManager.Instance.JudgeTimeSurpassOneDayInWatchVideo(long.Parse(DataManager.Instance.GetLastWatchTime()), ref DataManager.Instance.curWatchVideoInUnderfram);
        // Uses the current ADPos, which TurntablePanel.OnEnable sets to -6, so the slot requested
        // here depends on which panels have been enabled.
        GMGSDK.ShowAdAndVideo (DataManager.Instance.ADPos, delegate(bool result, PushType adType, AdPlayResultCode code, int cdTime) {
			Debug.Log (adType);
			if (result) {
				PlayerPrefs.SetInt("Task9", 1);
				PlayerPrefs.SetInt("Achievement19", PlayerPrefs.GetInt("Achievement19") + 1);
				// awardtype, gunsp and awardNum are all set before AwardPagePanel is opened. The
				// amount is looked up for the ShopVideoZuanShi shop item.
				DataManager.Instance.awardtype = AwardType.WatchVideoGetDiamond;
				DataManager.Instance.gunsp=0;
                DataManager.Instance.awardNum = DataManager.Instance.ReturnGetShopNum(ItemIdEnum.ShopVideoZuanShi);
                Singleton<UIManager>.mInstance.OpenUI (EnumUIType.AwardPagePanel);
				DataManager.Instance.uiPanels.Add (EnumUIType.AwardPagePanel);
				time = System.DateTime.Now;
				DataManager.Instance.SetLastWatchTime (time.Ticks.ToString());
			} else {
				if (code == AdPlayResultCode.OutOfAdShowCount) {
					GameManager.instance.ShowAlertTips ("This day video is up to the limit. Please try again tomorrow.");
				}
				// A cooldown message appears only for Yoho ads with a positive cdTime; for
				// example, cdTime 30 puts 30 into the text. The message is not hidden here.
				if (adType == PushType.Yoho && cdTime > 0) {
					textMess.text = "Watch too dense video, please try again in" + cdTime + " seconds ";
					textMess.gameObject.SetActive (true);
				} else {
				}
			}
		});
	}
		
	/// <summary>
	/// Must be started with StartCoroutine. It waits two seconds of scaled time before closing
	/// TextPanel.
	/// </summary>
	IEnumerator WaitForTimeClossTextPanel(){
		yield return new WaitForSeconds (2f);
		Singleton<UIManager>.mInstance.CloseUI (EnumUIType.TextPanel);
	}
}
