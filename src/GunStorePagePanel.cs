/*
 * Weapon store page. It switches between five tabbed weapon pages, hides lock masks by the
 * player's passed level, runs tutorial guide steps, and lets a weapon be put into slot 0 or 1.
 * Start applies the masks, hides the bottom bar, starts the first guide check and sends every
 * button to one dispatcher. OnEnable resets to tab 0 and registers SetBack, and OnDisable undoes
 * this and brings back the bar and the role header. The slot buttons in gunLanObj write the
 * current gunId into the chosen slot for both saved players and persist it. Back and GotoTurnTable
 * keep DataManager.uiPanels in step with the panels they close and open.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
/// <summary>
/// 枪 库
/// </summary>
[System.Serializable]
public class GunStorePagePanel : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so it refers to the most recently started store page.
    /// </summary>
    public static GunStorePagePanel instance;
    /// <summary>
    /// One transform per page, indexed like GunsPage. OpenOrCloseGunsPage resets its y position
    /// when that page is opened.
    /// </summary>
    public Transform[] trans;
    public Button backBtn;
    public Button backGunLanBtn;
    /// <summary>
    /// Tab buttons, index matching GunsPage. Start wires exactly indices 0 to 4.
    /// </summary>
    public Button[] gunBtns;
    /// <summary>
    /// Sprite 0 marks the selected tab, and sprite 1 is used for every other tab.
    /// </summary>
    public Sprite[] trueBtnImg;
    public GameObject[] GunsPage;
    /// <summary>
    /// Slot chosen in the popup: 0 for the first button, 1 for the second.
    /// </summary>
    public int gunLan;
    public GameObject gunLanObj;
    public Button gunLan1;
    public Button gunLan2;
    public enum GunState
    {
        AR,
        SG,
        HG,
    }
    /// <summary>
    /// Weapon the slot buttons place and the cancel button clears.
    /// </summary>
    public int gunId;
    public GunInfo[] guns;

    [Header("新手指引")]
    //引导遮罩
    public TeachStep teachStep1;
    public TeachStep teachStep2;
    public TeachStep teachStep3;
    public TeachStep teachStep4;
    public TeachStep teachStep5;

    /// <summary>
    /// Lock overlays for four weapon groups. SetGunMask hides more groups as the passed level
    /// rises.
    /// </summary>
    public GameObject[] maskCha1;
    public GameObject[] maskCha2;
    public GameObject[] maskCha3;
    public GameObject[] maskCha4;
    void Start()
    {
        // Runs only in Start, so the level is read when the page is first started.
        SetGunMask();
        // 商店盖住底栏，关闭时 OnDisable 再打开它
        UIManager.mInstance.CloseUI(EnumUIType.Underframe);
        StartCoroutine(WaitTime());
        instance = this;
        EventTriggerListener.Get(backBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(gunBtns[0].gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(gunBtns[1].gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(gunBtns[2].gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(gunBtns[3].gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(gunBtns[4].gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(gunLan1.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(gunLan2.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(backGunLanBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }
    /// <summary>
    /// 设置枪界面枪的遮罩状态
    /// </summary>
    private void SetGunMask()
    {
        // Below level 5 no branch runs and the masks keep their scene state. Levels 5 to 11 unlock
        // group 1, 12 to 17 groups 1 and 2, 18 to 24 groups 1 to 3, and 25 and up all four. For
        // example, level 14 hides maskCha1 and maskCha2 and shows the other two.
        if (DataManager.Instance.GetPassLevelNum() >= 5 && DataManager.Instance.GetPassLevelNum() < 12)
        {
            for (int i = 0; i < maskCha1.Length; i++)
            {
                maskCha1[i].SetActive(false);
            }
            for (int i = 0; i < maskCha2.Length; i++)
            {
                maskCha2[i].SetActive(true);
            }
            for (int i = 0; i < maskCha3.Length; i++)
            {
                maskCha3[i].SetActive(true);
            }
            for (int i = 0; i < maskCha4.Length; i++)
            {
                maskCha4[i].SetActive(true);
            }
        }
        else if (DataManager.Instance.GetPassLevelNum() >= 12 && DataManager.Instance.GetPassLevelNum() < 18)
        {
            for (int i = 0; i < maskCha1.Length; i++)
            {
                maskCha1[i].SetActive(false);
            }
            for (int i = 0; i < maskCha2.Length; i++)
            {
                maskCha2[i].SetActive(false);
            }
            for (int i = 0; i < maskCha3.Length; i++)
            {
                maskCha3[i].SetActive(true);
            }
            for (int i = 0; i < maskCha4.Length; i++)
            {
                maskCha4[i].SetActive(true);
            }
        }
        else if (DataManager.Instance.GetPassLevelNum() >= 18 && DataManager.Instance.GetPassLevelNum() < 25)
        {
            for (int i = 0; i < maskCha1.Length; i++)
            {
                maskCha1[i].SetActive(false);
            }
            for (int i = 0; i < maskCha2.Length; i++)
            {
                maskCha2[i].SetActive(false);
            }
            for (int i = 0; i < maskCha3.Length; i++)
            {
                maskCha3[i].SetActive(false);
            }
            for (int i = 0; i < maskCha4.Length; i++)
            {
                maskCha4[i].SetActive(true);
            }
        }
        else if (DataManager.Instance.GetPassLevelNum() >= 25)
        {
            for (int i = 0; i < maskCha1.Length; i++)
            {
                maskCha1[i].SetActive(false);
            }
            for (int i = 0; i < maskCha2.Length; i++)
            {
                maskCha2[i].SetActive(false);
            }
            for (int i = 0; i < maskCha3.Length; i++)
            {
                maskCha3[i].SetActive(false);
            }
            for (int i = 0; i < maskCha4.Length; i++)
            {
                maskCha4[i].SetActive(false);
            }
        }
    }
    void Update()
    {
    }
    //等待0.5秒出现引导
    IEnumerator WaitTime()
    {
        yield return new WaitForSeconds(0.5f);
        // The half-second delay lets the page appear before the step-7 guide opens over it.
        if (DataManager.Instance.teacherStep == 7)
        {
            DataManager.Instance.OpenGuide(teachStep1);
        }
    }
    //武器枪引导
    IEnumerator WaitTime2()
    {
        yield return new WaitForSeconds(0.5f);
        // Started from tab 1, so the step-8 guide follows the step-7 guide that opening tab 1
        // closes.
        if (DataManager.Instance.teacherStep == 8)
        {
            DataManager.Instance.OpenGuide(teachStep2);
        }
    }
    void OnEnable()
    {
        DataManager.Instance.ADPos = -9;
        // Every opening starts on tab 0, with its highlight and page shown. Unlike
        // OpenOrCloseGunsPage, this does not reset the trans position.
        ShowTrueBtnImg(0);
        for (int i = 0; i < GunsPage.Length; i++)
        {
            if (i == 0)
            {
                GunsPage[i].SetActive(true);
            }
            else
            {
                GunsPage[i].SetActive(false);
            }
        }
        UIManager.mInstance.PanelAction.Add(SetBack);
    }
    void OnDisable()
    {
        if (UIManager.mInstance.PanelAction.Count > 0)
        {
            UIManager.mInstance.PanelAction.Remove(SetBack);
        }
        // Resets to page 0, which also resets trans[0], so the next opening starts from a known
        // layout.
        OpenOrCloseGunsPage(0);
        // The role header under the Top panel is shown again.
        Transform t = UIManager.mInstance.GetUIObject(EnumUIType.Top).transform.Find("RoleHeadAndLV");
        t.gameObject.SetActive(true);
        UIManager.mInstance.OpenUI(EnumUIType.Underframe);
    }
    /// <summary>
    /// 显示当前按钮图片
    /// </summary>
    /// <param name="index"></param>
    public void ShowTrueBtnImg(int index)
    {
        for (int i = 0; i < gunBtns.Length; i++)
        {
            if (i == index)
            {
                gunBtns[i].gameObject.GetComponent<Image>().sprite = trueBtnImg[0];
            }
            else
            {
                gunBtns[i].gameObject.GetComponent<Image>().sprite = trueBtnImg[1];
            }
        }
    }
    private void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == backBtn.gameObject)
        {
            SetBack();
        }
        else if (go == gunBtns[1].gameObject)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
            // Closes the current guide before the step-8 guide is scheduled.
            DataManager.Instance.ClossGuide();
            StartCoroutine(WaitTime2());

            OpenOrCloseGunsPage(1);
            ShowTrueBtnImg(1);
        }
        else if (go == gunBtns[0].gameObject)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
            ShowTrueBtnImg(0);
            OpenOrCloseGunsPage(0);
        }
        else if (go == gunBtns[2].gameObject)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
            ShowTrueBtnImg(2);
            OpenOrCloseGunsPage(2);
        }
        else if (go == gunBtns[3].gameObject)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
            ShowTrueBtnImg(3);
            OpenOrCloseGunsPage(3);
        }
        else if (go == gunBtns[4].gameObject)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
            ShowTrueBtnImg(4);
            OpenOrCloseGunsPage(4);
        }
        else if (go == backGunLanBtn.gameObject)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[2]);
            SetGunLanObjActive();
        }
        // The slot checks are separate ifs, but a click can only match one object, so at most one
        // branch runs.
        if (go == gunLan1.gameObject)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
            gunLan=0;
            // The weapon already in this slot for the current role loses its in-use mark. A
            // negative id means the slot is empty.
            int oldID = DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[gunLan];
            if (oldID >= 0)
            {
                DataManager.Instance.haveGuns[oldID].isUse = false;
            }
                // The new weapon goes into the slot for both saved players, not only the current
                // role, and is then saved.
                DataManager.Instance._savePlayers[0].selectGunIs[gunLan] =gunId;
                DataManager.Instance._savePlayers[1].selectGunIs[gunLan] = gunId;
                DataManager.Instance.haveGuns[gunId].isUse = true;
                DataManager.Instance.SetSaveData();
            gunLanObj.SetActive(false);
        }
        if (go == gunLan2.gameObject)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
            DataManager.Instance.ClossGuide();
            // The step-5 guide opens only when the tutorial is at step 11, after the current guide
            // is closed.
            if (DataManager.Instance.teacherStep == 11)
            {
                DataManager.Instance.OpenGuide(teachStep5);
            }
            gunLan = 1;
            int oldID = DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[gunLan];
            if (oldID >= 0)
            {
                DataManager.Instance.haveGuns[oldID].isUse = false;
            }
            
                DataManager.Instance.haveGuns[gunId].isUse = true;
                DataManager.Instance._savePlayers[0].selectGunIs[gunLan] = gunId;
                DataManager.Instance._savePlayers[1].selectGunIs[gunLan] = gunId;
                DataManager.Instance.SetSaveData();
            gunLanObj.SetActive(false);
        }
    }
    /// <summary>
    /// 返回
    /// </summary>
    public void SetBack()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[2]);
        // Closes any open guide, then pops and reopens panels from uiPanels the same way as the
        // skin panel's back action.
        DataManager.Instance.ClossGuide();
        UIManager.mInstance.CloseUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        DataManager.Instance.uiPanels.Remove(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        UIManager.mInstance.OpenUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
    }
    /// <summary>
    /// 设置枪栏界面是否显示
    /// </summary>
    public void SetGunLanObjActive()
    {
        // Cancelling the slot popup clears the in-use mark of gunId and hides the popup without
        // touching any slot.
        DataManager.Instance.haveGuns[gunId].isUse = false;
            gunLanObj.SetActive(false);
    }
    /// <summary>
    /// 打开或关闭枪库界面
    /// </summary>
    /// <param name="index"></param>
    public void OpenOrCloseGunsPage(int index)
    {
        for (int i = 0; i < GunsPage.Length; i++)
        {
            if (i == index)
            {
                GunsPage[i].SetActive(true);
                        // Keeps the page's x position, sets y to -519 and z to 0 each time the
                        // page is opened.
                        trans[i].localPosition = new Vector3(trans[i].localPosition.x, -519, 0);
            }
            else
            {
                GunsPage[i].SetActive(false);
            }
        }
    }
    /// <summary>
    /// 前往转盘界面
    /// </summary>
    public void GotoTurnTable()
    {
        // The store is removed from uiPanels by value rather than popped from the top. The
        // turntable is then opened and pushed, so back from it returns to the panel beneath.
        UIManager.mInstance.CloseUI(EnumUIType.GunStorePagePanel);
        DataManager.Instance.uiPanels.Remove(EnumUIType.GunStorePagePanel);
        UIManager.mInstance.OpenUI(EnumUIType.TurntablePanel);
        DataManager.Instance.uiPanels.Add(EnumUIType.TurntablePanel);
    }
}
