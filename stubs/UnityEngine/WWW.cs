// Stand-in for Unity's WWW (no Unity here, and no network): after one frame a file:// image that exists is a blank texture of the
// image's size (read from its PNG or JPEG header; other data gives Unity's 8x8 "?" texture); anything else fails with "no network".
using System;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        readonly int frame = Time.frameCount;

        readonly bool local;
        readonly string path;

        public WWW(string url) { local = url != null && url.StartsWith("file://") && System.IO.File.Exists(path = url.Substring(7)); }
        public bool isDone => Time.frameCount > frame;
        public string error => isDone && !local ? "no network" : null;
        public Texture2D texture => isDone && local ? Image(System.IO.File.ReadAllBytes(path)) : null;
        public void Dispose() { }

        static Texture2D Image(byte[] b)
        {
            var t = new Texture2D { width = 8, height = 8 };
            if (b.Length >= 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
            {
                t.width = b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19];
                t.height = b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23];
            }
            else if (b.Length > 3 && b[0] == 0xFF && b[1] == 0xD8)
                // JPEG segments: FF, marker, 2-byte length; a start-of-frame (C0-CF but C4, C8, CC) holds height, then width.
                for (int i = 2; i + 8 < b.Length && b[i] == 0xFF; i += 2 + (b[i + 2] << 8 | b[i + 3]))
                    if (b[i + 1] >= 0xC0 && b[i + 1] <= 0xCF && b[i + 1] != 0xC4 && b[i + 1] != 0xC8 && b[i + 1] != 0xCC)
                    {
                        t.height = b[i + 5] << 8 | b[i + 6];
                        t.width = b[i + 7] << 8 | b[i + 8];
                        break;
                    }
            return t;
        }
    }
}
