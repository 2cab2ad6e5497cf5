// Stand-in only (no Unity here): the device side of Host — taps, the finger's presses and moves, typing and keys, delivered as Unity's EventSystem does, and a text dump of the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static partial class Host
    {
        static GameObject pressed;
        static bool dragging;

        // Tap on a UI object: pointer down, up and click; false if the object is not active.
        public static bool Click(GameObject go)
        {
            if (!go || !go.activeInHierarchy) return false;
            go = Hit(go);
            var d = Data();
            Send<IPointerDownHandler>(go, d, h => h.OnPointerDown(d));
            Send<IPointerUpHandler>(go, d, h => h.OnPointerUp(d));
            Send<IPointerClickHandler>(go, d, h => h.OnPointerClick(d));
            Input.up = true;
            return true;
        }

        // Finger down on a UI object (at a screen point, or where the pointer is) and held (touchCount 1) until Release.
        public static bool Press(GameObject go, Vector2? at = null)
        {
            if (!go || !go.activeInHierarchy) return false;
            if (at != null) Input.pointer = at.Value;
            var d = Data();
            pressed = go = Hit(go);
            dragging = false;
            Input.held = true;
            Send<IPointerDownHandler>(go, d, h => h.OnPointerDown(d));
            Send<IInitializePotentialDragHandler>(go, d, h => h.OnInitializePotentialDrag(d));
            return true;
        }

        // The held finger moves to a screen point (the touch's position): begin drag on its first move, then drag.
        public static void Move(Vector2 to)
        {
            if (!pressed) return;
            var d = Data();
            if (!dragging) Send<IBeginDragHandler>(pressed, d, h => h.OnBeginDrag(d));
            dragging = true;
            d.delta = to - d.position;
            Input.pointer = d.position = to;
            Send<IDragHandler>(pressed, d, h => h.OnDrag(d));
        }

        // Finger up on a UI object: pointer up; a click too if it is the pressed one and the finger did not drag; the end of a drag.
        public static bool Release(GameObject go)
        {
            var from = pressed;
            bool drag = dragging;
            pressed = null;
            dragging = false;
            Input.held = false;
            Input.up = true;
            if (!go || !go.activeInHierarchy) return false;
            go = Hit(go);
            var d = Data();
            Send<IPointerUpHandler>(go, d, h => h.OnPointerUp(d));
            if (go == from && !drag) Send<IPointerClickHandler>(go, d, h => h.OnPointerClick(d));
            if (drag) Send<IEndDragHandler>(from, d, h => h.OnEndDrag(d));
            return true;
        }

        // Press on a UI object at the current pointer position, move by delta, release (no click).
        public static bool Drag(GameObject go, Vector2 delta)
        {
            if (!Press(go)) return false;
            Move(Input.pointer + delta);
            return Release(go);
        }

        // A tap on an input field opens the phone's keyboard: the keyboard's text becomes the field's, and Done ends the edit.
        public static bool Type(GameObject go, string text)
        {
            var f = go ? go.GetComponent<InputField>() : null;
            if (f == null || !f.isActiveAndEnabled || Hit(go) != go) return false;
            f.text = text;
            f.onEndEdit.Invoke(f);
            return true;
        }

        // As the EventSystem's raycast, which stops at the topmost graphic: an active Image stretched over its parent (a mask:
        // a popup's root, a page over its panel, the gun store's "Pass N levels to unlock") takes the tap when it is drawn over
        // the object (a higher canvas sortingOrder, or the same and later in the hierarchy) and its parent's area holds the
        // object (the parent holds it, or is the whole screen: a panel, or an object stretched over one).
        static GameObject Hit(GameObject go)
        {
            GameObject hit = go;
            var top = Order(go.transform);
            foreach (var m in Engine.AllObjects)
                if (m.activeInHierarchy && Stretched(m.transform) && m.GetComponent<Image>() is Image im && im.enabled && !Holds(m.transform, go.transform)
                    && (Holds(m.transform.parent, go.transform) || FullScreen(m.transform.parent)) && Order(m.transform) is var o && Above(o, top))
                {
                    hit = m;
                    top = o;
                }
            return hit;
        }

        static bool Stretched(Transform t) => t is RectTransform r && t.parent != null && r.anchorMin == Vector2.zero && r.anchorMax == new Vector2(1, 1);

        static bool FullScreen(Transform t) => t.parent == null || t.parent.parent == null || Stretched(t) && FullScreen(t.parent);

        static bool Holds(Transform a, Transform t)
        {
            for (; t != null; t = t.parent) if (t == a) return true;
            return false;
        }

        // Draw order: the nearest canvas's sortingOrder, then the root's place and each sibling index down to the object.
        static List<int> Order(Transform t)
        {
            var canvas = t.GetComponentInParent<Canvas>();
            var o = new List<int>();
            for (; t.parent != null; t = t.parent) o.Insert(0, t.GetSiblingIndex());
            o.Insert(0, Engine.Roots().ToList().IndexOf(t.gameObject));
            o.Insert(0, canvas ? canvas.sortingOrder : 0);
            return o;
        }

        static bool Above(List<int> a, List<int> b)
        {
            for (int i = 0; i < a.Count && i < b.Count; i++) if (a[i] != b[i]) return a[i] > b[i];
            return a.Count > b.Count;
        }

        // The key is down during the next frame (GetKey and GetKeyDown), then up.
        public static void Key(KeyCode key) => Input.keys.Add(key);

        static PointerEventData Data() => new PointerEventData { position = Input.pointer };

        // As ExecuteEvents.ExecuteHierarchy: the nearest object upwards with an enabled handler gets it on all its handlers.
        static void Send<T>(GameObject go, PointerEventData d, Action<T> f) where T : class
        {
            for (var t = go.transform; t != null; t = t.parent)
            {
                var hs = t.GetComponents<MonoBehaviour>().Where(c => c is T && c.isActiveAndEnabled).ToArray();
                if (hs.Length == 0) continue;
                foreach (var h in hs)
                    try { f(h as T); } catch (Exception e) { Debug.LogError(e.ToString()); }
                return;
            }
        }

        // Active panels (objects holding a game script named *Panel / Panel*, or opened under UIRoot), their texts, buttons,
        // sliders' values and fields' texts.
        public static string Screen()
        {
            var sb = new StringBuilder();
            foreach (var root in Engine.Roots().Where(g => g.activeSelf).ToList()) Dump(root.transform, sb);
            return sb.ToString();
        }

        static void Dump(Transform t, StringBuilder sb)
        {
            if (!t.gameObject.activeSelf) return;
            var scripts = t.GetComponents<MonoBehaviour>().Where(c => c.GetType().Assembly != typeof(Host).Assembly).ToList();
            var panel = scripts.FirstOrDefault(c => c.GetType().Name.StartsWith("Panel") || c.GetType().Name.EndsWith("Panel"))
                ?? (t.parent != null && t.parent.name == "UIRoot" ? scripts.FirstOrDefault() : null);
            if (panel != null) sb.AppendLine("== " + panel.GetType().Name);
            foreach (var c in t.GetComponents<MonoBehaviour>())
                if (c is Text x && x.enabled && !string.IsNullOrEmpty(x.text)) sb.AppendLine("  \"" + x.text.Replace("\n", "\\n") + "\"");
                else if (c is Button b && b.enabled) sb.AppendLine("  [" + Path(t) + "]");
                else if (c is Slider s && s.enabled) sb.AppendLine("  [" + Path(t) + "] slider " + s.value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                else if (c is InputField f && f.enabled) sb.AppendLine("  [" + Path(t) + "] field \"" + f.text + "\"");
            for (int i = 0; i < t.childCount; i++) Dump(t.GetChild(i), sb);
        }

        static string Path(Transform t) => t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
    }
}
