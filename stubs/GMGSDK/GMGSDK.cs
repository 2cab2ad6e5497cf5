// Stand-in for the GMG SDK (ads, billing, sign-in, share, logging): answers at once, locally; logs go to Debug.Log.
using System;
using System.Collections.Generic;
using UnityEngine;

// Both GMGSDK.X and GMGSDK.GMGSDK.X bind: the global class inherits the API and the nested class GMGSDK.
public class GMGSDK : GMGSDKRoot { }

public class GMGSDKRoot
{
    public class GMGSDK : GMGSDKRoot { }

    // Test hooks: whether ads report the video as watched, and whether DoCharge reports a payment (only tests set it).
    public static bool AdResult = true;
    public static bool ChargeResultForTest;
    public static readonly GMGUser user = new GMGUser();
    static bool banner;

    static void Log(string s) => Debug.Log("[GMGSDK] " + s);

    public static void Init(SDKCallback cb) => Log("Init");
    public static void ShowAdAndVideo(int pos, Action<bool, PushType, AdPlayResultCode, int> cb)
    {
        Log("ShowAdAndVideo " + pos + " -> " + AdResult);
        cb?.Invoke(AdResult, PushType.VIDEO, AdResult ? AdPlayResultCode.ERR_CODE_SUCESSED : AdPlayResultCode.ERR_CODE_USER_CLOSE, 0);
    }
    public static void DoCharge(int cid, bool isBuyItem, int itemIdFor, int consumePath, Action<bool> cb)
    {
        Log("DoCharge " + cid + " " + itemIdFor + " " + consumePath + " -> " + ChargeResultForTest);
        cb?.Invoke(ChargeResultForTest);
    }
    public static void ShowBanner(int pos, Action<bool> cb) { banner = true; Log("ShowBanner " + pos); cb?.Invoke(true); }
    public static bool HasBannerShow() => banner;
    public static void HideBanner() => banner = false;
    public static void ResumeBanner() => banner = true;
    // The promotion server's list: there is none here, so it is empty unless a test fills it.
    public static List<GameShowData> Promotions = new List<GameShowData>();
    public static void GetGamePromotionData(bool b, int pos, Action<List<GameShowData>> cb) => cb?.Invoke(new List<GameShowData>(Promotions));
    public static void ShareFacebook(Action<bool> cb, string s) { Log("ShareFacebook"); cb?.Invoke(true); } // shared, as ads are watched
    public static void SetIsVIP(bool isVip) => Log("SetIsVIP " + isVip);
    public static void ExitGame() => Application.Quit();
    public static void SendStartGameLog() => Log("StartGame");
    public static void SendPageLog(bool b, string from, string to, string extra = "") => Log("Page " + from + " -> " + to + " " + extra);
    public static void SendConsumeLog(bool b, int num, int itemId, int forItemId, int path) => Log("Consume " + num + " " + itemId + " " + forItemId + " " + path);
    public static void SendGameOverLog(bool win, int reviveCount, float f, int score, int n, int reward) => Log("GameOver " + win + " " + reviveCount + " " + score + " " + reward);
    public static void SendGPLog(string category, string action, string label) => Log("GP " + category + " " + action + " " + label);
    public static void SendGamePromotionLog(int pos, int id) => Log("Promotion " + pos + " " + id);
}

public class GMGUser
{
    public string getNickName() => "";
    public string getChannelId() => "";
    // A local id, made once and kept in PlayerPrefs.
    public string getUid()
    {
        string id = PlayerPrefs.GetString("GMGSDK_uid", "");
        if (id == "") PlayerPrefs.SetString("GMGSDK_uid", id = "local-" + Guid.NewGuid().ToString("N").Substring(0, 8));
        return id;
    }
    public void getCDKey(string s) { }
    public void getAdPage() { }
    public void showMailDialog() { }
}

public interface SDKCallback
{
    void OnGotServerData(string data, List<GRewardItem> items);
    void UseUIMode(int modeId);
    string GetUserData();
    void OnMailCountChanged(int count);
    int GetGameLevel(bool isMax);
    int GetMaxScore();
    void JumpPage(string data);
    void ShowTips(string tip);
}

public class GRewardItem { }

public enum PushType { VIDEO, ADANDVIDEO, Video, Yoho, PushAdPlayResultCodeTag2, Right }

public enum AdPlayResultCode
{
    ERR_CODE_SUCESSED, ERR_CODE_USER_CLOSE, ERR_CODE_CLOSE, ERR_CODE_NO_ZONE, ERR_CODE_ZONE_BANLANCE, ERR_CODE_ZONE_PLAY_MAX,
    ERR_CODE_COMM_DEVICE_LIMIT, ERR_CODE_ISVIP, VIP, InCD, AD_CDING, OutOfAdShowCount, Tag2
}

[Serializable]
public class GameShowData
{
    public int id;
    public string packageName, downloadUrl, icon, banner, img;
    public void clickEvt(int pos) => GMGSDK.SendGamePromotionLog(pos, id);
}
