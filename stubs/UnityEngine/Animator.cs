// Stand-in for Unity's Animator (no Unity here): states from the view with lengths, Play, normalizedTime, and each state's StateMachineBehaviours called on enter, update and exit.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // A view entry: { "name": "Shoot", "length": 0.5, "loop": false, "behaviours": ["AnimatorGunShowShoot"], "next": "Idle" }
    [Serializable]
    public class AnimatorState
    {
        public string name = "";
        public float length = 1;
        public bool loop;
        public string[] behaviours = new string[0];
        public string next = "";
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime, length;
    }

    // A ScriptableObject in Unity; one instance per state per animator.
    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        public AnimatorState[] states = new AnimatorState[0];
        [NonSerialized] Dictionary<AnimatorState, StateMachineBehaviour[]> smbs;
        [NonSerialized] AnimatorState cur;
        [NonSerialized] float time, pendingTime;
        [NonSerialized] string pending;

        // Entering a state takes effect at the animator's next update, as in Unity.
        public void Play(string stateName, int layer, float normalizedTime) { pending = stateName; pendingTime = normalizedTime; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => Info(cur);

        AnimatorState Find(string n) => states.FirstOrDefault(s => s.name == n);
        AnimatorStateInfo Info(AnimatorState s) => s == null ? default : new AnimatorStateInfo { length = s.length, normalizedTime = s.length > 0 ? time / s.length : 1 };

        void Awake() => smbs = states.ToDictionary(s => s, s => s.behaviours.Select(n => (StateMachineBehaviour)Activator.CreateInstance(Engine.FindType(n, typeof(StateMachineBehaviour)))).ToArray());
        void OnDisable() => cur = null; // re-enabled animators restart from the default state

        void Update()
        {
            if (pending != null) { var p = pending; pending = null; Enter(Find(p), pendingTime, p); return; }
            if (cur == null) { if (states.Length > 0) Enter(states[0], 0, null); return; }
            var s = cur;
            time += Time.deltaTime;
            Call(s, 1);
            if (cur == s && pending == null && !s.loop && !string.IsNullOrEmpty(s.next) && time >= s.length) Enter(Find(s.next), 0, s.next);
        }

        void Enter(AnimatorState s, float normalizedTime, string name)
        {
            if (s == null) { Debug.LogWarning("Animator.GotoState: State could not be found: " + name + " on " + this.name); return; }
            if (cur != null) Call(cur, 2);
            cur = s;
            time = normalizedTime * s.length;
            Call(s, 0);
        }

        void Call(AnimatorState s, int what)
        {
            var info = Info(s);
            foreach (var b in smbs[s])
                try
                {
                    if (what == 0) b.OnStateEnter(this, info, 0);
                    else if (what == 1) b.OnStateUpdate(this, info, 0);
                    else b.OnStateExit(this, info, 0);
                }
                catch (Exception e) { Debug.LogError(e.ToString()); }
        }
    }
}
