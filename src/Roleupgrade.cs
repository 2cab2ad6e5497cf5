/*
 * Drives a character upgrade screen that shows the selected role, its current and next-level
 * stats, the upgrade price, and a buy button for roles not yet owned. Awake and Start fill the
 * panels from DataManager.Instance.RoleIndex and from the per-level rows of
 * ConfigData.Instance().roleConfigData. Every button click goes through OnButtonClick, which tells
 * the buttons apart by the clicked object. Switching roles or upgrading re-runs SetBtnActive,
 * SetSkillInfo and SetRoleInit so the texts follow the new index or level. Update polls each frame
 * to refresh the price, toggle role-specific skill widgets and run a one-second cooldown that
 * gates SetRoleUpgrade.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Roleupgrade : MonoBehaviour
{
    public Button upgradeBtn, backBtn, leftBtn, rightBtn, BuyBtn;
    public GameObject[] bloods;
    /// <summary>
    /// Level of the shown role, read from DataManager; 12 is treated as the top level, and the code
    /// reads config rows up to index 12.
    /// </summary>
    public int curRoleLV;
    public int life;
    /// <summary>
    /// Unlock flags copied from the config row for the current level; SetRoleInit treats 0 as
    /// locked and any other value as unlocked.
    /// </summary>
    public int isUnclock1, isUnclock2;
    public int curGunLV;
    public GameObject bloodBG;
    public GameObject skill1, skill2, upInfo;
    public SlideEventTrigger slideEventTrigger;
    public Text beforLife, beforM134, beforRecover;
    public Text upLife, upM134, upRecover;
    public GameObject efectGameobj;//升级特效
    public Transform[] role;
    public Text PayNum;
    public Image PayImg;
    public Sprite[] PaySp;//0金币，1钻石
    private int upgradeIndex;
    public string[] TXTSkill0Name;
    public string[] TXTSkill0Info;
    public string[] TXTSkill1Name;
    public string[] TXTSKill1Info;
    public Sprite[] ImageSkill0Icon;
    public Sprite[] ImageSkill1Icon;
    public Text Skill0name;
    public Text Skill0Info;
    public Text Skill1name;
    public Text skill1Info;
    public Image Skill0Icon;
    public Image Skill1Icon;
    public Image[] Before_Skill;//0技能槽1，1技能槽2
    public Image[] Later_Skill;
    public Sprite[] beforeSkill_1;//技能1显示的精灵
    public Sprite[] beforeSkill_2;//技能2显示的精灵
    public GameObject[] Role2_SkillInfo;//0 Tittle 1 info 2 quanquan 3quantwo
    public GameObject quanquan, quanquan2;
    public bool isClick = false;//限制只能点击升级按钮一次
    /// <summary>
    /// Seconds left on the upgrade cooldown; SetRoleUpgrade sets it to 1 and WaitForTimeDOClick
    /// counts it down each frame.
    /// </summary>
    public float disappearTime;
    /// <summary>
    /// Fills the button and skill panels before choosing the model. Index 0 hides role[1] and any
    /// other index hides role[0], then the selected model is switched on. With two roles, exactly
    /// one model is left active.
    /// </summary>
    void Awake()
    {

        SetBtnActive();//解锁按钮初始化
        SetSkillInfo();//技能面板初始化

        upgradeIndex = DataManager.Instance.RoleIndex;

        if (DataManager.Instance.RoleIndex == 0)
        {
            role[1].gameObject.SetActive(false);
        }
        else
        {
            role[0].gameObject.SetActive(false);
        }
        role[DataManager.Instance.RoleIndex].gameObject.SetActive(true);
    }

    /// <summary>
    /// Every array here is indexed by RoleIndex, so each needs one entry per role. The before and
    /// after skill slots get the same sprites; only their numbers differ, and SetRoleInit fills
    /// those.
    /// </summary>
    private void SetSkillInfo()
    {
        Skill0name.text = TXTSkill0Name[DataManager.Instance.RoleIndex];
        Skill0Info.text = TXTSkill0Info[DataManager.Instance.RoleIndex];
        Skill1name.text = TXTSkill1Name[DataManager.Instance.RoleIndex];
        skill1Info.text = TXTSKill1Info[DataManager.Instance.RoleIndex];
        Skill0Icon.sprite = ImageSkill0Icon[DataManager.Instance.RoleIndex];
        Skill1Icon.sprite = ImageSkill1Icon[DataManager.Instance.RoleIndex];
        Before_Skill[0].sprite = beforeSkill_1[DataManager.Instance.RoleIndex];
        Before_Skill[1].sprite = beforeSkill_2[DataManager.Instance.RoleIndex];
        Later_Skill[0].sprite = beforeSkill_1[DataManager.Instance.RoleIndex];
        Later_Skill[1].sprite = beforeSkill_2[DataManager.Instance.RoleIndex];
    }

    private void SetBtnActive()
    {//设置解锁按钮
        // Owned roles show the upgrade button and unowned ones show the buy button, never both.
        if (DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].IsHave)
        {
            BuyBtn.gameObject.SetActive(false);
            upgradeBtn.gameObject.SetActive(true);
        }
        else
        {
            BuyBtn.gameObject.SetActive(true);
            upgradeBtn.gameObject.SetActive(false);
        }
    }

    void Start()
    {
        SetRoleInit();
        // Horizontal drags spin the model through OnClickMoveX; vertical drags go to OnClickMoveY.
        slideEventTrigger.setMoveAction(OnClickMoveX, OnClickMoveY);
        // All five buttons share one handler, which tells them apart by the clicked GameObject.
        EventTriggerListener.Get(upgradeBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(backBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(leftBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(rightBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(BuyBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        // Both results of the banner request call HasBannerShow; OnDisable hides the banner again.
        GMGSDK.ShowBanner(103, (resoult) =>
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
         }
        );

    }

    /// <summary>
    /// Called every frame from Update. Role 0 shows the four skill-slot images and hides the four
    /// Role2_SkillInfo objects; any other index does the reverse.
    /// </summary>
    private void SetRoleSkillInfo()
    {
        if (DataManager.Instance.RoleIndex == 0)
        {
            Before_Skill[0].GetComponent<Image>().enabled = true;
            Before_Skill[1].GetComponent<Image>().enabled = true;
            Later_Skill[0].GetComponent<Image>().enabled = true;
            Later_Skill[1].GetComponent<Image>().enabled = true;
            Role2_SkillInfo[0].SetActive(false);
            Role2_SkillInfo[1].SetActive(false);
            Role2_SkillInfo[2].SetActive(false);
            Role2_SkillInfo[3].SetActive(false);
        }
        else
        {
            Before_Skill[0].GetComponent<Image>().enabled = false;
            Before_Skill[1].GetComponent<Image>().enabled = false;
            Later_Skill[0].GetComponent<Image>().enabled = false;
            Later_Skill[1].GetComponent<Image>().enabled = false;
            Role2_SkillInfo[0].SetActive(true);
            Role2_SkillInfo[1].SetActive(true);
            Role2_SkillInfo[2].SetActive(true);
            Role2_SkillInfo[3].SetActive(true);
        }
    }

    /// <summary>
    /// Each frame this refreshes the widgets, ticks the cooldown, then sets the price from row
    /// curRoleLV. A positive coin cost wins, otherwise a positive diamond cost is shown, and both
    /// at zero shows "Free". For example, costCoin 0 and costDaimond 50 shows 50 with PaySp[1].
    /// </summary>
    void Update()
    {
        SetRoleSkillInfo();
        WaitForTimeDOClick();
        if (ConfigData.Instance().roleConfigData[DataManager.Instance.RoleIndex][curRoleLV].costCoin > 0)
        {
            PayNum.text = "" + ConfigData.Instance().roleConfigData[DataManager.Instance.RoleIndex][curRoleLV].costCoin;
            PayImg.sprite = PaySp[0];
        }
        else if (ConfigData.Instance().roleConfigData[DataManager.Instance.RoleIndex][curRoleLV].costDaimond > 0)
        {
            PayNum.text = "" + ConfigData.Instance().roleConfigData[DataManager.Instance.RoleIndex][curRoleLV].costDaimond;
            PayImg.sprite = PaySp[1];
        }
        else if (ConfigData.Instance().roleConfigData[DataManager.Instance.RoleIndex][curRoleLV].costCoin == 0 && ConfigData.Instance().roleConfigData[DataManager.Instance.RoleIndex][curRoleLV].costDaimond == 0)
        {
            PayNum.text = "Free";
            PayImg.sprite = PaySp[0];
        }
        else
        {
            PayNum.text = "Full";
            PayImg.sprite = PaySp[0];
        }
    }

    public void OnClickMoveX(float coefficient)
    {
        Vector2 deltaPos = Vector2.zero;
        deltaPos.x = coefficient;
        // Turns the model about the world Y axis by half the drag amount in degrees, with the sign
        // flipped; a coefficient of 10 turns it by -5 degrees.
        role[DataManager.Instance.RoleIndex].Rotate(new Vector3(0, -deltaPos.x, 0) * 0.5f, Space.World);
    }
    public void OnClickMoveY(float coefficient)
    {
        Vector2 deltaPos = Vector2.zero;
        deltaPos.y = coefficient;
        role[DataManager.Instance.RoleIndex].Rotate(new Vector3(0, 0, 0) * 0.5f, Space.World);
    }

    /// <summary>
    /// Rebuilds the stat panel for the current role and level. Every read of row curRoleLV + 1 sits
    /// behind curRoleLV &lt;= 11. At level 11 the preview reads row 12, while at level 12 the
    /// next-level texts keep their previous values and upInfo is hidden.
    /// </summary>
    public void SetRoleInit()
    {
        curRoleLV = DataManager.Instance.GetRoleLv();

        if (curRoleLV == 12)
        {
            upInfo.SetActive(false);
        }
        else
        {
            upInfo.SetActive(true);
        }

        life = ConfigData.Instance().roleConfigData[DataManager.Instance.RoleIndex][curRoleLV].life;  //显示生命值

        isUnclock1 = ConfigData.Instance().roleConfigData[DataManager.Instance.RoleIndex][curRoleLV].Skill0UnLock;//是否解锁
        isUnclock2 = ConfigData.Instance().roleConfigData[DataManager.Instance.RoleIndex][curRoleLV].Skill1UnLock;
        // Locked first skill: its panel stays visible with "UnClock". The preview shows a value
        // only when the next level's Skill0UnLock is 1; for role 0 that value is the damage of
        // gunConfigData entry 12 at the next level, and for other roles it is "MAX".
        if (isUnclock1 == 0)  // 设置主角0武器加成
        {
            skill1.SetActive(true);
            beforM134.text = "UnClock"; //未解锁时文字
            if (curRoleLV <= 11)
            {
                if (ConfigData.Instance().roleConfigData[DataManager.Instance.RoleIndex][curRoleLV + 1].Skill0UnLock == 1) //判断是否能解锁
                {
                    if (DataManager.Instance.RoleIndex == 0)
                    {
                        upM134.text = "" + ConfigData.Instance().gunConfigData[12][curRoleLV + 1].damage; //显示升级后加成数值
                    }
                    else
                    {
                        upM134.text = "MAX";
                    }

                }
                else
                {
                    upM134.text = "UnClock";
                }
            }
        }
        else//解锁了武器加成
        {
            // With the skill unlocked, haveGuns entry 12 is set to the role level and saved on
            // every refresh, so that gun's level follows the role's level.
            skill1.SetActive(false);

            if (DataManager.Instance.RoleIndex == 0)
            {
                beforM134.text = "" + ConfigData.Instance().gunConfigData[12][curRoleLV].damage; //显示当前加成的数值
            }
            else
            {
                beforM134.text = "MAX";
            }
            DataManager.Instance.haveGuns[12].gunLevel = curRoleLV;
            DataManager.Instance.SetSaveData();
            if (curRoleLV <= 11)
            {
                if (DataManager.Instance.RoleIndex == 0)
                {
                    upM134.text = "" + ConfigData.Instance().gunConfigData[12][curRoleLV + 1].damage; //显示升级后加成数值
                }
                else
                {
                    upM134.text = "MAX";
                }
            }
        }

        // The second skill mirrors the first but reads HpAdd from the role config itself rather
        // than from the gun table.
        if (isUnclock2 == 0)// 未解锁二技能
        {
            skill2.SetActive(true);
            beforRecover.text = "UnClock";
            if (curRoleLV <= 11)
            {
                if (ConfigData.Instance().roleConfigData[DataManager.Instance.RoleIndex][curRoleLV + 1].Skill1UnLock == 1)
                {
                    upRecover.text = "" + ConfigData.Instance().roleConfigData[DataManager.Instance.RoleIndex][curRoleLV + 1].HpAdd;
                }
                else
                {
                    upRecover.text = "UnClock";
                }
            }
        }
        else
        {//解锁了二技能
            skill2.SetActive(false);
            if (DataManager.Instance.RoleIndex == 0)
            {
                beforRecover.text = "" + ConfigData.Instance().roleConfigData[DataManager.Instance.RoleIndex][curRoleLV].HpAdd;
                if (curRoleLV <= 11)
                {
                    upRecover.text = "" + ConfigData.Instance().roleConfigData[DataManager.Instance.RoleIndex][curRoleLV + 1].HpAdd;
                }
            }
            else
            {
                // Roles other than 0 show HpAdd with an "S" suffix, for both the current and the
                // next level.
                beforRecover.text = "" + ConfigData.Instance().roleConfigData[DataManager.Instance.RoleIndex][curRoleLV].HpAdd + "S";
                if (curRoleLV <= 11)
                {
                    upRecover.text = "" + ConfigData.Instance().roleConfigData[DataManager.Instance.RoleIndex][curRoleLV + 1].HpAdd + "S";
                }
            }
        }

        // Marks below life are shown and the rest are hidden. For example, life 4 shows bloods[0]
        // to bloods[3] and hides the other six; a life above 10 shows all ten.
        for (int i = 0; i < 10; i++)
        {// 设置生命值的试图当前和将来
            if (i < life)
            {
                bloods[i].SetActive(true);
            }
            else
            {
                bloods[i].SetActive(false);
            }
        }

        // The background shows only for more than 3 lives.
        bloodBG.SetActive(life > 3);

        beforLife.text = "" + life;//设置生命值当前与未来的数值
        if (curRoleLV <= 11)
        {
            upLife.text = "" + ConfigData.Instance().roleConfigData[DataManager.Instance.RoleIndex][curRoleLV + 1].life;
        }


        // The ring objects appear for every role except index 1.
        if (DataManager.Instance.RoleIndex == 1)
        {
            quanquan.SetActive(false);
            quanquan2.SetActive(false);
        }
        else
        {
            quanquan.SetActive(true);
            quanquan2.SetActive(true);
        }
    }

    void OnEnable()
    {
        // The upgrade effect starts hidden. SetBack stays registered in PanelAction while the
        // panel is enabled and is removed in OnDisable.
        efectGameobj.SetActive(false);
        Singleton<UIManager>.mInstance.PanelAction.Add(SetBack);
    }

    void OnDisable()
    {
        GMGSDK.HideBanner();

        if (Singleton<UIManager>.mInstance.PanelAction.Count > 0)
        {
            Singleton<UIManager>.mInstance.PanelAction.Remove(SetBack);
        }

    }

    /// <summary>
    /// Compares the clicked object against each button in turn; no branch returns early, but one
    /// object matches at most one button.
    /// </summary>
    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == BuyBtn.gameObject)
        {
            // Android and iPhone run the same purchase call, and other platforms do nothing on
            // Buy. The callback clears isPaying whether or not the purchase succeeded.
            if (Application.platform == RuntimePlatform.Android)
            {
                Payment.Instance.StartBuyItem(ItemIdEnum.juese, ItemIdEnum.juese, 30, (payResult) =>
                  {
                      DataManager.Instance.isPaying = false;
                      if (payResult)
                      {
                          Debug.Log("购买角色");
                          // Success grants player slot 1 rather than RoleIndex, at level 1, and
                          // also stores that level in PlayerPrefs under "PlayerLevel1".
                          DataManager.Instance._savePlayers[1].IsHave = true;
                          DataManager.Instance._savePlayers[1].level = 1;
                          PlayerPrefs.SetInt("PlayerLevel1", 1);
                          BuyBtn.gameObject.SetActive(false);
                          GMGSDK.SendConsumeLog(true, 100, 1, 100, 6);
                      }
                  });
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                Payment.Instance.StartBuyItem(ItemIdEnum.juese, ItemIdEnum.juese, 30, (payResult) =>
                  {
                      DataManager.Instance.isPaying = false;
                      if (payResult)
                      {
                          Debug.Log("购买角色");
                          DataManager.Instance._savePlayers[1].IsHave = true;
                          DataManager.Instance._savePlayers[1].level = 1;
                          PlayerPrefs.SetInt("PlayerLevel1", 1);
                          BuyBtn.gameObject.SetActive(false);
                          GMGSDK.SendConsumeLog(true, 100, 1, 100, 6);
                      }
                  });

            }
        }
        if (go == leftBtn.gameObject)
        {
            // With two roles, both arrows toggle: left at index 0 moves to 1 and otherwise steps
            // down, while right at the last index steps down and otherwise steps up. For example,
            // right from index 1 goes to 0. Each switch then refreshes the buttons, skills and
            // stats.
            if (DataManager.Instance.RoleIndex <= 0)
            {
                role[DataManager.Instance.RoleIndex].gameObject.SetActive(false);
                DataManager.Instance.RoleIndex += 1;
                role[DataManager.Instance.RoleIndex].gameObject.SetActive(true);
                SetBtnActive();
                SetSkillInfo();
                SetRoleInit();
            }
            else
            {
                role[DataManager.Instance.RoleIndex].gameObject.SetActive(false);
                DataManager.Instance.RoleIndex -= 1;
                role[DataManager.Instance.RoleIndex].gameObject.SetActive(true);
                SetBtnActive();
                SetSkillInfo();
                SetRoleInit();
            }
        }

        if (go == rightBtn.gameObject)
        {
            if (DataManager.Instance.RoleIndex >= (role.Length - 1))
            {
                role[DataManager.Instance.RoleIndex].gameObject.SetActive(false);
                DataManager.Instance.RoleIndex -= 1;
                role[DataManager.Instance.RoleIndex].gameObject.SetActive(true);
                SetBtnActive();
                SetSkillInfo();
                SetRoleInit();
            }
            else
            {
                role[DataManager.Instance.RoleIndex].gameObject.SetActive(false);
                DataManager.Instance.RoleIndex += 1;
                role[DataManager.Instance.RoleIndex].gameObject.SetActive(true);
                SetBtnActive();
                SetSkillInfo();
                SetRoleInit();
            }
        }

        if (go == upgradeBtn.gameObject)
        {
            // The task flag is set on every press, even when the cooldown or the cost then refuses
            // the upgrade.
            PlayerPrefs.SetInt("Task3", 1);
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
            SetRoleUpgrade();
        }
        if (go == backBtn.gameObject)
        {
            SetBack();
        }
    }

    /// <summary>
    /// uiPanels works as a stack of open panels: this closes the top one, pops it, then reopens the
    /// new top. It needs at least two entries.
    /// </summary>
    public void SetBack()
    {

        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[2]);
        Singleton<UIManager>.mInstance.CloseUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        DataManager.Instance.uiPanels.Remove(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        Singleton<UIManager>.mInstance.OpenUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
    }

    /// <summary>
    /// Runs every frame from Update. While disappearTime is above 0 it counts down and blocks
    /// upgrades; at or below 0 it clamps to 0 and allows them. After a reset to 1, presses are
    /// blocked for about one second.
    /// </summary>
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

    /// <summary>
    /// Acts only when the cooldown allows it and the level is below 12. An accepted press restarts
    /// the one-second cooldown whether or not the role is affordable.
    /// </summary>
    public void SetRoleUpgrade()
    {
        if (isClick == true)
        {
            disappearTime = 1;
            if (curRoleLV < 12)
            {
                int targetGold = ConfigData.Instance().roleConfigData[DataManager.Instance.RoleIndex][curRoleLV].costCoin;  //读取升级所需金币
                int targetDiamond = ConfigData.Instance().roleConfigData[DataManager.Instance.RoleIndex][curRoleLV].costDaimond;  //读取升级所需钻石
                // Both currencies must cover their costs; for example, 500 gold against a cost of
                // 300 gold and 0 diamonds passes and leaves 200 gold.
                if ((DataManager.Instance.GetGoldNum() - targetGold >= 0) && (DataManager.Instance.GetDiamondNum() - targetDiamond >= 0))
                {
                    SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[4]);
                    DataManager.Instance.SetGoleNum(DataManager.Instance.GetGoldNum() - targetGold); //减去这个金币
                    DataManager.Instance.SetDiamondNum(DataManager.Instance.GetDiamondNum() - targetDiamond);
                    // The level is saved first, then curRoleLV is re-read from DataManager so the
                    // panel rebuild uses the stored value.
                    DataManager.Instance.SetRoleLV(curRoleLV + 1);  // 角色等级加1
                    PlayerPrefs.SetInt("Achievement4", PlayerPrefs.GetInt("Achievement4") + 1);
                    curRoleLV = DataManager.Instance.GetRoleLv();
                    efectGameobj.SetActive(true);
                    SetRoleInit();  //界面刷新
                    StartCoroutine(WaitForTiem());
                }
                else
                {
                    // Gold is tested first, so when both currencies fall short, the gold flags are
                    // set. The shortage panel is then opened and pushed onto uiPanels so that
                    // SetBack can pop it later.
                    if (DataManager.Instance.GetGoldNum() - targetGold < 0)
                    {
                        DataManager.Instance.goldAndDiamond = 1;
                        DataManager.Instance.ADPos = -7;
                    }
                    else if (DataManager.Instance.GetDiamondNum() - targetDiamond < 0)
                    {
                        DataManager.Instance.goldAndDiamond = 2;
                        DataManager.Instance.ADPos = -3;
                    }
                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GoldLackPagePanel);
                    DataManager.Instance.uiPanels.Add(EnumUIType.GoldLackPagePanel);
                }

            }
        }
    }

    /// <summary>
    /// Hides the upgrade effect one second after SetRoleUpgrade shows it.
    /// </summary>
    IEnumerator WaitForTiem()
    {
        yield return new WaitForSeconds(1);
        efectGameobj.SetActive(false);

    }


}
