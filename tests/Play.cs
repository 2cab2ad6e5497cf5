using UnityEngine;
using Xunit;

// Drives the game as the host does: a fresh world and save per test, frames, the device's input.
public static class Play
{
    public static string Dir;

    // A new player whose save is past the tutorial (or a fresh save when tutorial is true), or the
    // same save again when restart is true, from the boot scene to the main menu.
    public static void Start(bool restart = false, bool tutorial = false)
    {
        if (!restart || Dir == null) Dir = Directory.CreateTempSubdirectory("game").FullName;
        Host.Init(Path.Combine(AppContext.BaseDirectory, "Resources"), Dir);
        if (!restart && !tutorial) PlayerPrefs.SetInt("teacherStep", 100);
        UnityEngine.Random.InitState(0); // the same draws in every run of the tests
        Singleton<UIManager>.mInstance.PanelAction.Clear();
        GMGSDK.AdResult = true;
        GMGSDK.ChargeResultForTest = false;
        GMGSDK.Promotions.Clear();
        Host.LoadScene("Boot");
        Host.Seconds(5);
    }

    // A panel's object by its path without the "(Clone)" of the panel's name, e.g. "PanelMain/shareBtn".
    public static GameObject Find(string path)
    {
        int i = (path + "/").IndexOf('/');
        return Host.Find("UIRoot/" + path.Substring(0, i) + "(Clone)" + path.Substring(i));
    }

    public static GameObject Panel(EnumUIType type)
    {
        GameObject go = Singleton<UIManager>.mInstance.GetUIObject(type);
        return go != null && go.activeInHierarchy ? go : null;
    }

    public static void Click(string path)
    {
        GameObject go = Find(path);
        Assert.True(go != null && go.activeInHierarchy, "no active " + path);
        Host.Click(go);
        Host.Frames(2);
    }

    // The hub opens the seven-day sign-in over itself on each showing until the player signs in that day, and once a launch,
    // when the sign-in is closed, the VIP offer; a player closes them.
    public static void CloseHubPopups()
    {
        Host.Seconds(0.5f);
        if (Panel(EnumUIType.SevenDaySignInPagePanel) != null) Click("SevenDaySignInPagePanel/backBtn");
        Host.Seconds(0.5f);
        if (Find("SelectGunPanel/VIPPanel") is GameObject vip && vip.activeInHierarchy) Click("SelectGunPanel/VIPPanel/exitBtn");
    }

    // What the game logs (to standard error) while f runs.
    public static string Log(System.Action f)
    {
        var log = new StringWriter();
        var err = Console.Error;
        Console.SetError(log);
        try { f(); } finally { Console.SetError(err); }
        return log.ToString();
    }

    public static string Text(string path) => Find(path).GetComponent<UnityEngine.UI.Text>().text;
}
