// Stand-in only (no Unity here): the engine side of Host — reset the world, load a scene, run frames, find objects by path.
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static partial class Host
    {
        // Set by Application.Quit.
        public static bool Quit;

        // Destroys everything (no messages) and resets time, scenes, Resources, PlayerPrefs, input and the random seed.
        public static void Init(string resourcesDir, string persistentDataPath) => Engine.Init(resourcesDir, persistentDataPath);
        public static void LoadScene(string name) => SceneManager.LoadScene(name);
        public static void Frame() => Engine.Frame();
        public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }
        public static void Seconds(float s) { for (int i = 0, n = (int)System.Math.Ceiling(s / Engine.Step - 1e-3); i < n; i++) Frame(); }

        // A live object by full path "Root/Child/Grandchild", inactive ones included.
        public static GameObject Find(string path)
        {
            var parts = path.Split('/', 2);
            foreach (var r in Engine.Roots().Where(r => r.name == parts[0]).ToList())
            {
                if (parts.Length == 1) return r;
                var t = r.transform.Find(parts[1]);
                if (t != null) return t.gameObject;
            }
            return null;
        }
    }
}
