/*
 * Main menu panel. Start shows the player ID and opens ad slot 34. Each OnEnable logs the page
 * view, hides the share button once a share is recorded, and asks for promotion slot 102. When a
 * promotion entry is already set, it downloads the entry's icon into PUSHObject. Start leaves for
 * the gun-select panel, Back exits the game, and a successful share grants a 50 award through
 * AwardPagePanel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class PanelMain : MonoBehaviour
{
    public Text Uid;

    public Button startBtn;
    public Button BackBtn;
    public Button shareBtn;

    GameShowData data;
    public GameObject PUSHObject;

    // Use this for initialization
    void Start()
    {
        Uid.text = string.Empty + DataManager.Instance.GetUID();
        DataManager.Instance.OpenScreenAdvertisement(34);
    }



    void OnEnable()
    {

        GMGSDK.SendPageLog(false, string.Empty, "PanelMain", string.Empty);
        // ADPos is reset to -1 each time the menu shows.
        DataManager.Instance.ADPos = -1;
        if (DataManager.Instance.shareFacebook == 1)
        {
            shareBtn.gameObject.SetActive(false);
        }

        data = null;
        // data is tested right after this call returns, so the icon is fetched only when the
        // callback has already run and set data by then; otherwise PUSHObject is hidden.
        GMGSDK.GetGamePromotionData(false, 102, (datas) =>
        {
            if (datas == null || datas.Count == 0)
            {
                if (datas == null)
                    Debug.Log("Data  is null");
                else
                    Debug.Log("Data.count is 0");
                return;
            }

            // Random.Range with int bounds excludes the upper one, so any index from 0 to Count-1
            // can be picked.
            data = datas[Random.Range(0, datas.Count)];

            Debug.Log("Data is " + data);
        });
        if (data != null)
        {
            StartCoroutine(getImage());
        }
        else
        {
            PUSHObject.SetActive(false);
        }



    }

    IEnumerator getImage()
    {

        Debug.LogError("enterWWW");
        // Downloads the promotion icon URL; the coroutine resumes when the request completes.
        WWW www = new WWW(data.icon);
        yield return www;

        if (www.isDone && www.error == null)
        {
            Texture2D texture = www.texture;
            // The sprite covers the whole texture with a centred pivot, then the push object is
            // shown.
            PUSHObject.GetComponent<Image>().sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            PUSHObject.SetActive(true);
        }

        else
        {
            Debug.LogError("www is error");
        }

    }

    public void PushClick()
    {

        // Relies on data set by the promotion callback, with the same slot id 102.
        data.clickEvt(102);
    }

    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == startBtn.gameObject)
        {
            SetStart();
        }
        if (go == BackBtn.gameObject)
        {
            SetQuitGame();
        }
        if (go == shareBtn.gameObject)
        {
            SetShareFaceBook();
        }
    }

    public void SetShareFaceBook()
    {
        Debug.Log("111");
        GMGSDK.ShareFacebook((isSuccess) =>
        {
            if (isSuccess)
            {
                Debug.Log("成功");
                // Recorded through SetFaceBook so that the next OnEnable hides the share button.
                DataManager.Instance.shareFacebook = 1;
                DataManager.Instance.SetFaceBook();
                DataManager.Instance.GetFaceBook();
                shareBtn.gameObject.SetActive(false);
                //数据处理，发奖励
                DataManager.Instance.awardtype = AwardType.WatchVideoGetDiamond;
                DataManager.Instance.gunsp = 1;
                DataManager.Instance.awardNum = 50;
                Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);

            }
            else
            {
                Debug.Log("失败");
            }
        },"");
    }

    public void SetQuitGame()
    {
        GMGSDK.ExitGame();
    }


    public void SetStart()
    {
        // Logs the move to SelectGunPanel, then swaps panels and pushes the new panel onto the
        // stack.
        GMGSDK.SendPageLog(false, "PanelMain", "SelectGunPanel", string.Empty);

        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[0]);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelMain);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.SelectGunPanel);
        DataManager.Instance.uiPanels.Add(EnumUIType.SelectGunPanel);
    }




}
