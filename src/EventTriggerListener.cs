/*
 * Adds a single click callback to a UI object. Get reuses or adds the listener, SetEventHandle
 * stores the handler and its extra arguments, and Unity's pointer-click event calls it with the
 * object and the event data.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 按钮事件监听：点击时调用注册的回调 handle(gameObject, eventData, 参数)
/// </summary>
public class EventTriggerListener : MonoBehaviour, IPointerClickHandler
{
    OnTouchEventHandle onClick;
    object[] clickParams;

    public static EventTriggerListener Get(GameObject go)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null)
        {
            listener = go.AddComponent<EventTriggerListener>();
        }
        return listener;
    }

    public void SetEventHandle(EnumTouchEventType type, OnTouchEventHandle handle, params object[] _params)
    {
        // Only OnClick is kept and other types are ignored. A second registration replaces the
        // first along with its arguments.
        if (type == EnumTouchEventType.OnClick)
        {
            onClick = handle;
            clickParams = _params;
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null)
        {
            onClick(gameObject, eventData, clickParams);
        }
    }
}
