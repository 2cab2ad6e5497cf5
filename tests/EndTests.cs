using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The end of a level (win, relive, lose) and the pause panel, played from the main menu.
public class EndTests
{
    const string W = "WinPanel/BGPanel/";
    static DataManager DM => DataManager.Instance;
    static int Pref(string k) => PlayerPrefs.GetInt(k);
    static bool Open(EnumUIType t) => Play.Panel(t) != null;

    // A save with these values, from the main menu to Play on the level choice (first level or endless).
    static void Level(bool endless = false, params (string key, int value)[] prefs)
    {
        Play.Start();
        foreach (var (k, v) in prefs) PlayerPrefs.SetInt(k, v);
        Play.Start(restart: true);
        Play.Click("PanelMain/startBtn");
        Host.Seconds(3);
        Play.Click("SevenDaySignInPagePanel/backBtn");
        Play.Click("Underframe/FightBtn");
        if (endless) Play.Click("ChoiceLevelPanel/Parts/C1/Tabs/Endless");
        Play.Click("ChoiceLevelPanel/playgameBtn");
        Host.Seconds(4);
        Assert.True(Open(EnumUIType.GamePanel));
    }

    // The game's test key (Q) kills every enemy on the field; the boss comes last.
    static void Win()
    {
        for (int i = 0; i < 40 && !Open(EnumUIType.WinPanel); i++) { Host.Key(KeyCode.Q); Host.Seconds(1); }
        Assert.True(Open(EnumUIType.WinPanel));
        Host.Seconds(3);
    }

    // Standing still until the zombies kill the player.
    static void Die()
    {
        for (int i = 0; i < 60 && !Open(EnumUIType.RelivePanel); i++) Host.Seconds(1);
        Host.Frames(2);
        Assert.True(Player.instance.isDead);
        Assert.True(Open(EnumUIType.RelivePanel));
    }

    static void AssertHub()
    {
        Host.Seconds(4);
        Assert.True(Open(EnumUIType.SelectGunPanel));
        Assert.False(Open(EnumUIType.GamePanel) || Open(EnumUIType.WinPanel) || Open(EnumUIType.LostPanel));
    }

    [Fact]
    public void WinPaysTheBoxesUnlocksTheNextChapterAndReturnsHome()
    {
        Level();
        Win();
        int shown = int.Parse(Play.Text(W + "goldAward"));
        for (int box = 1; box <= 3; box++)
        {
            int gold = DM.GetGoldNum(), diamonds = DM.GetDiamondNum();
            GMGSDK.AdResult = box != 2;
            Play.Click(W + "BoxPanel/BtnBox" + box);
            Host.Key(KeyCode.Escape);
            Host.Frames(2);
            // box 1 free, box 2 needs the ad (refused here), box 3 after the ad, then no more
            if (box == 1 || box == 3) Assert.Contains(DM.GetGoldNum() - gold + 1000 * (DM.GetDiamondNum() - diamonds), new[] { shown, shown + (int)(shown * 0.1f), 2000 });
            else Assert.Equal((gold, diamonds), (DM.GetGoldNum(), DM.GetDiamondNum()));
        }
        int total = DM.GetGoldNum();
        Play.Click(W + "BoxPanel/BtnBox2");
        Assert.Equal(total, DM.GetGoldNum());
        Play.Click(W + "BoxPanel/returnBtn");
        AssertHub();
        Play.Start(restart: true);
        Assert.Equal((1, 0, total), (DM.GetUnclockLevelNum(), DM.GetPassLevelNum(), DM.GetGoldNum()));
    }

    [Fact]
    public void EndlessWinCountsTheEndlessWaveAchievement()
    {
        Level(true, ("EndlessCheckPoint", 9), ("SaveGunI0Level", 4));
        Win();
        Assert.Equal((10, 10, 1), (Pref("Achievement18"), DM.getEndlessPoint(), Pref("Task7")));
        int gold = DM.GetGoldNum();
        Play.Click("WinPanel/EndlesswinP/EndlessBoxP");
        Assert.Equal(gold += 100 + 10 * 30, DM.GetGoldNum());
        Host.Key(KeyCode.Escape);
        Host.Frames(2);
        Play.Click("WinPanel/EndlesswinP/Btn2");
        AssertHub();
        Play.Click("Top/AchievementBtn");
        Play.Click("Top/Ach/U/A18/get");
        Assert.Equal((1, gold), (Pref("AchievementLevel18"), DM.GetGoldNum() - 500));
    }

    [Fact]
    public void DeathOffersReliveForDiamondsOrVideoThenCountsDownToLost()
    {
        Level(prefs: ("DiamondNum", 7));
        Die();
        Play.Click("RelivePanel/payDiamond");
        Assert.False(Player.instance.isDead || Open(EnumUIType.RelivePanel));
        Assert.Equal(2, DM.GetDiamondNum());
        Die();
        Play.Click("RelivePanel/watchVideo");
        Assert.False(Player.instance.isDead || Open(EnumUIType.RelivePanel));
        Assert.Equal(1, Pref("curReliveVideoShowCntConfig"));
        Die();
        Host.Seconds(13);
        Assert.False(Open(EnumUIType.RelivePanel));
        Assert.True(Open(EnumUIType.LostPanel));
        Assert.Equal(3, Pref("Achievement13"));
        Play.Click("LostPanel/returnBtn");
        AssertHub();
        Assert.Equal(0, DM.GetUnclockLevelNum());
        Play.Click("Top/AchievementBtn");
        Play.Click("Top/Ach/U/A13/get");
        Assert.Equal(1, Pref("AchievementLevel13"));
    }

    [Fact]
    public void ReliveRefusedAfterTheDailyVideosAndWithoutDiamonds()
    {
        Level();
        for (int i = 0; i < 3; i++) { Die(); Play.Click("RelivePanel/watchVideo"); }
        Die();
        Play.Click("RelivePanel/watchVideo");
        Assert.True(Open(EnumUIType.TextPanel));
        Assert.True(Player.instance.isDead);
        Play.Click("RelivePanel/payDiamond");
        Assert.True(Open(EnumUIType.GoldLackPagePanel));
        Assert.True(Player.instance.isDead);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void PauseSetsAimSpeedResumesRestartsAndReturnsHome()
    {
        Level();
        Play.Click("GamePanel/PauseBtn");
        Assert.Equal(0, Time.timeScale);
        Play.Find("GamePanel/PausePanel/curSlider").GetComponent<Slider>().value = 1;
        Host.Frames(2);
        Assert.Equal(4.5f, GamePanel.instance.crossStarMoveSpeed);
        Play.Click("GamePanel/PausePanel/BtnBack");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Play.Find("GamePanel/PausePanel").activeSelf);
        Play.Click("GamePanel/PauseBtn");
        Play.Click("GamePanel/PausePanel/BtnRestart");
        Host.Seconds(4);
        Assert.Equal((GameState.GameRun, 1f), (GameManager.instance.gamestate, Time.timeScale));
        Play.Click("GamePanel/PauseBtn");
        Play.Click("GamePanel/PausePanel/BtnReturn");
        AssertHub();
        Assert.Equal(1f, PlayerPrefs.GetFloat("crossStarMoveSpeed"));
    }
}
