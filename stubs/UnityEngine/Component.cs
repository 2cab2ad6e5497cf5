// Stand-in for Unity's Component, Behaviour and MonoBehaviour (no Unity here): the component side of the object model; messages are sent by Engine.
using System.Collections;
using System.Linq;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started, enableSent;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }

        public Component GetComponent(System.Type type) => go.GetComponent(type);
        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponents<T>() => go.components.Where(c => !c.destroyed).OfType<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            Engine.Subtree(go).Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.transform.GetComponents<T>()).ToArray();
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
                if (t.gameObject.activeInHierarchy && t.GetComponent(typeof(T)) is T c) return c;
            return default;
        }
    }

    public class Behaviour : Component
    {
        bool on = true;
        // OnEnable/OnDisable when the object is active; coroutines keep running while only the component is disabled.
        public bool enabled
        {
            get => on;
            set { if (on == value) return; on = value; if (go.live && go.activeInHierarchy) { if (value) Engine.Wake(this); else Engine.Sleep(this, false); } }
        }
        public bool isActiveAndEnabled => on && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        // Runs to the first yield at once; then Engine resumes it each frame.
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public static void print(object message) => Debug.Log(message);
    }
}
