using UnityEngine;

/// <summary>
/// 关卡信息（LevelManager.levelInfors / endlessInfo 的元素）：关卡的战斗背景音乐
/// </summary>
[System.Serializable]
public class LevelInfor
{
    public AudioClip level_bgfight;
}
