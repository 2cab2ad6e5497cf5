/*
 * Skin picker for the weapon in the current role's active slot: ShowGun shows only that weapon's
 * model and copies each skin model's local position into gunPoss, and the left and right buttons
 * rotate gunPoss and tween every skin to its new slot. The skin sitting at the matching corner
 * becomes the selection, held in gunIndex and gunmateIndex, and the Use or Buy button and price
 * label follow its ownership. Ownership lives in each Guns entry's isHave: SaveSkinDate reads it
 * from PlayerPrefs and SetSkinIsUse writes it back. Buying charges gold and diamonds and marks the
 * skin owned, while Use stores the chosen skin in DataManager and closes the panel. A half-second
 * cooldown, counted down in Update, throttles the rotate buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;
/// <summary>
/// 枪皮肤界面
/// </summary>
public class GunSkinPanel : MonoBehaviour {

    public Button backBtn;
    public Button useBtn;
    public Button buyBtn;
    public Button leftBtn;
    public Button rightBtn;

    /// <summary>
    /// One entry per weapon. ShowGun matches entries by gunID, but every other method indexes this
    /// array directly with gunid, so entry i is expected to hold gunID i.
    /// </summary>
    public GunMaterial[] gunmaterials;

    /// <summary>
    /// Target local positions, one per skin of the current weapon. Slot i is where skin i tweens
    /// to, and the rotate methods shift these slots by one.
    /// </summary>
    public Vector3[] gunPoss;
    public Text payNum;
    public Image payImg;
    public Sprite[] paySp;

    private int gunid;
    /// <summary>
    /// Skin value taken from the selected entry's gunMate. SetUse stores it as the weapon's skin.
    /// </summary>
    private int gunmateIndex;
    /// <summary>
    /// Position in guns of the selected skin, which SetUse and SetBuySkin act on.
    /// </summary>
    private int gunIndex;
    /// <summary>
    /// Rotate clicks are accepted only while this is true. WaitForTimeDOClick sets it each frame
    /// from disappearTime.
    /// </summary>
    public bool isClick;
    /// <summary>
    /// Seconds left in the rotate cooldown. A rotate click sets it to 0.5.
    /// </summary>
    public float disappearTime;
    [Serializable]
    public class GunMaterial
    {
        public int gunID;
        public GameObject gun;
        public GameObject[] gunmates;
        public Guns[] guns;
    }
    [Serializable]
    public class Guns
    {
        public GameObject guns;
        public int gunMate;
        /// <summary>
        /// Ownership flag at run time, loaded from and saved to PlayerPrefs.
        /// </summary>
        public bool isHave;
        /// <summary>
        /// Gold and diamond prices. Both may be non-zero, and SetBuySkin then charges both, while
        /// PaySkin shows only one.
        /// </summary>
        public int goldBuy;
        public int DiamondBuy;
    }

    // Use this for initialization 
    void Start () {

        isClick = true;
        // Saved flags are read before SetSkinIsUse writes them back. Reversing the two calls would
        // overwrite saved ownership with the inspector values.
        SaveSkinDate();
        SetSkinIsUse();
        // All five buttons share OnButtonClick, which tells them apart by the clicked GameObject.
        EventTriggerListener.Get(backBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(useBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(leftBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(rightBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(buyBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        // Both outcomes call HasBannerShow. Only the log message differs.
        GMGSDK.ShowBanner(104, delegate(bool resoult) {
            if (resoult)
            {
                GMGSDK.HasBannerShow();
                //下面为回调处理代码 
                Debug.Log("成功");
            }
            else
            {
                GMGSDK.HasBannerShow();
                Debug.Log("失败");    
            }
        });
    }
	
	// Update is called once per frame
	void Update () {
        WaitForTimeDOClick();
	}
    
    void OnEnable()
    {
        // Runs on every enable, so a weapon changed elsewhere since the last opening is picked up.
        ShowGun();
        // Registers SetBack with the UI manager's back actions. OnDisable removes it again.
        UIManager.mInstance.PanelAction.Add(SetBack);
        DataManager.Instance.ADPos = -20;
    }
    void OnDisable()
    {
        if (UIManager.mInstance.PanelAction.Count > 0)
        {
            UIManager.mInstance.PanelAction.Remove(SetBack);
        }
        GMGSDK.HideBanner();
    }
    public void ShowGun()
    {
        // gunLan is the active slot of the current role, and selectGunIs maps that slot to a
        // weapon id.
        gunid = DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].
            selectGunIs[DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].
                        gunLan];
        gunmateIndex = 0;
        // One slot per skin of this weapon, filled in by InitGunPoss below.
        gunPoss = new Vector3[gunmaterials[gunid].guns.Length];
        for (int i = 0; i < gunmaterials.Length; i++)
        {
            if (gunmaterials[i].gunID == gunid)
            {
                for (int j = 0; j < gunmaterials[i].gunmates.Length; j++)
                {
                }
                gunmaterials[i].gun.SetActive(true);


            }
            else
            {
                // Another weapon's model shown before is hidden.
                gunmaterials[i].gun.SetActive(false);
            }
        }
        // Snapshots the skin layout only after the model is activated.
        InitGunPoss();
    }
    /// <summary>
    /// 初始化枪的位置
    /// </summary>
    public void InitGunPoss()
    {
        for (int i = 0; i < gunmaterials.Length; i++)
        {
            if (gunmaterials[i].gunID == gunid)
            {
                for (int j = 0; j < gunmaterials[gunid].guns.Length; j++)
                {
                    // The scene's own placement of the skin models defines the carousel slots.
                    gunPoss[j] = gunmaterials[gunid].guns[j].guns.
                                                transform.localPosition;
                }
            }
        }
    }
    /// <summary>
    /// 设置枪的位置
    /// </summary>
    public void SetGunPos()
    {
        // Rotates the slots one step toward the front, for example [A,B,C] becomes [B,C,A], so
        // skin i moves to where skin i+1 stood.
        Vector3 v = gunPoss[0];
        for (int i = 0; i < gunPoss.Length - 1; i++)
        {
            gunPoss[i] = gunPoss[i + 1];
        }
        gunPoss[gunPoss.Length - 1] = v;
    }
    /// <summary>
    /// 向右边转动
    /// </summary>
    public void SetRight()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        // With fewer than two skins nothing moves, and the selection and buttons stay unchanged.
        if (gunPoss.Length > 1)
        {
            SetGunPos();
            for (int i = 0; i < gunPoss.Length; i++)
            {
                // Reads the position before this step's move starts, so the chosen skin is the one
                // currently at negative x, y and z.
                if (gunmaterials[gunid].guns[i].guns.transform.localPosition.z < 0 &&
                gunmaterials[gunid].guns[i].guns.transform.localPosition.x < 0 &&
                gunmaterials[gunid].guns[i].guns.transform.localPosition.y < 0)
                {
                    gunmaterials[gunid].guns[i].guns.SetActive(true);
                    // The chosen skin is shown and grows to full size. Every other skin is hidden
                    // and shrunk to half size.
                    gunmaterials[gunid].guns[i].guns.transform.DOScale(new Vector3(1, 1, 1), 0.25f);
                    gunmateIndex = gunmaterials[gunid].guns[i].gunMate;
                    gunIndex = i;

                    if (gunmaterials[gunid].guns[i].isHave)
                    {
                        useBtn.gameObject.SetActive(true);
                        buyBtn.gameObject.SetActive(false);
                    }
                    else
                    {
                        useBtn.gameObject.SetActive(false);
                        buyBtn.gameObject.SetActive(true);
                        // The price label is only refreshed for skins not yet owned.
                        PaySkin(i);
                    }
                }
                else
                {
                    gunmaterials[gunid].guns[i].guns.SetActive(false);
                    // Stops any running tweens on this skin, including an unfinished move, before
                    // its new tweens start.
                    gunmaterials[gunid].guns[i].guns.transform.DOKill();
                    gunmaterials[gunid].guns[i].guns.transform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 0.25f);
                }
                // Every skin, chosen or not, tweens to its new slot over 0.25 seconds.
                gunmaterials[gunid].guns[i].guns.transform.DOLocalMove(gunPoss[i], 0.25f);

            }
        }
    }
    /// <summary>
    /// 支付皮肤金币或钻石数量
    /// </summary>
    /// <param name="index"></param>
    public void PaySkin(int index)
    {
        // A gold price wins over a diamond price. The label reads Free only when both prices are
        // zero. Any other case, such as a negative gold price, leaves the label as it was.
        if (gunmaterials[gunid].guns[index].goldBuy > 0)
        {
            payNum.text = "" + gunmaterials[gunid].guns[index].goldBuy;
            payImg.sprite = paySp[0];
        }
        else if (gunmaterials[gunid].guns[index].DiamondBuy > 0)
        {
            payNum.text = "" + gunmaterials[gunid].guns[index].DiamondBuy;
            payImg.sprite = paySp[1];
        }
        else if (gunmaterials[gunid].guns[index].goldBuy == 0 && gunmaterials[gunid].guns[index].DiamondBuy == 0)
        {
            payNum.text = "Free";
            payImg.sprite = paySp[0];
        }
    }
    /// <summary>
    /// 向左边转动
    /// </summary>
    public void SetLeft()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        // Rotates the slots the other way, for example [A,B,C] becomes [C,A,B]. The selection test
        // below matches SetRight except that it needs x > 0.
        if (gunPoss.Length > 1)
        {
            Vector3 v = gunPoss[gunPoss.Length - 1];
            for (int i = gunPoss.Length - 1; i > 0; i--)
            {
                gunPoss[i] = gunPoss[i - 1];
            }
            gunPoss[0] = v;
            for (int i = 0; i < gunPoss.Length; i++)
            {
                if (gunmaterials[gunid].guns[i].guns.transform.localPosition.z < 0 &&
                gunmaterials[gunid].guns[i].guns.transform.localPosition.x > 0 &&
                gunmaterials[gunid].guns[i].guns.transform.localPosition.y < 0)
                {
                    gunmaterials[gunid].guns[i].guns.SetActive(true);
                    gunmaterials[gunid].guns[i].guns.transform.DOScale(new Vector3(1, 1, 1), 0.25f);
                    gunmateIndex = gunmaterials[gunid].guns[i].gunMate;
                    gunIndex = i;
                    if (gunmaterials[gunid].guns[i].isHave)
                    {
                        useBtn.gameObject.SetActive(true);
                        buyBtn.gameObject.SetActive(false);
                    }
                    else
                    {
                        useBtn.gameObject.SetActive(false);
                        buyBtn.gameObject.SetActive(true);
                        PaySkin(i);
                    }
                }
                else
                {
                    gunmaterials[gunid].guns[i].guns.SetActive(false);
                    gunmaterials[gunid].guns[i].guns.transform.DOKill();
                    gunmaterials[gunid].guns[i].guns.transform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 0.25f);
                }
                gunmaterials[gunid].guns[i].guns.transform.DOLocalMove(gunPoss[i], 0.25f);
            }
        }
    }
    public void WaitForTimeDOClick()
    {
        // With 0.5 seconds left at 60 frames per second, clicks stay blocked for about 30 frames.
        // The value is then clamped to 0 and clicks are re-enabled.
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
    private void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == backBtn.gameObject)
        {
            SetBack();
        }
        else if (go == useBtn.gameObject)
        {
            SetUse();
        }
        else if (go == leftBtn.gameObject)
        {
            if (isClick)
            {
                // The cooldown starts before the rotation, so a second click on the same frame is
                // still allowed but later ones are not.
                disappearTime = 0.5f;
                SetLeft();
            }
            
        }
        else if (go == rightBtn.gameObject)
        {
            if (isClick)
            {
                disappearTime = 0.5f;
                SetRight();
            }
        }
        else if (go == buyBtn.gameObject)
        {
            SetBuySkin();
        }
    }
    /// <summary>
    /// 返回
    /// </summary>
    public void SetBack()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[2]);
        // uiPanels works as a stack: the top panel is closed, popped, and the new top is opened.
        // This needs at least two entries.
        UIManager.mInstance.CloseUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        DataManager.Instance.uiPanels.Remove(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        UIManager.mInstance.OpenUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
    }
    public void SetUse()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        // Only an owned skin can be applied. It is saved into haveGuns for this weapon before the
        // panel closes.
        if (gunmaterials[gunid].guns[gunIndex].isHave)
        {
                    DataManager.Instance.haveGuns[gunid].mateIndex = gunmateIndex;
            Debug.Log("当前皮肤ID "+gunmateIndex);

            DataManager.Instance.SetSaveData();
            SetBack();
        }
        else
        {
            Debug.Log("还没有该皮肤");
        }
        
    }
    /// <summary>
    /// 购买皮肤
    /// </summary>
    public void SetBuySkin()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        // Both balances must cover both prices, so a skin priced in gold also needs the diamond
        // balance to cover its diamond price.
        if (DataManager.Instance.GetGoldNum() - gunmaterials[gunid].guns[gunIndex].goldBuy >= 0 &&
            DataManager.Instance.GetDiamondNum() - gunmaterials[gunid].guns[gunIndex].DiamondBuy >= 0)
        {
            // Increments a purchase counter stored under an achievement key.
            PlayerPrefs.SetInt("Achievement21", PlayerPrefs.GetInt("Achievement21")+1);
            DataManager.Instance.SetGoleNum(DataManager.Instance.GetGoldNum() - gunmaterials[gunid].guns[gunIndex].goldBuy);
            DataManager.Instance.SetDiamondNum(DataManager.Instance.GetDiamondNum() - gunmaterials[gunid].guns[gunIndex].DiamondBuy);
            gunmaterials[gunid].guns[gunIndex].isHave = true;
            buyBtn.gameObject.SetActive(false);
            useBtn.gameObject.SetActive(true);
            // Writes every ownership flag to PlayerPrefs and reads them straight back, so the new
            // purchase is persisted.
            SetSkinIsUse();
            SaveSkinDate();
        }
        else
        {
            // Gold is checked first. When both balances are short, goldAndDiamond ends up as 1.
            if (DataManager.Instance.GetGoldNum() - gunmaterials[gunid].guns[gunIndex].goldBuy < 0)
            {
                DataManager.Instance.goldAndDiamond = 1;//金币不足
            }
            else if (DataManager.Instance.GetDiamondNum() - gunmaterials[gunid].guns[gunIndex].DiamondBuy < 0)
            {
                DataManager.Instance.goldAndDiamond = 2;//钻石不足
            }
            // The shortage panel is pushed onto uiPanels so that its own back action can pop it.
            UIManager.mInstance.OpenUI(EnumUIType.GoldLackPagePanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.GoldLackPagePanel);
        }
    }
    public void SaveSkinDate()
    {
        for (int i = 0; i < gunmaterials.Length; i++)
        {
            // Keys follow the pattern gunmaterials{i}guns{j}ishave, for example
            // gunmaterials2guns3ishave. Skin 0 of each weapon defaults to owned when its key is
            // missing, and the others default to not owned.
            gunmaterials[i].guns[0].isHave = PlayerPrefs.GetInt("gunmaterials" + i.ToString() + "guns" + 0.ToString() + "ishave", 1) == 1 ?
                true : false;
            for (int j = 1; j < gunmaterials[i].guns.Length; j++)
            {
                gunmaterials[i].guns[j].isHave = PlayerPrefs.GetInt("gunmaterials" + i.ToString() + "guns" + j.ToString() + "ishave") == 1 ?
                    true : false;
            }
        }
    }
    public void SetSkinIsUse()
    {
        for (int i = 0; i < gunmaterials.Length; i++)
        {
            // Every flag of every weapon is written, as 1 for owned and 0 for not owned.
            PlayerPrefs.SetInt("gunmaterials" + i.ToString() + "guns" + 0.ToString() + "ishave", gunmaterials[i].guns[0].isHave == true ? 1 : 0);
            for (int j = 1; j < gunmaterials[i].guns.Length; j++)
            {
                PlayerPrefs.SetInt("gunmaterials" + i.ToString() + "guns" + j.ToString() + "ishave",
                    gunmaterials[i].guns[j].isHave == true ? 1 : 0);
            }

        }
    }
}
