// Stand-in for Unity's UnityEngine.EventSystems (no Unity here): pointer event data, the handler interfaces, and EventTrigger for inspector-wired pointer events.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position, delta, pressPosition;
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IInitializePotentialDragHandler : IEventSystemHandler { void OnInitializePotentialDrag(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public enum EventTriggerType { PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick, Drag, Drop, Scroll, UpdateSelected, Select, Deselect, Move, InitializePotentialDrag, BeginDrag, EndDrag, Submit, Cancel }

    // Views: "EventTrigger": { "triggers": [ { "eventID": "PointerDown", "callback": "GamePanel.SetAttack" } ] }
    public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler,
        IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        [Serializable] public class TriggerEvent : UnityEvent { }
        [Serializable] public class Entry { public EventTriggerType eventID; public TriggerEvent callback = new TriggerEvent(); }
        public List<Entry> triggers = new List<Entry>();

        void Run(EventTriggerType id) { foreach (var e in triggers.ToArray()) if (e.eventID == id) e.callback.Invoke(this); }
        public void OnPointerDown(PointerEventData d) => Run(EventTriggerType.PointerDown);
        public void OnPointerUp(PointerEventData d) => Run(EventTriggerType.PointerUp);
        public void OnPointerClick(PointerEventData d) => Run(EventTriggerType.PointerClick);
        public void OnInitializePotentialDrag(PointerEventData d) => Run(EventTriggerType.InitializePotentialDrag);
        public void OnBeginDrag(PointerEventData d) => Run(EventTriggerType.BeginDrag);
        public void OnDrag(PointerEventData d) => Run(EventTriggerType.Drag);
        public void OnEndDrag(PointerEventData d) => Run(EventTriggerType.EndDrag);
    }
}
