// Stand-in for Unity's coroutine types (no Unity here): Coroutine, the yield instructions and AsyncOperation; Engine resumes them in the player loop (WWW too).
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal int frame;
        internal float until;
        internal bool done;
    }

    // Scaled time: it stalls while Time.timeScale is 0.
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitForEndOfFrame { }

    // A scene load: progress reaches 0.9 over a few frames, then the scene activates once allowSceneActivation is set.
    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
        internal string scene;
    }
}
