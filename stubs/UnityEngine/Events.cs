// Stand-in for Unity's UnityEngine.Events (no Unity here): UnityAction; UnityEvent with runtime listeners and the view's persistent "Type.Method" calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        [Serializable] class Call { public string call; public object arg; }
        List<Call> calls = new List<Call>();
        [NonSerialized] List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);
        internal void AddPersistentCall(string call, object arg) => calls.Add(new Call { call = call, arg = arg });

        // owner: the component holding the event; persistent targets are looked up from its object upwards.
        internal void Invoke(Component owner)
        {
            foreach (var c in calls.ToArray()) Run(c, owner);
            foreach (var l in listeners.ToArray()) l();
        }

        // The method with the call's argument (an enum given by name), if any.
        static void Run(Call c, Component owner)
        {
            int dot = c.call.LastIndexOf('.');
            var t = Engine.FindType(c.call.Substring(0, dot), typeof(Component));
            Object target = null;
            for (var tr = owner?.transform; t != null && tr != null && !target; tr = tr.parent) target = tr.GetComponent(t);
            if (!target && t != null) target = Object.FindObjectOfType(t);
            var m = t?.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                .FirstOrDefault(x => x.Name == c.call.Substring(dot + 1) && x.GetParameters().Length == (c.arg == null ? 0 : 1));
            if (m == null || !target) { Debug.LogError("UnityEvent: no target for " + c.call); return; }
            var pt = c.arg == null ? null : m.GetParameters()[0].ParameterType;
            try { m.Invoke(target, pt == null ? null : new[] { pt.IsEnum && c.arg is string s ? Enum.Parse(pt, s) : c.arg }); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException.ToString()); }
        }
    }
}
