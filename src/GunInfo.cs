/*
 * Drives the buttons of one gun entry in the gun store. Update calls SetInit every frame, so the
 * entry keeps mirroring DataManager.haveGuns[gunId] after any purchase or equip made elsewhere.
 * Clicks route through OnButtonClick to unlock, gold or diamond purchase, or equip; a purchase
 * deducts currency, marks the gun owned, saves and pushes the award panel onto uiPanels, while a
 * shortfall pushes the currency popup with goldAndDiamond set to 1 or 2 so the shop opens on the
 * matching page.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GunInfo : MonoBehaviour
{
    public GunType mGunState;
    public int gunId;
    public Button gunUse;
    public Button gunGoldBuy;
    public Button gunDiamondBuy;
    public Button gunGoldBuyClock;
    public int goldPrice;
    public int diamondPrice;
    public GameObject equipped;
    public bool isUnClockGoldBuy;
    public bool isAlreadyBuy;
    public bool isUse;
    // Use this for initialization
    void Start()
    {
        EventTriggerListener.Get(gunGoldBuyClock.gameObject).SetEventHandle(EnumTouchEventType.OnClick, new OnTouchEventHandle(OnButtonClick));
        EventTriggerListener.Get(gunDiamondBuy.gameObject).SetEventHandle(EnumTouchEventType.OnClick, new OnTouchEventHandle(OnButtonClick));
        EventTriggerListener.Get(gunGoldBuy.gameObject).SetEventHandle(EnumTouchEventType.OnClick, new OnTouchEventHandle(OnButtonClick));
        EventTriggerListener.Get(gunUse.gameObject).SetEventHandle(EnumTouchEventType.OnClick, new OnTouchEventHandle(OnButtonClick));
    }

    // Update is called once per frame
    void Update()
    {
        SetInit();
    }

    public void SetInit()
    {
        isAlreadyBuy = DataManager.Instance.haveGuns[gunId].isHave;
        isUse = DataManager.Instance.haveGuns[gunId].isUse;
        // States are checked in priority order: equipped shows only the equipped marker, owned
        // shows Use, a gun with isUnClockGoldBuy false shows the lock button, and any other gun
        // shows both buy buttons.
        if (isUse == true)
        {
            gunGoldBuyClock.gameObject.SetActive(false);
            gunDiamondBuy.gameObject.SetActive(false);
            gunUse.gameObject.SetActive(false);
            gunGoldBuy.gameObject.SetActive(false);
            equipped.SetActive(true);
        }
        else if (isAlreadyBuy == true)
        {
            gunGoldBuyClock.gameObject.SetActive(false);
            gunDiamondBuy.gameObject.SetActive(false);
            gunUse.gameObject.SetActive(true);
            gunGoldBuy.gameObject.SetActive(false);
            equipped.SetActive(false);
        }
        else if (isUnClockGoldBuy == false)
        {
            gunGoldBuyClock.gameObject.SetActive(true);
            gunDiamondBuy.gameObject.SetActive(false);
            gunUse.gameObject.SetActive(false);
            gunGoldBuy.gameObject.SetActive(false);
            equipped.SetActive(false);
        }
        else
        {
            gunGoldBuyClock.gameObject.SetActive(false);
            gunDiamondBuy.gameObject.SetActive(true);
            gunUse.gameObject.SetActive(false);
            gunGoldBuy.gameObject.SetActive(true);
            equipped.SetActive(false);
        }
    }

    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        // The checks are separate ifs, but each button is a distinct object, so one click runs one
        // branch.
        if (go == gunGoldBuyClock.gameObject)
        {
            SetUnclock();
        }
        if (go == gunGoldBuy.gameObject)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[3]);
            DataManager.Instance.ClossGuide();
            SetGoldBuy();
        }
        if (go == gunDiamondBuy.gameObject)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[3]);
            SetDiamondBuy();
        }
        if (go == gunUse.gameObject)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
            DataManager.Instance.ClossGuide();
            StartCoroutine(WaitTime3());
            SetUse();
        }
    }

    IEnumerator WaitTime3()
    {
        yield return new WaitForSeconds(0.5f);
        // Half a second after the equip click, tutorial step 10 moves on to the store guide step
        // held by GunStorePagePanel.instance.
        if (DataManager.Instance.teacherStep == 10)
        {
            // 事件引导-商店观感引导(默认)!
            DataManager.Instance.OpenGuide(GunStorePagePanel.instance.teachStep4);
        }
    }

    public void SetGoldBuy()
    {
        // Example: 500 gold and a price of 300 leaves 200; the gun is marked owned and saved
        // before the award panel is opened with gunsp set to this gun.
        if (DataManager.Instance.GetGoldNum() - goldPrice >= 0)
        {
            isAlreadyBuy = true;
            DataManager.Instance.SetGoleNum(DataManager.Instance.GetGoldNum() - goldPrice);
            int num = DataManager.Instance.GetGoldNum();
            DataManager.Instance.haveGuns[gunId].isHave = true;
            DataManager.Instance.SetSaveData();
            DataManager.Instance.awardtype = AwardType.GetGun;
            DataManager.Instance.gunsp = gunId;
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
            GMGSDK.SendConsumeLog(true, 100, 1, 100, 12);
        }
        else
        {
            // goldAndDiamond = 1 makes the shop, when reached from the popup, start on the gold
            // page.
            DataManager.Instance.goldAndDiamond = 1;
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GoldLackPagePanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.GoldLackPagePanel);
        }
    }

    public void SetDiamondBuy()
    {
        if (DataManager.Instance.GetDiamondNum() - diamondPrice >= 0)
        {
            isAlreadyBuy = true;
            DataManager.Instance.SetDiamondNum(DataManager.Instance.GetDiamondNum() - diamondPrice);
            int num = DataManager.Instance.GetDiamondNum();
            DataManager.Instance.haveGuns[gunId].isHave = true;
            DataManager.Instance.SetSaveData();
            DataManager.Instance.awardtype = AwardType.GetGun;
            DataManager.Instance.gunsp = gunId;
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
            GMGSDK.SendConsumeLog(true, 100, 1, 100, 12);
        }
        else
        {
            // goldAndDiamond = 2 makes the shop start on the diamond page.
            DataManager.Instance.goldAndDiamond = 2;
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GoldLackPagePanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.GoldLackPagePanel);
        }
    }

    public void SetUnclock()
    {
        // Locked guns (VIP and gift packs) are sold only through billing: open the gift-pack list.
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        UIManager.mInstance.OpenUI(EnumUIType.LuckyGiftPanel);
    }

    public void SetUse()
    {
        // With isShowLanPag set, equipping is handed to the store's slot picker, which receives
        // this gunId.
        if (DataManager.Instance.isShowLanPag)
        {
            GunStorePagePanel.instance.gunLanObj.SetActive(true);
            GunStorePagePanel.instance.gunId = gunId;
        }
        else
        {
            // The buttons are set directly so the entry looks equipped at once, matching the state
            // SetInit reaches on the next frame.
            isUse = true;
            DataManager.Instance.haveGuns[gunId].isUse = isUse;
            equipped.SetActive(true);
            gunGoldBuyClock.gameObject.SetActive(false);
            gunDiamondBuy.gameObject.SetActive(false);
            gunUse.gameObject.SetActive(false);
            gunGoldBuy.gameObject.SetActive(false);
            DataManager.Instance.SetSaveData();
            // lan is the current role's active slot; the gun previously in that slot is unequipped
            // when its index is 0 or more.
            int lan = DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].gunLan;
            int beforeUse = DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[lan];
            if (beforeUse >= 0)
                DataManager.Instance.haveGuns[beforeUse].isUse = false;
            // The new gun is written to slot lan for both saved players 0 and 1 and saved again,
            // e.g. lan 1 holding gun 3 with gunId 5 clears gun 3's isUse and sets selectGunIs[1]
            // to 5 for both.
            DataManager.Instance._savePlayers[0].selectGunIs[lan] = gunId;
            DataManager.Instance._savePlayers[1].selectGunIs[lan] = gunId;
            DataManager.Instance.SetSaveData();
        }
    }
}
