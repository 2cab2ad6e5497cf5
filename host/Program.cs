// The start: does the host's part of Unity for the game's scripts. It loads the boot scene, runs
// frames, delivers the device's input typed on stdin and prints the screen after each line.
using UnityEngine;

static class Program
{
    static int Main()
    {
        string dir = AppContext.BaseDirectory;
        UnityEngine.Host.Init(Path.Combine(dir, "Resources"), Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? Path.Combine(dir, "save"));
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(LoadMain).TypeHandle);
        UnityEngine.Host.LoadScene("Boot");
        UnityEngine.Host.Seconds(5);
        Console.WriteLine(Screen());
        string line;
        while (!UnityEngine.Host.Quit && (line = Console.ReadLine()) != null)
        {
            string[] a = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (a.Length == 0 || a[0].StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            if (!Run(a)) Console.WriteLine("? commands: click|press|release PATH, drag PATH DX DY, key NAME, wait N | wait Ns, screen");
            else Console.WriteLine(Screen());
        }
        return 0;
    }

    static bool Run(string[] a)
    {
        switch (a[0])
        {
            case "wait":
                if (a.Length < 2) return false;
                if (a[1].EndsWith("s")) UnityEngine.Host.Seconds(float.Parse(a[1].TrimEnd('s')));
                else UnityEngine.Host.Frames(int.Parse(a[1]));
                return true;
            case "key":
                if (a.Length < 2 || !Enum.TryParse(a[1], true, out KeyCode key)) return false;
                UnityEngine.Host.Key(key);
                break;
            case "screen":
                return true;
            case "click": case "press": case "release": case "drag":
                GameObject go = a.Length < 2 ? null : Find(a[1]);
                if (go == null) { Console.WriteLine("no active object " + (a.Length < 2 ? "" : a[1])); return true; }
                if (a[0] == "click") UnityEngine.Host.Click(go);
                else if (a[0] == "press") UnityEngine.Host.Press(go);
                else if (a[0] == "release") UnityEngine.Host.Release(go);
                else if (a.Length < 4) return false;
                else UnityEngine.Host.Drag(go, new Vector2(float.Parse(a[2]), float.Parse(a[3])));
                break;
            default:
                return false;
        }
        UnityEngine.Host.Frames(2);
        return true;
    }

    // An object by its full path, or the active object whose path ends with it.
    static GameObject Find(string path)
    {
        GameObject go = UnityEngine.Host.Find(path);
        if (go != null) return go;
        foreach (GameObject o in Engine.AllObjects)
            if (o.activeInHierarchy && ("/" + PathOf(o.transform)).EndsWith("/" + path)) return o;
        return null;
    }

    static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;

    static string Screen() => UnityEngine.Host.Quit ? "(the game has quit)" : UnityEngine.Host.Screen();
}
