// Stand-in for Unity's WWW (no Unity here, and no network): after one frame a file:// image that exists is a blank texture; anything else fails with "no network".
using System;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        readonly int frame = Time.frameCount;

        readonly bool local;

        public WWW(string url) { local = url != null && url.StartsWith("file://") && System.IO.File.Exists(url.Substring(7)); }
        public bool isDone => Time.frameCount > frame;
        public string error => isDone && !local ? "no network" : null;
        public Texture2D texture => isDone && local ? new Texture2D() : null;
        public void Dispose() { }
    }
}
