// Stand-in only (no Unity here): the device side of Host — clicks, presses, drags and keys, delivered as Unity's EventSystem does, and a text dump of the screen.
using System;
using System.Linq;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static partial class Host
    {
        static GameObject pressed;

        // Tap on a UI object: pointer down, up and click; false if the object is not active.
        public static bool Click(GameObject go)
        {
            if (!go || !go.activeInHierarchy) return false;
            var d = Data();
            Send<IPointerDownHandler>(go, d, h => h.OnPointerDown(d));
            Send<IPointerUpHandler>(go, d, h => h.OnPointerUp(d));
            Send<IPointerClickHandler>(go, d, h => h.OnPointerClick(d));
            Input.up = true;
            return true;
        }

        // Finger down on a UI object and held (touchCount 1) until Release.
        public static bool Press(GameObject go)
        {
            if (!go || !go.activeInHierarchy) return false;
            var d = Data();
            pressed = go;
            Input.held = true;
            Send<IPointerDownHandler>(go, d, h => h.OnPointerDown(d));
            Send<IInitializePotentialDragHandler>(go, d, h => h.OnInitializePotentialDrag(d));
            return true;
        }

        // Finger up on a UI object; a click too if it is the pressed one.
        public static bool Release(GameObject go)
        {
            bool click = go == pressed;
            pressed = null;
            Input.held = false;
            Input.up = true;
            if (!go || !go.activeInHierarchy) return false;
            var d = Data();
            Send<IPointerUpHandler>(go, d, h => h.OnPointerUp(d));
            if (click) Send<IPointerClickHandler>(go, d, h => h.OnPointerClick(d));
            return true;
        }

        // Press on a UI object at the current pointer position, move by delta, release (no click).
        public static bool Drag(GameObject go, Vector2 delta)
        {
            if (!Press(go)) return false;
            var d = Data();
            Send<IBeginDragHandler>(go, d, h => h.OnBeginDrag(d));
            Input.pointer = d.position += delta;
            Send<IDragHandler>(go, d, h => h.OnDrag(d));
            Send<IEndDragHandler>(go, d, h => h.OnEndDrag(d));
            pressed = null;
            return Release(go);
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

        // Active panels (objects holding a game script named *Panel / Panel*), their texts and buttons.
        public static string Screen()
        {
            var sb = new StringBuilder();
            foreach (var root in Engine.Roots().Where(g => g.activeSelf).ToList()) Dump(root.transform, sb);
            return sb.ToString();
        }

        static void Dump(Transform t, StringBuilder sb)
        {
            if (!t.gameObject.activeSelf) return;
            foreach (var c in t.GetComponents<MonoBehaviour>())
            {
                string n = c.GetType().Name;
                if (c.GetType().Assembly != typeof(Host).Assembly && (n.StartsWith("Panel") || n.EndsWith("Panel"))) sb.AppendLine("== " + n);
                else if (c is Text x && x.enabled && !string.IsNullOrEmpty(x.text)) sb.AppendLine("  \"" + x.text.Replace("\n", "\\n") + "\"");
                else if (c is Button b && b.enabled) sb.AppendLine("  [" + Path(t) + "]");
            }
            for (int i = 0; i < t.childCount; i++) Dump(t.GetChild(i), sb);
        }

        static string Path(Transform t) => t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
    }
}
