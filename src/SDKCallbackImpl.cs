using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// SDK回调, 如果游戏有涉及需要使用的方法请在这里实现, 
/// 如果用不上可以不用修改
/// </summary>
public class SDKCallbackImpl : SDKCallback {
    /// <summary>
    /// 实现OnGotServerData接口, 用于接收服务器数据
    /// </summary>
    public void OnGotServerData(string data, List<GRewardItem> items)
    {
        // Server data is only logged; the reward items are not applied.
        Debug.LogError("OnGotServerData:" + data);
    }

    /// <summary>
    /// 实现GmgSdk中UseUIMode接口, 告诉后台需要使用哪个UI界面
    /// </summary>
    public void UseUIMode(int modeId) {
        Debug.LogError("UseUIMode:" + modeId);
    }

    /// <summary>
    /// 实现GetUserData接口, 用于sdk获取游戏中的用户数据
    /// </summary>
    public string GetUserData()
    {
        //物品ID1-10000，金币ID10001-20000,钻石ID20001-30000，
        // Fixed string returned regardless of the player's real holdings.
        return "100_1_5,101_1_3,102_1_1,103_0_0,104_0_0";
    }

    
    /// <summary>
    /// 实现OnMailCountChanged, 用于接收邮箱变化消息
    /// </summary>
    public void OnMailCountChanged(int count) {
        Debug.LogError("onMailCountChanged:" + count);
    }

    /// <summary>
    /// 实现GetGameLevel, 用于获取游戏当前关卡
    /// </summary>
    public int GetGameLevel(bool isMax) {
        // Returns 0 when no DataManager exists yet.
        if (DataManager.Instance)
        {
            if (DataManager.Instance.IsEndlessPoint)
            {
                // Endless stages are reported offset by 1000 to keep them apart from chapter
                // numbers.
                return DataManager.Instance.CurSlectEndlessPoint+1000;
            }
            if (isMax)
            {
                return DataManager.Instance.ChapterMaxNum;
            }
            return DataManager.Instance.curSelectChapterI;
        }
        return 0;
    }

    /// <summary>
    /// 实现获取游戏最高分
    /// </summary>
    public int GetMaxScore() {
        // Constant score, not read from saved data.
        return 111;
    }

    /// <summary>
    /// GPRecognition识别方法需要切换界面，通过该接口执行
    /// </summary>
    public void JumpPage(string data) {
        Debug.LogError("JumpPage(有需求的时候才需要实现该接口):" + data);
    }

    public void ShowTips(string tip)
    {
        Debug.LogError("ShowTips:" + tip);
    }
}
