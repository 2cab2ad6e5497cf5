/*
 * Runs the gun upgrade screen. It shows the selected gun's current and next-level stats, charges
 * coin and diamond to raise its level, and plays a door-closing and cutting animation around each
 * upgrade. Start reads the active role's weapon slot and gun id from DataManager and routes all
 * four buttons to OnButtonClick. Update then rebuilds every label each frame from ConfigData and
 * DataManager, so level or slot changes appear on the next frame. The animation runs
 * CloseDoorEffect, then QieGeEffect, then QieGeOver. QieGeEffect and QieGeOver are public and not
 * called inside this class, so their timing is set from outside.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class GunUpgradePanel : MonoBehaviour
{

    public Button backBtn;
    public Button changeBtn;
    public Button upgradeBtn;
    public Button skinBtn;


    /// <summary>
    /// Level of the displayed gun. SetShowGunInfo refreshes it from DataManager.haveGuns every
    /// frame, and SetUpgrade uses it to pick the price row.
    /// </summary>
    public int curGunLV;

    public GameObject effectgame;

    public Text GunAccurateTxt;
    public Text gunNameImg;
    public Text gunLV;
    public Text gunDemage;
    public Text gunBulletNum;
    public Text gunRate;
    public Text jieshao;
    public Text gunInfos1;
    public Text gunInfos3;
    public Text gunInfos2;
    public Text gunInfos4;

    public Text nextGunAccurateTxt;

    public Text nextgunDemage;
    public Text nextgunBulletNum;
    public Text nextgunRate;

    public TeachStep teachStep;

    /// <summary>
    /// Inspector entry for one gun. SetShowGunInfo compares its gunId with the displayed id to
    /// decide which model to show and which texts to use.
    /// </summary>
    [System.Serializable]
    public class gunInfo
    {
        public int gunId;
        public Sprite gunName;
        public string jieshao;

        public gunMess[] gunmess;//升级显示的数据
        public GameObject gun; //枪显示
        public GameObject[] gunMaterial;//枪材质
        public string StrGunname;
       
    }

    /// <summary>
    /// Description lines for one level. SetShowGunInfo copies the entry whose gunLV equals the
    /// gun's level; if none matches, the four labels keep their previous text.
    /// </summary>
    [System.Serializable]
    public class gunMess {
        public int gunLV;
        public string guninfo1;
        public string guninfo2;
        public string guninfo3;
        public string guninfo4;
    }

    /// <summary>
    /// SetShowGunInfo reads gunId, gun and gunMaterial from every element, so each slot has to be
    /// filled in the Inspector.
    /// </summary>
    public gunInfo[] guns = new gunInfo[18];

    

    /// <summary>
    /// Seconds waitforqiege waits after disabling the upgrade button before showing QiegeObject.
    /// </summary>
    [CNName("门关闭后等待切割")]
    public float waitQIEGETIME = 0.2f;
    // 门关闭后触发特效
    public GameObject QiegeLine1;
    public GameObject QiegeLine2;
    public GameObject leftDoor, rightDoor, QiegeObject;
    /// <summary>
    /// Set true when the cutting tween starts and false again in QieGeOver.
    /// </summary>
    bool isStartQiege = false;
    public GameObject LineOnDoorleft,lineOnDoorright;
    /// <summary>
    /// Looked up by name in waitforqiege, hidden there and shown again in waitSeteffect. Both
    /// places check it, so a missing object is simply skipped.
    /// </summary>
    GameObject topPanel;
    /// <summary>
    /// Price of the next level, taken from the current level's config row. SetUpgrade reloads both
    /// values before comparing them with the balances.
    /// </summary>
    private int payGold;
    private int payDiamond;
    void Start()
    {
            // The guide check runs half a second later, after the rest of Start has set the panel
            // up.
            StartCoroutine (WaitTime ());
        // Saved slot of the active role. Slot 0 lights Gun1Sprite, any other value lights
        // Gun2Sprite, and the slot picks which selectGunIs entry becomes gunId.
        index = DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].gunLan;
        gunId = DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[index];
        
        if (index == 0)
        {
            Gun1Sprite.SetActive(true);
            Gun2Sprite.SetActive(false);
        }
        else {
            Gun1Sprite.SetActive(false);
            Gun2Sprite.SetActive(true);
        }
            
		LvUpMask.SetActive (false);
		curGunLV = DataManager.Instance.haveGuns[gunId].gunLevel;
		// The cost of a row is paid to leave that level. For example, a gun at level 2 is charged
		// row 2's costCoin and costDiamond and becomes level 3.
		payGold = ConfigData.Instance ().gunConfigData [gunId] [curGunLV].costCoin;
		payDiamond = ConfigData.Instance ().gunConfigData [gunId] [curGunLV].costDiamond;
		// All four buttons share one handler, which tells them apart by comparing GameObjects.
		EventTriggerListener.Get(backBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get(changeBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get(upgradeBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(skinBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);

        // Success and failure both call HasBannerShow; only the log line differs.
        System.Action<bool> sbc = delegate (bool resoult)
        {
            if (resoult)
            {
                GMGSDK.HasBannerShow();
                Debug.Log("成功");

            }
            else
            {
                GMGSDK.HasBannerShow();
                Debug.Log("失败");
            }

        };
        // The banner requested here is hidden again in OnDisable.
        GMGSDK.ShowBanner(102, sbc);
    }
    
   /// <summary>
   /// Opens the guide for teachStep only while the saved tutorial step is 16.
   /// </summary>
   IEnumerator WaitTime()
    {
        yield return new WaitForSeconds(0.5f);

        if (DataManager.Instance.teacherStep == 16)
        {
            DataManager.Instance.OpenGuide(teachStep);
        }
    }

    void Update()
    {
        // Redrawn every frame rather than on change, so Gun1Click, Gun2Click and SetUpgrade need
        // no explicit refresh.
        SetShowGunInfo();

       
       // Counts down the cooldown that gates SetUpgrade.
       WaitForTimeDOClick ();
    }

    void OnEnable (){
		effectgame.SetActive(false);
        // Lets UIManager's shared back action close this panel; OnDisable removes the entry.
        Singleton<UIManager>.mInstance.PanelAction.Add(SetBack);
        DataManager.Instance.ADPos = -2;
    }

    /// <summary>
    /// First stage of the upgrade animation, called from SetUpgrade once payment succeeds.
    /// DORestart replays the door tweens from their start even if they already ran.
    /// </summary>
    public void CloseDoorEffect() {
        

        leftDoor.SetActive(true);
        rightDoor.SetActive(true);

        leftDoor.GetComponent<DG.Tweening.DOTweenAnimation>().DORestart();
        rightDoor.GetComponent<DG.Tweening.DOTweenAnimation>().DORestart();
    }

    public void QieGeEffect() {
        StartCoroutine(waitforqiege());
    }

    IEnumerator waitforqiege() {
        topPanel = GameObject.Find("Top(Clone)");
        if (topPanel)
        {
            topPanel.SetActive(false);
        }
        // The Button component stays disabled from here until waitsetButn re-enables it at the end
        // of the chain.
        upgradeBtn.GetComponent<Button>().enabled = false;
        yield return new WaitForSeconds(waitQIEGETIME);

        QiegeObject.SetActive(true);

        // Activating the parent does not reactivate children that were deactivated themselves, so
        // each child is switched on explicitly.
        foreach (Transform g in QiegeObject.transform)
        {
            g.gameObject.SetActive(true);
        }
        isStartQiege = true;
        QiegeObject.GetComponent<DG.Tweening.DOTweenAnimation>().DORestart();
    }

    /// <summary>
    /// Shows the lines on the doors, hides QiegeObject and plays the cutting and door tweens
    /// backwards to reopen the doors.
    /// </summary>
    public void QieGeOver() {
        lineOnDoorright.SetActive(true);
        LineOnDoorleft.SetActive(true);
        QiegeObject.SetActive(false);
        QiegeObject.GetComponent<DG.Tweening.DOTweenAnimation>().DOPlayBackwards();
        isStartQiege = false;

        leftDoor.GetComponent<DG.Tweening.DOTweenAnimation>().DOPlayBackwards();
        rightDoor.GetComponent<DG.Tweening.DOTweenAnimation>().DOPlayBackwards();
        
        StartCoroutine(waitSeteffect(leftDoor.GetComponent<DG.Tweening.DOTweenAnimation>().duration));
    }

    /// <summary>
    /// Restores the top panel, then after a fixed 0.5 s shows the effect, hides the door lines and
    /// reactivates QiegeObject with all its children.
    /// </summary>
    IEnumerator waitSeteffect(float wt) {
        

        if (topPanel)
        {
            topPanel.SetActive(true);
        }


        yield return new WaitForSeconds(0.5f);
        effectgame.SetActive(true);

        // WaitForTiem hides the effect again after one second.
        StartCoroutine(WaitForTiem());

        lineOnDoorright.SetActive(false);
        LineOnDoorleft.SetActive(false);
        QiegeObject.SetActive(true);

        foreach (Transform g in QiegeObject.transform)
        {
            g.gameObject.SetActive(true);
        }
        StartCoroutine(waitsetButn());
    }

    IEnumerator waitsetButn() {
        yield return new WaitForSeconds(0.2f);
        // Last stage of the chain; re-enables the button disabled in waitforqiege, 0.2 s after
        // waitSeteffect finishes.
        upgradeBtn.GetComponent<Button>().enabled = true;
    }

    void OnDisable()
    {
        GMGSDK.HideBanner();
        // Remove is only attempted when the list holds entries.
        if (Singleton<UIManager>.mInstance.PanelAction.Count > 0)
        {
            Singleton<UIManager>.mInstance.PanelAction.Remove(SetBack);
        }
    }


    public GameObject Gun1Sprite;
    public GameObject Gun2Sprite;

   
    public GameObject gunAccpercent;
    public GameObject GUNLV;
    public Image payImg;
    public Sprite[] paySp;
    public Text payNum;
    /// <summary>
    /// Weapon slot read once in Start. Gun1Click and Gun2Click write gunLan on the saved player
    /// instead of changing this.
    /// </summary>
    int index;

    /// <summary>
    /// The lv up mask.
    /// </summary>
    public GameObject LvUpMask;
    /// <summary>
    /// Id of the displayed gun. It starts as the gun in the saved slot and is switched by Gun1Click
    /// and Gun2Click.
    /// </summary>
    int gunId;
    public void SetShowGunInfo()
    {
        // All rendering is skipped while isDisplayGun2 is true.
        if (isDisplayGun2) {
            return;
        }


        // Coin is shown when its cost is positive, otherwise diamond, and both zero shows Free.
        // The last branch is reached only when neither cost is positive and at least one is
        // negative. For example, costCoin 0 with costDiamond 50 shows 50 with paySp[1]. curGunLV
        // is refreshed below, so the price lags one frame after a level change.
        if (ConfigData.Instance().gunConfigData[gunId][curGunLV].costCoin > 0) {
            payNum.text = ConfigData.Instance().gunConfigData[gunId][curGunLV].costCoin + "";
            payImg.sprite = paySp[0];
        } else if (ConfigData.Instance().gunConfigData[gunId][curGunLV].costDiamond > 0) {
            payNum.text = ConfigData.Instance().gunConfigData[gunId][curGunLV].costDiamond + "";
            payImg.sprite = paySp[1];
        } else if (ConfigData.Instance().gunConfigData[gunId][curGunLV].costCoin == 0 && ConfigData.Instance().gunConfigData[gunId][curGunLV].costDiamond == 0) {
            payNum.text = "Free";
            payImg.sprite = paySp[0];
        } else {
            payNum.text = "Full";
            payImg.sprite = paySp[0];
        }

       

        // Stats are filled only for a non-negative gunId.
        if (gunId >= 0)
        {
            curGunLV = DataManager.Instance.haveGuns[gunId].gunLevel;//枪等级
            int temlv = curGunLV;//传进去的等级
            // Takes the level of the haveGuns entry whose gunId matches; with several matches the
            // last one wins. With no match, temlv keeps the value from haveGuns[gunId] and the
            // level label is left as it was.
            for (int m = 0; m < DataManager.Instance.haveGuns.Length; m++)
            {
                if (DataManager.Instance.haveGuns[m].gunId == gunId)
                {
                    temlv = DataManager.Instance.haveGuns[m].gunLevel;
                    gunLV.text = temlv + "";
                }
            }
            // Each entry whose gunId matches has its model shown and texts filled; every other
            // entry's model is hidden.
            for (int i = 0; i < guns.Length; i++)
            {
                if (gunId == guns[i].gunId)
                {
                    gunNameImg.text = guns[i].StrGunname;
                    
                    // These four ids show damage times shrapnelNum; damage 30 with shrapnelNum 6
                    // reads 30X6.
                    if (gunId == 4 || gunId == 5 || gunId == 9 || gunId == 17)
                    {
                        gunDemage.text = ConfigData.Instance().gunConfigData[gunId][temlv].damage.ToString() + "X" + ConfigData.Instance().gunConfigData[gunId][temlv].shrapnelNum;

                        // levelLimit comes from the current row. At or above it the next column
                        // reads MAX, and row temlv+1 is not read.
                        if (temlv >= ConfigData.Instance().gunConfigData[gunId][temlv].levelLimit)
                        {
                            nextgunDemage.text = "MAX";
                        }
                        else
                        {
                            nextgunDemage.text = ConfigData.Instance().gunConfigData[gunId][temlv + 1].damage.ToString() + "X" + ConfigData.Instance().gunConfigData[gunId][temlv + 1].shrapnelNum;
                        }
                    }
                    else
                    {
                        gunDemage.text = ConfigData.Instance().gunConfigData[gunId][temlv].damage + "";
                        if (temlv >= ConfigData.Instance().gunConfigData[gunId][temlv].levelLimit)
                        {
                            nextgunDemage.text = "MAX";
                        }
                        else
                        {
                            nextgunDemage.text = ConfigData.Instance().gunConfigData[gunId][temlv + 1].damage + "";
                        }
                    }
                    gunBulletNum.text = ConfigData.Instance().gunConfigData[gunId][temlv].bulletMaxNum + "";//枪换弹数字

                    // Accuracy is 100 minus damageRadius truncated to int; a damageRadius of 12.7
                    // shows 88%.
                    GunAccurateTxt.text = (100 - (int)(ConfigData.Instance().gunConfigData[gunId][temlv].damageRadius)).ToString() + "%";

                    // Rate comes from the gun prefab's fireInterValTm rather than ConfigData, so
                    // it does not change with level and the next-rate label repeats it. For
                    // example, 0.15 gives 100 - 15 = 85%.
                    gunRate.text = (100 - (int)(GameManager.instance.playerGunPre[gunId].GetComponent<GunProperty>().fireInterValTm *100f)).ToString()+"%";
                    if (temlv >= ConfigData.Instance().gunConfigData[gunId][temlv].levelLimit)
                    {
                        nextgunBulletNum.text = "MAX";
                        nextGunAccurateTxt.text = "MAX";

                        nextgunRate.text = (100 - (int)(GameManager.instance.playerGunPre[gunId].GetComponent<GunProperty>().fireInterValTm * 100f)).ToString() + "%";
                    }
                    else
                    {
                        nextgunBulletNum.text = ConfigData.Instance().gunConfigData[gunId][temlv + 1].bulletMaxNum + "";//枪换弹数字

                        nextGunAccurateTxt.text = (100 - (int)(ConfigData.Instance().gunConfigData[gunId][temlv + 1].damageRadius)).ToString() + "%";
                        nextgunRate.text = (100 - (int)(GameManager.instance.playerGunPre[gunId].GetComponent<GunProperty>().fireInterValTm * 100f)).ToString() + "%";

                    }

                    jieshao.text = guns[i].jieshao;
                    for (int j = 0; j < guns[i].gunmess.Length; j++)
                    {
                        if (temlv == guns[i].gunmess[j].gunLV)
                        {
                            gunInfos1.text = guns[i].gunmess[j].guninfo1;
                            gunInfos2.text = guns[i].gunmess[j].guninfo2;
                            gunInfos3.text = guns[i].gunmess[j].guninfo3;
                            gunInfos4.text = guns[i].gunmess[j].guninfo4;

                        }

                    }

                    // Applies the skin selected by mateIndex from gunMaterialUI to every skinned
                    // mesh of the model.
                    for (int k = 0; k < guns[i].gunMaterial.Length; k++)
                    {
                        guns[i].gunMaterial[k].GetComponent<SkinnedMeshRenderer>().material = DataManager.Instance.haveGuns[gunId].gunMaterialUI[DataManager.Instance.haveGuns[gunId].mateIndex];

                        // For ids 3 and 6 with skin 4, the first two meshes get materials 2 and 3
                        // instead. This needs at least two gunMaterial entries and is reapplied on
                        // every pass of the loop.
                        if (guns[i].gunId==3||guns[i].gunId==6){
                            if (DataManager.Instance.haveGuns[gunId].mateIndex==4){
                                guns[i].gunMaterial[0].GetComponent<SkinnedMeshRenderer>().material = DataManager.Instance.haveGuns[gunId].gunMaterialUI[2];
                                guns[i].gunMaterial[1].GetComponent<SkinnedMeshRenderer>().material = DataManager.Instance.haveGuns[gunId].gunMaterialUI[3];
                            }
                        }
                    }
                    guns[i].gun.SetActive(true);
                }
                else
                {
                    guns[i].gun.SetActive(false);
                }
            }

        }
        
    }
 private   void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == backBtn.gameObject)
        {
            SetBack();
        }
        else if (go == changeBtn.gameObject)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);

            SetChange();
        }
        else if (go == upgradeBtn.gameObject)
        {
            // Set on every upgrade tap, even when the cooldown or a lack of funds then stops the
            // upgrade.
            PlayerPrefs.SetInt("Task2", 1);
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);


            SetUpgrade();
        }
        else if (go == skinBtn.gameObject)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);

            SetSKin();
        }
    }

    /// <summary>
    /// Treats uiPanels as a stack: closes and pops the top panel, then reopens the new top. It
    /// needs at least two entries, or the last line indexes out of range.
    /// </summary>
    public void SetBack()
    {
		SoundManager.self.SetPlayUIBtnSound (SoundManager.self.uiBtnAudioClip [2]);
        Singleton<UIManager>.mInstance.CloseUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        DataManager.Instance.uiPanels.Remove(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        Singleton<UIManager>.mInstance.OpenUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
    }
    /// <summary>
    /// Wait for time Do click.
    /// </summary>
    public bool isClick;
    /// <summary>
    /// Seconds left before SetUpgrade accepts another tap. SetUpgrade sets it to 1, and
    /// WaitForTimeDOClick lowers it each frame, setting isClick only once it reaches zero.
    /// </summary>
    public float disappearTime;
    public void WaitForTimeDOClick()
    {
        if (disappearTime > 0)
        {
            disappearTime -= Time.deltaTime;
            isClick = false;
        }
        else
        {
            disappearTime = 0;
            isClick = true;
        }

    }

    public void SetUpgrade()
    {
        // The guide closes on every tap, before the cooldown check.
        DataManager.Instance.ClossGuide();

        if (isClick)
        {
            // The cooldown restarts on every accepted tap, including taps that end in the
            // funds-lack panel.
            disappearTime = 1f;
            // The current level's price is charged and the level rises by one. For example, level
            // 3 with costCoin 500 and 800 gold leaves 300 gold and level 4.
            if (curGunLV < DataManager.Instance.gunMaxLevel)
            {
                payGold = ConfigData.Instance().gunConfigData[gunId][curGunLV].costCoin;
                payDiamond = ConfigData.Instance().gunConfigData[gunId][curGunLV].costDiamond;

                // Each balance must cover its own cost; a row with both costs positive needs both.
                if (DataManager.Instance.GetGoldNum() - payGold >= 0 && DataManager.Instance.GetDiamondNum() - payDiamond >= 0)
                {
                    CloseDoorEffect();
                    
                    SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[8]);
                    DataManager.Instance.SetGoleNum(DataManager.Instance.GetGoldNum() - payGold);
                    DataManager.Instance.SetDiamondNum(DataManager.Instance.GetDiamondNum() - payDiamond);
                    // Rechecks against gunMaxLevel using the stored level, since curGunLV holds
                    // the value read on the last Update.
                    if (DataManager.Instance.haveGuns[gunId].gunLevel < DataManager.Instance.gunMaxLevel)
                    {
                        DataManager.Instance.haveGuns[gunId].gunLevel += 1;
                        // Gun-upgrade achievement: the highest gun level reached (tiers 2 to gunMaxLevel).
                        PlayerPrefs.SetInt("Achievement6", Math.Max(PlayerPrefs.GetInt("Achievement6"), DataManager.Instance.haveGuns[gunId].gunLevel));
                    }
                    // Saves the deducted balances and the new level together.
                    DataManager.Instance.SetSaveData();
                }
                else
                {
                    // Gold is checked first, so when both balances are short, goldAndDiamond is 1
                    // and ADPos is -7.
                    if (DataManager.Instance.GetGoldNum() - payGold < 0)
                    {
                        DataManager.Instance.goldAndDiamond = 1;

                        DataManager.Instance.ADPos = -7;

                    }
                    else if (DataManager.Instance.GetDiamondNum() - payDiamond < 0)
                    {
                        DataManager.Instance.goldAndDiamond = 2;

                        DataManager.Instance.ADPos = -3;

                    }

                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GoldLackPagePanel);
                    // Pushes the funds panel onto uiPanels, keeping the stack that SetBack pops in
                    // step.
                    DataManager.Instance.uiPanels.Add(EnumUIType.GoldLackPagePanel);

                }
            }
        }
    }

	IEnumerator WaitForTiem() {
		yield return new WaitForSeconds(1f);
		effectgame.SetActive(false);
	}

    public void SetChange()
    {
        // Unlike SetBack, this closes the panel by type and pushes the store without popping this
        // panel's entry.
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.GunUpgradePanel);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GunStorePagePanel);
        DataManager.Instance.uiPanels.Add(EnumUIType.GunStorePagePanel);
        DataManager.Instance.isShowLanPag = true;
    }

    public void SetSKin()
    {
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.GunUpgradePanel);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GunSkinPanel);
        DataManager.Instance.uiPanels.Add(EnumUIType.GunSkinPanel);

    }


    bool isDisplayGun2 = false;
    /// <summary>
    /// Shows slot 0 and saves it in gunLan; the next Update redraws all stats for the new gunId.
    /// </summary>
    public void Gun1Click() {
        isDisplayGun2 = false;
        gunId = DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[0];

        Gun1Sprite.SetActive(true);
        Gun2Sprite.SetActive(false);

        gunNameImg.gameObject.SetActive(true);
        DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].gunLan = 0;
    }

    public void Gun2Click()
    {
        // A value of -1 in slot 1 makes the tap do nothing.
        if (DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[1]==-1)
        {
            return;
        }
        Gun1Sprite.SetActive (false);
		Gun2Sprite.SetActive (true);

        isDisplayGun2 = false;
        gunNameImg.gameObject.SetActive(true);

        gunId = DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[1];
        DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].gunLan = 1;
    }
}
