// Stand-in for Unity's WWW (no Unity here, and no network): http(s) downloads fail with "no network" after one frame; file:// urls are read from disk.
using System;
using System.IO;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        public readonly string url;
        readonly int frame = Time.frameCount;
        readonly byte[] data;
        readonly string err;

        public WWW(string url)
        {
            this.url = url;
            if (url != null && url.StartsWith("file://"))
                try { data = File.ReadAllBytes(new Uri(url).LocalPath); } catch (Exception e) { err = e.Message; }
            else err = "no network";
        }

        public bool isDone => Time.frameCount > frame;
        public override bool keepWaiting => !isDone;
        public string error => isDone ? err : null;
        byte[] bytes => isDone ? data : null;
        // PNG files give their size; other data a default-sized texture.
        public Texture2D texture => bytes == null ? null : bytes.Length > 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G'
            ? new Texture2D(bytes[16] << 24 | bytes[17] << 16 | bytes[18] << 8 | bytes[19], bytes[20] << 24 | bytes[21] << 16 | bytes[22] << 8 | bytes[23]) : new Texture2D();
        public void Dispose() { }
    }
}
