/*
 * Creates the player at scene start. Awake registers the static Instance, and Start opens the game
 * panel and instantiates playerPre at the transform chosen by getCreatPos. That method walks every
 * PlayerCreat entry, activates the path of the entry matching the current endless point or
 * chapter, deactivates the others, and returns the matching spawn point, or the camera transform
 * when none matches.
 */
using System;
using UnityEngine;

/// <summary>
/// 玩家管理类
/// </summary>
public class PlayerManager : MonoBehaviour
{
    [System.Serializable]
    public class PlayerCreat                                 //创建玩家在场景中的位置
    {
        [CNName("是否是无尽关卡")]
        public bool IsEndless;

        [CNName("路径")]
        public Transform pathBase;

        [CNName("主角生成点")]
        public Transform creatPoint;

        [CNName("关卡ID")]
        public int chapterI;//关卡ID；
          
    }

    public GameObject playerPre;          //角色预制件

    public PlayerCreat[] playerCreats;//所有角色生成路径

    /// <summary>
    /// Set in Awake; if several instances exist, the last one to wake is kept.
    /// </summary>
    public static PlayerManager Instance; //玩家管理类的实例

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        InitPlayer();
    }

    /// <summary>
    /// 玩家的初始化
    /// </summary>
    public void InitPlayer()
    {
        UIManager.mInstance.CloseUI(EnumUIType.PanelLoading);

        UIManager.mInstance.OpenUI(EnumUIType.GamePanel);

        // getCreatPos runs twice here, walking the entries and toggling the paths each time with
        // the same result.
        GameObject.Instantiate(playerPre, getCreatPos().position, getCreatPos().rotation);

    }

    /// <summary>
    /// 获取对应的生成路径
    /// </summary>
    /// <returns></returns>
    public Transform getCreatPos()
    {
        // Fallback when no entry matches the current selection.
        Transform creatPos = CameraManager.instance.cameraTf;

        //判断关卡是否是无尽关卡
        if (DataManager.Instance.IsEndlessPoint)
        {
            for (int i = 0; i < playerCreats.Length; i++)
            {
                // Endless entries are matched against CurSlectEndlessPoint; if several match, all
                // their paths are enabled and the last one gives the spawn point.
                if (playerCreats[i].chapterI == DataManager.Instance.CurSlectEndlessPoint && playerCreats[i].IsEndless)
                {
                    playerCreats[i].pathBase.gameObject.SetActive(true);
                    creatPos = playerCreats[i].creatPoint;
                }
                else
                {
                    playerCreats[i].pathBase.gameObject.SetActive(false);
                }
            }
            
        }
        else
        {
            for (int i = 0; i < playerCreats.Length; i++)
            {
                // Chapter entries match curSelectChapterI and must not be flagged endless.
                if (playerCreats[i].chapterI == DataManager.Instance.curSelectChapterI && !playerCreats[i].IsEndless)
                {
                    playerCreats[i].pathBase.gameObject.SetActive(true);
                    creatPos = playerCreats[i].creatPoint;
                }
                else
                {
                    playerCreats[i].pathBase.gameObject.SetActive(false);
                }
            }
        }
       

        return creatPos;
    }
}
