/*
 * Initialises GMGSDK with an SDKCallbackImpl on Awake, sends the start-game log and publishes
 * itself as instance. Its public methods forward calls to the SDK and log the result of a charge.
 */
using UnityEngine;
using UnityEngine.UI;

public class SDKManager : MonoBehaviour
{
    public static SDKManager instance;

    private void Awake()
    {
        // Each SDKManager that wakes replaces instance and initialises the SDK again.
        instance = this;
        DontDestroyOnLoad(this);
        GMGSDK.GMGSDK.Init(new SDKCallbackImpl());
        GMGSDK.GMGSDK.SendStartGameLog();
    }

    /// <summary>
    /// The returned nickname is discarded, as are the channel id and uid in the next two methods.
    /// </summary>
    public void GetNickName()
    {
        GMGSDK.GMGSDK.user.getNickName();
    }
    public void GetChannelId()
    {
        GMGSDK.GMGSDK.user.getChannelId();
    }
    public void GetUid()
    {
        GMGSDK.GMGSDK.user.getUid();
    }
    public void GetPay(int cId,bool isBuyItem,int itemIdFor, int consumePath)
    {
        GMGSDK.GMGSDK.DoCharge(cId, isBuyItem, itemIdFor, consumePath,result => {
            if (result)
            {
                UnityEngine.Debug.LogError("计费成功");
            }
            else
            {
                UnityEngine.Debug.LogError("计费失败，GP计费需要GP框架，GP绑定信用卡，以及开启VPN,测试的话需要把你的GP账号添加到测试者账号中");
            }
        });
    }
    /// <summary>
    /// Logs the ad's result, as GetPay logs the charge's.
    /// </summary>
    System.Action<bool, PushType, AdPlayResultCode, int> callback = (result, adType, code, cdTime) => Debug.Log("广告结果 " + result + " " + code);
    public void GetShowADAndVideo(int pos)
    {
        GMGSDK.GMGSDK.ShowAdAndVideo(pos,callback);
    }

 
    /// <summary>
    /// Sends a fixed set of sample logs with constant arguments.
    /// </summary>
    public void SetLog()
    {
        GMGSDK.GMGSDK.SendStartGameLog();
        GMGSDK.GMGSDK.SendGameOverLog(false, 1, 1000, 2999, 20, 100);
        GMGSDK.GMGSDK.SendConsumeLog(true, 100, 1, 100, 2);
        GMGSDK.GMGSDK.SendPageLog(false, "主界面", "测试界面按钮");
    }
    void PrintLog(string messgae)
    {
        Debug.LogError(messgae);
    }
}
