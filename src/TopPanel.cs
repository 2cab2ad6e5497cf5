/*
 * Runs the top bar: each frame it shows the role name, gold, diamonds and the number of
 * achievements ready to claim, read from DataManager.Instance and PlayerPrefs. Start and OnEnable
 * also write some achievement prefs from level progress and owned items. The three buttons open
 * the gold shop, the diamond shop or the gun store.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopPanel : MonoBehaviour
{
    public Button goldBtn;
    public Button DiamondBtn;
    public Button gunStore;

    public Text gold;
    public Text diamond;
    public Text roleName;

    /// <summary>
    /// Indexed by DataManager.Instance.RoleIndex, so it needs an entry for every role index.
    /// </summary>
    public string[] RoleName;
    public Text AchievmentNum;
    public GameObject AchieveMentPPP;

    void Awake()
    {

    }

    void SetAchieveNumber()
    {
        // Checks achievements 1 to 22 and skips any with complete{n} set to 1. Each of the rest
        // counts when its counter reaches the threshold for its current level: with
        // AchievementLevel3 at 1, Achievement3 is compared with AchievementItems[2][1].
        int count = 0;//统计成就完成的个数
        for (int i = 0; i < 22; i++)
        {
            if (PlayerPrefs.GetInt("complete" + (1 + i)) == 1)
            {
                continue;
            }
            string currLevelIndex = "AchievementLevel" + (1 + i).ToString();
            string currAchieveMentIndex = "Achievement" + (1 + i).ToString();
            int currLevelNum = PlayerPrefs.GetInt(currLevelIndex, 0);
			if (PlayerPrefs.GetInt (currAchieveMentIndex) >= DataManager.Instance.AchievementItems [i] [currLevelNum]) {
				count++;
			}
        }
        AchievmentNum.text = count.ToString();
    }
    // Use this for initialization
    void Start()
    {
        // Sets Achievement11 to a tier from the passed-level count: 31 or more gives 5, 26 to 30
        // gives 4, 19 to 25 gives 3, 13 to 18 gives 2 and 6 to 12 gives 1. A count of 5 or fewer
        // leaves the pref as it was; for example, 20 passed levels gives 3.
        if (DataManager.Instance.GetPassLevelNum() >= 31)
        {
            PlayerPrefs.SetInt("Achievement11", 5);
        }
        else if (DataManager.Instance.GetPassLevelNum() > 25)
        {
            PlayerPrefs.SetInt("Achievement11", 4);
        }
        else if (DataManager.Instance.GetPassLevelNum() > 18)
        {
            PlayerPrefs.SetInt("Achievement11", 3);
        }
        else if (DataManager.Instance.GetPassLevelNum() > 12)
        {
            PlayerPrefs.SetInt("Achievement11", 2);
        }
        else if (DataManager.Instance.GetPassLevelNum() > 5)
        {
            PlayerPrefs.SetInt("Achievement11", 1);
        }

        roleName.text = RoleName[DataManager.Instance.RoleIndex];
        EventTriggerListener.Get(goldBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(DiamondBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(gunStore.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }

    void OnEnable()
    {
        // Each time the bar is enabled, these flags are only ever set to 1, never cleared.
        if (DataManager.Instance.haveGuns[4].isHave && DataManager.Instance.haveGuns[6].isHave)
        {
            PlayerPrefs.SetInt("Achievement12", 1);
        }
        if (DataManager.Instance.haveGuns[11].isHave)
        {
            PlayerPrefs.SetInt("Achievement20", 1);
        }
        if (DataManager.Instance._savePlayers[1].IsHave)
        {
            PlayerPrefs.SetInt("Achievement22", 1);
        }
    }
    // Update is called once per frame
    void Update()
    {

        roleName.text = RoleName[DataManager.Instance.RoleIndex];
        gold.text = DataManager.Instance.GetGoldNum() + "";
        diamond.text = DataManager.Instance.GetDiamondNum() + "";
        // Recounted every frame, so changes to the counters or levels appear without reopening the
        // bar.
        SetAchieveNumber();
    }
    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == goldBtn.gameObject)
        {
            GMGSDK.SendPageLog(false, "Top", "Store", string.Empty);
            // goldAndDiamond is set to 1 for gold and 2 for diamonds before the shop is opened or
            // reset.
            DataManager.Instance.goldAndDiamond = 1;
            SetGoldAndDiamendShop();
        }
        if (go == DiamondBtn.gameObject)
        {
            GMGSDK.SendPageLog(false, "Top", "Store", string.Empty);
            DataManager.Instance.goldAndDiamond = 2;
            SetGoldAndDiamendShop();
        }
        if (go == gunStore.gameObject)
        {
            GMGSDK.SendPageLog(false, "Top", "GunStore", string.Empty);
            SetGunStore();
        }
    }
    public void ClickAchievement()
    {
        AchieveMentPPP.SetActive(true);
    }
    public void SetGunStore()
    {
        // Replaces the gun selection panel with the gun store and records the store in
        // DataManager.Instance.uiPanels.
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[3]);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.SelectGunPanel);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GunStorePagePanel);
        DataManager.Instance.uiPanels.Add(EnumUIType.GunStorePagePanel);
        DataManager.Instance.isShowLanPag = true;
    }

    public void SetGoldAndDiamendShop()
    {
        // When isShopClick is set, the shop is opened and recorded; otherwise the existing shop
        // instance is reset through SetShowInit.
        if (DataManager.Instance.isShopClick)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[3]);
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GoldAndDiamondShopPanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.GoldAndDiamondShopPanel);
        }
        else
        {
            GoldAndDiamondShopPanel.instance.SetShowInit();
        }
    }

}
