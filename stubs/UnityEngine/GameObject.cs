// Stand-in for Unity's GameObject (no Unity here): components, active/inactive hierarchy, layer, Find.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool live, keep, active = true;
        /// <summary>
        /// layer accepts any int here, while Unity rejects values outside 0 to 31 with an error.
        /// </summary>
        public int layer;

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
            Attach(c);
            if (live) { Engine.comps.Add(c); Engine.Wake(c); }
            return c;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        // An active object by name (the game passes no paths).
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }
}
