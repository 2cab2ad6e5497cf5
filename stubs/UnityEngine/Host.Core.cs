// Stand-in only (no Unity here): the engine side of Host — reset the world, load a scene, run frames, find objects by path.
using System.Linq;

namespace UnityEngine
{
    public static partial class Host
    {
        // Set by Application.Quit.
        public static bool Quit;

        // Destroys everything (no messages) and resets time, scenes, Resources, PlayerPrefs, and input (Random keeps its launch's seed).
        public static void Init(string resourcesDir, string persistentDataPath) => Engine.Init(resourcesDir, persistentDataPath);
        // As SceneManager.LoadScene between frames: at once.
        public static void LoadScene(string name) => Engine.LoadScene(name);
        public static void Frames(int n) { for (int i = 0; i < n; i++) Engine.Frame(); }
        public static void Seconds(float s) => Frames((int)System.Math.Ceiling(s / Engine.Step - 1e-3));

        // A live object by full path "Root/Child/Grandchild", inactive ones included.
        public static GameObject Find(string path)
        {
            var parts = path.Split('/', 2);
            foreach (var r in Engine.Roots().Where(r => r.name == parts[0]))
            {
                if (parts.Length == 1) return r;
                var t = r.transform.Find(parts[1]);
                if (t != null) return t.gameObject;
            }
            return null;
        }
    }
}
