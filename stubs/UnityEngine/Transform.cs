// Stand-in for Unity's Transform and RectTransform (no Unity here): parent/children, local values, world values composed through the parents.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Vector3 lp, ls = Vector3.one;
        internal Quaternion lr = Quaternion.identity;
        internal Transform p;
        internal readonly List<Transform> kids = new List<Transform>();

        public Transform parent { get => p; set => SetParent(value); }
        public void SetParent(Transform parent) => SetParent(parent, true);
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == p) return;
            Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
            bool was = gameObject.activeInHierarchy;
            SetRaw(parent);
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                var ps = p ? p.lossyScale : Vector3.one;
                ls = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            if (gameObject.live && was != gameObject.activeInHierarchy) Engine.HierarchyChanged(gameObject, !was);
        }
        internal void SetRaw(Transform parent) { p?.kids.Remove(this); p = parent; parent?.kids.Add(this); }
        static float Div(float a, float b) => b == 0 ? 0 : a / b;

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Quaternion localRotation { get => lr; set => lr = value; }
        public Vector3 localScale { get => ls; set => ls = value; }
        public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }
        public Vector3 position { get => p ? p.TransformPoint(lp) : lp; set => lp = p ? p.InverseTransformPoint(value) : value; }
        public Quaternion rotation { get => p ? p.rotation * lr : lr; set => lr = p ? Quaternion.Inverse(p.rotation) * value : value; }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => p ? Vector3.Scale(p.lossyScale, ls) : ls;

        public Vector3 TransformPoint(Vector3 v) { var l = lp + lr * Vector3.Scale(ls, v); return p ? p.TransformPoint(l) : l; }
        public Vector3 InverseTransformPoint(Vector3 v)
        {
            if (p) v = p.InverseTransformPoint(v);
            var d = Quaternion.Inverse(lr) * (v - lp);
            return new Vector3(Div(d.x, ls.x), Div(d.y, ls.y), Div(d.z, ls.z));
        }
        public Vector3 TransformDirection(Vector3 d) => rotation * d;
        public void Translate(Vector3 t) => position += rotation * t;
        public void Rotate(Vector3 euler, Space relativeTo = Space.Self)
        {
            var q = Quaternion.Euler(euler);
            if (relativeTo == Space.Self) lr = lr * q; else rotation = q * rotation;
        }
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
        public void LookAt(Vector3 worldPosition) { var d = worldPosition - position; if (d != Vector3.zero) rotation = Quaternion.LookRotation(d); }

        public int childCount => kids.Count;
        public int GetChildCount() => kids.Count;
        public Transform GetChild(int index) => kids[index];
        public Transform root => p ? p.root : this;
        // A child by name or path ("a/b"), inactive ones included.
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/')) if ((t = t.kids.FirstOrDefault(k => k.name == part)) == null) return null;
            return t;
        }
        public int GetSiblingIndex() => p ? p.kids.IndexOf(this) : 0;
        public void SetSiblingIndex(int index) { if (p) { p.kids.Remove(this); p.kids.Insert(System.Math.Clamp(index, 0, p.kids.Count), this); } }
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
        public IEnumerator GetEnumerator() => kids.ToArray().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        // Where the rect's corners sit in its parent's rect (0..1); min 0,0 and max 1,1 stretch it over the whole parent.
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchoredPosition { get => lp; set => lp = new Vector3(value.x, value.y, lp.z); }
    }
}
