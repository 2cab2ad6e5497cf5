// Stand-in for Unity's GameObject (no Unity here): components, active/inactive hierarchy, layer, tag, Find.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool live, keep, active = true;
        public int layer;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false, true) { }
        internal GameObject(string name, bool rect, bool live)
        {
            this.name = name;
            Attach(rect ? new RectTransform() : new Transform());
            this.live = live;
            if (live) Engine.Register(this);
        }

        internal void Attach(Component c) { c.go = this; components.Add(c); }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (live && was != activeInHierarchy) Engine.HierarchyChanged(this, !was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            if (Engine.IsUI(type) && !(transform is RectTransform)) transform.ToRect();
            Attach(c);
            if (live) { Engine.comps.Add(c); Engine.Wake(c); }
            return c;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            Engine.Subtree(this).Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
                if (t.gameObject.activeInHierarchy && t.gameObject.GetComponent(typeof(T)) is T c) return c;
            return default;
        }

        // An active object by name, or by path from a root ("A/B").
        public static GameObject Find(string name)
        {
            if (!name.Contains('/')) return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
            var g = Host.Find(name.TrimStart('/'));
            return g && g.activeInHierarchy ? g : null;
        }
    }
}
