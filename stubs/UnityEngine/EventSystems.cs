// Stand-in for Unity's UnityEngine.EventSystems (no Unity here): pointer event data, the handler interfaces, and EventTrigger for inspector-wired pointer events.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
        // How far the pointer moved since the last event.
        public Vector2 delta;
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IInitializePotentialDragHandler { void OnInitializePotentialDrag(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }

    // The events the views wire.
    public enum EventTriggerType { PointerDown, PointerUp, BeginDrag, EndDrag }

    // Views: "EventTrigger": { "triggers": [ { "eventID": "PointerDown", "callback": "GamePanel.SetAttack" } ] }
    public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IBeginDragHandler, IEndDragHandler
    {
        [Serializable] public class TriggerEvent : UnityEvent { }
        [Serializable] public class Entry { public EventTriggerType eventID; public TriggerEvent callback = new TriggerEvent(); }
        public List<Entry> triggers = new List<Entry>();

        void Run(EventTriggerType id) { foreach (var e in triggers.ToArray()) if (e.eventID == id) e.callback.Invoke(this); }
        public void OnPointerDown(PointerEventData d) => Run(EventTriggerType.PointerDown);
        public void OnPointerUp(PointerEventData d) => Run(EventTriggerType.PointerUp);
        public void OnBeginDrag(PointerEventData d) => Run(EventTriggerType.BeginDrag);
        public void OnEndDrag(PointerEventData d) => Run(EventTriggerType.EndDrag);
    }
}
