/*
 * Keeps at most one live GameObject per EnumUIType under a persistent UIRoot. OpenUI creates a
 * panel from Resources on demand or brings an open one to the front. CloseUI forgets and destroys
 * it, and GetUIObject is the shared lookup. UIRoot also carries BackKey, which runs the newest
 * handler in PanelAction on Escape.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// UI管理器：每种 EnumUIType 一个界面，第一次 OpenUI 时由 Resources/UIPrefab/类型名 生成，
/// 挂在切换场景不销毁的 UIRoot 下；CloseUI 销毁界面，下次 OpenUI 重新生成（界面在 Awake/Start 里初始化）。
/// PanelAction 是返回键的处理栈。
/// </summary>
public class UIManager : Singleton<UIManager>
{
    // 各界面注册的返回处理，返回键（Android 的 Escape）调用最后一个
    public List<System.Action> PanelAction = new List<System.Action>();

    /// <summary>
    /// There is one entry per type, and an entry whose object was destroyed reads as closed through
    /// GetUIObject.
    /// </summary>
    Dictionary<EnumUIType, GameObject> uiObjects = new Dictionary<EnumUIType, GameObject>();
    Transform uiRoot;

    // 关卡中的游戏界面
    public GamePanel panelGame
    {
        get { return GamePanel.instance; }
    }

    public void OpenUI(EnumUIType uiType)
    {
        GameObject ui = GetUIObject(uiType);
        if (ui == null)
        {
            if (uiRoot == null)
            {
                // UIRoot is created when the first panel opens and kept across scene loads, so
                // panels survive level changes.
                uiRoot = new GameObject("UIRoot").transform;
                uiRoot.gameObject.AddComponent<BackKey>();
                Object.DontDestroyOnLoad(uiRoot.gameObject);
            }
            // 名字保留 "(Clone)"：代码按 "Top(Clone)"、"PanelLoading(Clone)" 查找界面
            ui = Object.Instantiate(Resources.Load<GameObject>("UIPrefab/" + uiType), uiRoot);
            uiObjects[uiType] = ui;
        }
        // Opening a panel that is already open only brings it to the front and activates it.
        ui.transform.SetAsLastSibling();
        ui.SetActive(true);
    }

    public void CloseUI(EnumUIType uiType)
    {
        GameObject ui = GetUIObject(uiType);
        if (ui != null)
        {
            // The entry is removed before Destroy, so an OpenUI in the same frame creates a fresh
            // copy instead of returning the dying one.
            uiObjects.Remove(uiType);
            // 先隐藏：OnDisable 此刻运行，其余界面还是调用者留下的样子（Destroy 到帧末才执行）
            ui.SetActive(false);
            Object.Destroy(ui);
        }
    }

    /// <summary>
    /// 打开着的界面，没有打开或已关闭返回 null
    /// </summary>
    public GameObject GetUIObject(EnumUIType uiType)
    {
        GameObject ui;
        // Unity's overloaded null check makes an object destroyed by other code count as closed.
        if (uiObjects.TryGetValue(uiType, out ui) && ui != null)
        {
            return ui;
        }
        return null;
    }

    /// <summary>
    /// 返回键：调用最后注册的返回处理
    /// </summary>
    class BackKey : MonoBehaviour
    {
        void Update()
        {
            List<System.Action> actions = Singleton<UIManager>.mInstance.PanelAction;
            // Only the top handler runs, and it is not popped here, so it runs again on the next
            // press unless it removes itself.
            if (Input.GetKeyDown(KeyCode.Escape) && actions.Count > 0)
            {
                actions[actions.Count - 1]();
            }
        }
    }
}
