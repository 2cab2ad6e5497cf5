/*
 * Sets up a game manager that survives scene loads. On start it prepares the resource pool, swaps
 * the loading panel for the main panel and plays menu music. It also shows short tip messages that
 * float up and then hide themselves.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GameAnalyticsSDK;
using DG.Tweening;

/// <summary>
///游戏管理器 初始数据（移动到商店界面里面区比较好），物体生成等
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    public Camera UICamera;
    public int maxEnemyCount = 0;
    public GameState gamestate;
    public ResourcePool UIPool;

    // 游戏枪的列表
    public GameObject[] playerGunPre;

    //游戏的特效
    public GameObject oilBoxDestroyEffect, bulletHoleEffect, barrelHitEffect, ironHitEffect, bookHitEffect, glassHitEffect, bloodEffect, headbloodEffect, hpAddEffect;

    //提示消息的text
    public Text ShowTips;

    //提示初始位置
    Vector3 tipInitPos = new Vector3(0, 0, -700);

    /// <summary>
    /// 游戏管理类的Awake
    /// </summary>
    void Awake()
    {
        instance = this;

        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// 游戏管理类的数据初始化
    /// </summary>
    void Start()
    {
        ResourcePool.Instance.init();

        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelLoading);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelMain);

        DataManager.Instance.uiPanels.Add(EnumUIType.PanelMain);

        // The menu music index comes from the saved "UIBGM" key. With no saved value PlayerPrefs
        // returns 0, which picks the first clip in ef_UI.
        SoundManager.self.SetPlayBgAC(SoundManager.self.ef_UI[PlayerPrefs.GetInt("UIBGM")]);
    }

    public void ShowAlertTips(string message)
    {
        ShowTips.text = message;
        ShowTips.transform.localPosition = tipInitPos;
        ShowTips.gameObject.SetActive(true);
        // Each call restarts from tipInitPos and rises 200 units over 2 seconds. SetUpdate(true)
        // lets the tween run even while Time.timeScale is 0, and showOver hides the text when it
        // ends.
        ShowTips.transform.DOLocalMoveY(tipInitPos.y + 200, 2f).SetUpdate(true).OnComplete(showOver);
    }

    public void showOver()
    {
        ShowTips.gameObject.SetActive(false);
    }
}
