// Stand-in for Unity's WWW (no Unity here, and no network): every download fails with "no network" after one frame.
using System;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        readonly int frame = Time.frameCount;

        public WWW(string url) { }
        public bool isDone => Time.frameCount > frame;
        public string error => isDone ? "no network" : null;
        public Texture2D texture => null;
        public void Dispose() { }
    }
}
