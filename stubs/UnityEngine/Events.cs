// Stand-in for Unity's UnityEngine.Events (no Unity here): UnityAction delegates; UnityEvent with runtime listeners and the view's persistent "Type.Method" calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEvent
    {
        [Serializable] class Call { public string call; public object arg; }
        List<Call> calls = new List<Call>();
        [NonSerialized] List<UnityAction> listeners;

        public void AddListener(UnityAction call) => (listeners ??= new List<UnityAction>()).Add(call);
        public void RemoveListener(UnityAction call) => listeners?.Remove(call);
        public void RemoveAllListeners() => listeners?.Clear();
        internal void AddPersistentCall(string call, object arg) => (calls ??= new List<Call>()).Add(new Call { call = call, arg = arg });

        public void Invoke() => Invoke(null);

        // owner: the component holding the event; persistent targets are looked up from its object upwards.
        internal void Invoke(Component owner)
        {
            if (calls != null) foreach (var c in calls.ToArray()) Run(c, owner);
            if (listeners != null) foreach (var l in listeners.ToArray()) l();
        }

        static void Run(Call c, Component owner)
        {
            int dot = c.call.LastIndexOf('.');
            Type t = dot > 0 ? FindType(c.call.Substring(0, dot)) : null;
            string name = c.call.Substring(dot + 1);
            Object target = null;
            if (t == typeof(GameObject)) target = owner ? owner.gameObject : null;
            else if (t != null)
            {
                for (var tr = owner ? owner.transform : null; tr != null && !target; tr = tr.parent) target = tr.GetComponent(t);
                if (!target) target = Object.FindObjectOfType(t);
            }
            var m = t?.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                .Where(x => x.Name == name && x.GetParameters().Length <= 1)
                .OrderBy(x => x.GetParameters().Length == (c.arg == null ? 0 : 1) ? 0 : 1).FirstOrDefault();
            if (m == null || !target) { Debug.LogError("UnityEvent: no target for " + c.call); return; }
            var ps = m.GetParameters();
            try { m.Invoke(target, ps.Length == 0 ? null : new[] { Arg(c.arg, ps[0].ParameterType) }); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException.ToString()); }
        }

        static object Arg(object a, Type t)
        {
            if (a == null || t.IsInstanceOfType(a)) return a ?? (t.IsValueType ? Activator.CreateInstance(t) : null);
            if (a is not IConvertible) a = a.ToString();
            if (t.IsEnum) return a is string s ? Enum.Parse(t, s) : Enum.ToObject(t, Convert.ToInt64(a));
            return Convert.ChangeType(a, t, CultureInfo.InvariantCulture);
        }

        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        // A type by full or simple name in the loaded assemblies (game types, then engine types).
        internal static Type FindType(string n)
        {
            lock (types)
            {
                if (types.TryGetValue(n, out var t)) return t;
                try { Assembly.Load("Game"); } catch { }
                t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); } })
                    .Where(x => x.FullName == n || x.Name == n)
                    .OrderBy(x => x.FullName == n ? 0 : x.Namespace == null ? 1 : x.Namespace.StartsWith("UnityEngine") ? 2 : 3).FirstOrDefault();
                if (t != null) types[n] = t;
                return t;
            }
        }
    }
}
