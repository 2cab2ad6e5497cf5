/*
 * Builds an SDK test panel. Awake initialises GMGSDK and adds a button for each feature through
 * AddButton, which copies btnTemplate under rlButtons, and then sizes rlButtons to fit them.
 * Results go to the error log. The native-ad fetch button stores one random result in
 * mDisplayPushData, which the click-test button needs.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
public class Testing : MonoBehaviour
{
    public Transform rlButtons;
    public Button btnTemplate;
    GameShowData mDisplayPushData;
    int totalButton=0;
    void Awake() {
        // The template stays hidden; AddButton activates each copy.
        btnTemplate.gameObject.SetActive(false);
        GMGSDK.GMGSDK.Init(new SDKCallbackImpl());
        AddButton("获取昵称", () => {
            PrintLog("昵称:" + GMGSDK.GMGSDK.user.getNickName());
        });
        AddButton("获取渠道", () => {
            PrintLog("渠道:" + GMGSDK.GMGSDK.user.getChannelId());
        });
        AddButton("获取UID", () => {
            PrintLog("UID:" + GMGSDK.GMGSDK.user.getUid());
        });

        AddButton("获取兑换码", () => {
            GMGSDK.GMGSDK.user.getCDKey(String.Empty);
        });

        AddButton("显示公告", () => {
            GMGSDK.GMGSDK.user.getAdPage();
        });

        AddButton("显示邮箱", () => {
            GMGSDK.GMGSDK.user.showMailDialog();
        });

        AddButton("调用计费", () => {
            GMGSDK.GMGSDK.DoCharge(1, true, 100, 2,result=> {
                if (result)
                {
                    UnityEngine.Debug.LogError("计费成功");
                }
                else
                {
                    UnityEngine.Debug.LogError("计费失败，GP计费需要GP框架，GP绑定信用卡，以及开启VPN,测试的话需要把你的GP账号添加到测试者账号中");
                }
            });
        });

        AddButton("发送GP统计", () => {
            GMGSDK.GMGSDK.SendGPLog("category", "action", "label");
        });

        AddButton("获取原生广告数据", () => {
            // Logs every returned entry, then keeps a random one and reports its id to the SDK.
            GMGSDK.GMGSDK.GetGamePromotionData(false,1, (datas => {
                if (datas == null || datas.Count==0)
                {
                    UnityEngine.Debug.LogError("没有获取到原生广告数据");
                    return;
                }
                for (int i = 0; i < datas.Count; i++)
                {
                    UnityEngine.Debug.LogError(datas[i].id + "=>" + datas[i].packageName);
                }
                mDisplayPushData = datas[UnityEngine.Random.Range(0, datas.Count)];
                GMGSDK.GMGSDK.SendGamePromotionLog(1,mDisplayPushData.id);
            }));
        });

        AddButton("测试点击原生广告", () => {
            // Needs the fetch button pressed first, since nothing is stored before that.
            if (mDisplayPushData == null)
            {
                UnityEngine.Debug.LogError("没有原生广告数据");
                return;
            }
            mDisplayPushData.clickEvt(1);
        });

        GMGSDK.GMGSDK.SetIsVIP(false);
        // On success, VIP users are logged as needing no ad before the common success line; on
        // failure, InCD reports the remaining cdTime and any other code is logged as the reason.
        System.Action<bool, PushType, AdPlayResultCode, int> callback = (result, adType, code, cdTime) => {
            if (result)
            {
                //播放成功
                if (code == AdPlayResultCode.VIP)
                {
                    PrintLog("当前是VIP用户，不需要播放广告");
                }
                PrintLog(adType + " 播放成功");
            }
            else
            {
                //播放失败
                if (code == AdPlayResultCode.InCD)
                {
                    PrintLog("当前广告处于CD中，还剩余时间:" + cdTime);
                }
                else
                {
                    PrintLog(adType + " 播放失败 原因:" + code);
                }
            }
            
        };
        // Makes a button for each position from -5 to 5 except 0, ten in all. pos is copied on
        // each pass because the loop variable i is shared by all the lambdas and would read 6 when
        // clicked.
        for (int i = -5; i < 6; i++)
        {
            if (i == 0) continue;
            int pos = i;
            AddButton("播放视频/视频" + pos, () => {
                GMGSDK.GMGSDK.ShowAdAndVideo(pos, callback);
            });
        }
        AddButton("发送日志", () => {
            GMGSDK.GMGSDK.SendStartGameLog();
            GMGSDK.GMGSDK.SendGameOverLog(false, 1, 1000, 2999, 20, 100);
            GMGSDK.GMGSDK.SendConsumeLog(true, 100, 1, 100, 2);
            GMGSDK.GMGSDK.SendPageLog(false, "主界面", "测试界面按钮");
        });
        RectTransform rt = rlButtons.GetComponent<RectTransform>();
        // Height is 100 per button: 10 feature buttons, 10 video buttons and the log button give
        // 21, so 2100.
        rt.sizeDelta = new Vector2(rt.sizeDelta.x, totalButton * 100);
        PushType type = PushType.Right;
        if(type==PushType.Right)
        {
            UnityEngine.Debug.LogError("Right");
        }else
        {
            UnityEngine.Debug.LogError("Error");
        }
    }
    void PrintLog(string messgae)
    {
        Debug.LogError(messgae);
    }

    void AddButton(string btnTitle, Action onClick)
    {
        // Counting every call lets Awake set the panel height once all buttons exist.
        totalButton++;
        Button btnTemp = GameObject.Instantiate<Button>(btnTemplate);
        btnTemp.onClick.AddListener(onClick.Invoke);
        Text txtTemp = btnTemp.transform.GetChild(0).GetComponent<Text>();
        txtTemp.text = btnTitle;
        RectTransform rt = btnTemp.GetComponent<RectTransform>();
        btnTemp.gameObject.SetActive(true);
        rt.SetParent(rlButtons);
        // SetParent keeps the world transform by default, so the local scale is reset to one after
        // reparenting.
        rt.localScale = Vector3.one;
    }
    
}
