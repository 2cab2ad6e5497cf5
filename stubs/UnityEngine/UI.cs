// Stand-in for Unity's uGUI (UnityEngine.UI) and Canvas (no Unity here): the components hold the values the game sets; Button raises onClick when clicked,
// a Slider moves over its width when dragged, an InputField ends its edit (onEndEdit) when the keyboard is done (Host.Type).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public bool overrideSorting;
        public int sortingOrder;
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
        public void SetNativeSize() { if (sprite) rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height); }
    }

    public class RawImage : Graphic
    {
        public Texture texture;
        public void SetNativeSize() { if (texture) rectTransform.sizeDelta = new Vector2(texture.width, texture.height); }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Button : MonoBehaviour, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public void OnPointerClick(PointerEventData eventData) { if (isActiveAndEnabled) onClick.Invoke(this); }
    }

    public class Slider : MonoBehaviour, IDragHandler
    {
        [Serializable] public class SliderEvent : UnityEvent { }
        public float minValue, maxValue = 1;
        public SliderEvent onValueChanged = new SliderEvent();
        float m_Value;
        // Set by code or by a drag: kept within min..max; onValueChanged when it changes.
        public float value
        {
            get => m_Value;
            set { float v = Math.Clamp(value, minValue, maxValue); if (v == m_Value) return; m_Value = v; onValueChanged.Invoke(this); }
        }
        // The handle follows the finger: a drag over the slider's whole width moves it from min to max.
        public void OnDrag(PointerEventData eventData) => value += eventData.delta.x / ((RectTransform)transform).sizeDelta.x * (maxValue - minValue);
    }

    public class InputField : MonoBehaviour
    {
        [Serializable] public class SubmitEvent : UnityEvent { }
        public string text = "";
        public SubmitEvent onEndEdit = new SubmitEvent();
    }

    public class GraphicRaycaster : MonoBehaviour { }
}
