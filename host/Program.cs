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
            if (!Run(a)) Console.WriteLine("? commands: click|press|release PATH, drag PATH DX DY, type PATH TEXT, aim X Y, key NAME, wait N | wait Ns, screen");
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
            case "aim":
                if (a.Length < 3 || GamePanel.instance == null || !GamePanel.instance.isActiveAndEnabled) return false;
                Aim(new Vector2(float.Parse(a[1]), float.Parse(a[2])));
                break;
            case "click": case "press": case "release": case "drag": case "type":
                GameObject go = a.Length < 2 ? null : Find(a[1]);
                if (go == null) { Console.WriteLine("no active object " + (a.Length < 2 ? "" : a[1])); return true; }
                if (a[0] == "click") UnityEngine.Host.Click(go);
                else if (a[0] == "press") UnityEngine.Host.Press(go);
                else if (a[0] == "release") UnityEngine.Host.Release(go);
                else if (a[0] == "type") { if (!UnityEngine.Host.Type(go, string.Join(' ', a.Skip(2)))) Console.WriteLine("no input field to type into at " + a[1]); }
                else if (a.Length < 4) return false;
                else UnityEngine.Host.Drag(go, new Vector2(float.Parse(a[2]), float.Parse(a[3])));
                break;
            default:
                return false;
        }
        UnityEngine.Host.Frames(2);
        return true;
    }

    // An object by its full path, or the active object whose path ends with it ("(Clone)" may be left out).
    static GameObject Find(string path)
    {
        GameObject go = UnityEngine.Host.Find(path);
        if (go != null) return go;
        foreach (GameObject o in Engine.AllObjects)
            if (o.activeInHierarchy && ("/" + PathOf(o.transform)).Replace("(Clone)", "").EndsWith("/" + path.Replace("(Clone)", ""))) return o;
        return null;
    }

    static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;

    static string Screen() => UnityEngine.Host.Quit ? "(the game has quit)" : UnityEngine.Host.Screen() + Level();

    // As a finger on the level's slide area, in the part of the screen where it reads touches (the left 60%): once the
    // crosshair speed has ramped up, strokes that move the crosshair to the screen point.
    static void Aim(Vector2 goal)
    {
        for (int i = 0; i < 30 && GamePanel.instance.isAddcrossStarMoveSpeed; i++) UnityEngine.Host.Frames(1);
        GameObject s = GamePanel.instance.slideEventTrigger.gameObject;
        for (int i = 0; i < 4; i++)
        {
            Vector2 d = (goal - CameraManager.instance.curCrossPoint) * (0.75f / GamePanel.instance.crossStarMoveSpeed);
            UnityEngine.Host.Press(s, Finger(new Vector2(383, 360) - d * 0.5f));
            UnityEngine.Host.Move(Finger(new Vector2(383, 360) + d * 0.5f));
            UnityEngine.Host.Release(s);
        }
    }

    static Vector2 Finger(Vector2 p) => new Vector2(Math.Clamp(p.x, 0, 767), Math.Clamp(p.y, 0, 719));

    // In a level: the crosshair, the player's life and ammo, and the head of each live enemy, in screen
    // pixels (1280x720, y up).
    static string Level()
    {
        if (GamePanel.instance == null || !GamePanel.instance.isActiveAndEnabled || Player.instance == null) return "";
        Camera cam = CameraManager.instance.cameraTf.GetComponent<Camera>();
        Vector2 c = CameraManager.instance.curCrossPoint;
        string s = $"crosshair {c.x:0},{c.y:0}  hp {Player.instance.curHp}/{Player.instance.HP}  ammo {CameraManager.instance.playerGun.curBulletNum}\n";
        foreach (Enemy e in LevelManager.instance.LevelEnemys)
        {
            Vector3 p = cam.WorldToScreenPoint(e.GetComponent<getZombieHead>().zombiesHead.transform.position);
            s += $"enemy {e.name} {p.x:0},{p.y:0} hp {e.curHp}" + (e.curShieldNum > 0 ? $" shield {e.curShieldNum}\n" : "\n");
        }
        return s;
    }
}
