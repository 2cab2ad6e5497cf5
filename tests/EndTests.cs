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
        LevelTests.StartLevel(endless ? "Endless" : null, prefs);
        Assert.True(Open(EnumUIType.GamePanel));
    }

    // The game's test key (Q) kills every enemy on the field; the boss comes last.
    internal static void Win()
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
        Play.CloseHubPopups();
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
            // a failed extra-box ad shows an alert that goes
            if (box == 2) { Play.Click(W + "BoxPanel/OpenAnotherbox"); Assert.Contains("\"The network environment is not good, please try again later.\"", Host.Screen()); }
            Play.Click(W + "BoxPanel/BtnBox" + box);
            Host.Key(KeyCode.Escape);
            Host.Frames(2);
            // box 1 free, box 2 needs the ad (refused here), box 3 after the ad, then no more
            if (box == 1 || box == 3) Assert.Contains(DM.GetGoldNum() - gold + 1000 * (DM.GetDiamondNum() - diamonds), new[] { shown, shown + (int)(shown * 0.1f), 2000 });
            else Assert.Equal((gold, diamonds), (DM.GetGoldNum(), DM.GetDiamondNum()));
        }
        int total = DM.GetGoldNum();
        Assert.Equal((total, DM.GetDiamondNum()), (Pref("Achievement8"), Pref("Achievement9")));
        Play.Click(W + "BoxPanel/BtnBox2");
        Assert.Equal(total, DM.GetGoldNum());
        Host.Seconds(3);
        Assert.DoesNotContain("network", Host.Screen());
        Play.Click(W + "BoxPanel/returnBtn");
        AssertHub();
        Play.Start(restart: true);
        Assert.Equal((1, 0, total), (DM.GetUnclockLevelNum(), DM.GetPassLevelNum(), DM.GetGoldNum()));
    }

    // Also the longest-run daily task (11), today's tasks being 10, 8, 0, 3, 4.
    [Fact]
    public void EndlessWinCountsTheEndlessWaveAchievementAndTheLongestRunTask()
    {
        Level(true, ("EndlessCheckPoint", 9), ("SaveGunI0Level", 4), ("TaskDay", System.DateTime.Now.Day), ("Task11Num", 1),
            ("DailyTask1", 10), ("DailyTask2", 8), ("DailyTask3", 0), ("DailyTask4", 3), ("DailyTask5", 4));
        GamePanel.instance.StartTimes = System.DateTime.Now.AddMinutes(-2.5);
        Win();
        Assert.Equal((10, 10, 1, 2), (Pref("Achievement18"), DM.getEndlessPoint(), Pref("Task7"), Pref("Task11")));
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
        Play.Click("Top/Ach/backBtn");
        int diamonds = DM.GetDiamondNum();
        Play.Click("Underframe/FightBtn");
        Play.Click("ChoiceLevelPanel/TaskBtn");
        Assert.Equal("2", Play.Text("ChoiceLevelPanel/TaskPanel/Grid/T10/Done"));
        Play.Click("ChoiceLevelPanel/TaskPanel/Grid/T10/Claim");
        Assert.Equal((diamonds + 5, 1), (DM.GetDiamondNum(), Pref("tasklingqu11")));
    }

    [Fact]
    public void DeathOffersReliveForDiamondsOrVideoThenCountsDownToLost()
    {
        Level(prefs: ("DiamondNum", 7));
        Die();
        Play.Click("RelivePanel/payDiamond");
        Assert.False(Player.instance.isDead || Open(EnumUIType.RelivePanel));
        Assert.Equal(2, DM.GetDiamondNum());
        // the shake of the fatal hit, cut by the revive, ends, so later hits shake again
        Host.Seconds(1);
        Assert.False(CameraManager.instance.isShake);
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

    // Role 0's skill (unlocked at role level 3) fires the gatling, gun 12, for 10 s, once a level.
    [Fact]
    public void GatlingSkillHoldsGunTwelveForItsTimeOnce()
    {
        Level(prefs: ("PlayerLevel0", 3));
        Play.Click("GamePanel/Skill1Btn");
        Host.Seconds(2);
        Assert.Equal(12, CameraManager.instance.playerGun.curGunI);
        // the countdown shows this second's digit only: 8
        Assert.Single(GamePanel.instance.gatlinSkillTran.Cast<Transform>(), t => t.gameObject.activeSelf);
        Host.Seconds(10);
        Assert.Equal(0, CameraManager.instance.playerGun.curGunI);
        Assert.False(Play.Find("GamePanel/Skill1Btn").activeSelf);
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
        // The hub's fight button (hidden by the level choice) and a fresh HUD come back for the next level.
        Play.Click("Underframe/FightBtn");
        Play.Click("ChoiceLevelPanel/playgameBtn");
        Host.Seconds(4);
        Assert.True(DM.IsHaveGamePabel);
        Assert.NotEmpty(LevelManager.instance.LevelEnemys);
        Assert.Equal(3f, Player.instance.curHp);
    }

    // The double-reward video is counted: presses pay until the daily count is used up, then refuse.
    [Fact]
    public void WinVideoPaysOnlyWhileTheDailyCountLasts()
    {
        Level();
        Win();
        int pays = 0;
        for (int i = 0; i < 6 && !Open(EnumUIType.TextPanel); i++)
        {
            int gold = DM.GetGoldNum();
            Play.Click(W + "watchVideo");
            if (DM.GetGoldNum() > gold) pays++;
        }
        Assert.True(Open(EnumUIType.TextPanel));
        Assert.Equal(pays, Pref("curWinVideoShowCntConfig"));
    }

    // A loss with no kills after a won level shows no kills (the tallies start again at each level
    // load, on the DataManager kept across it), and its ad is the one for one level passed (12).
    [Fact]
    public void LossAfterAWinShowsItsOwnTalliesAndTheAdForLevelsPassed()
    {
        Level();
        Win();
        Play.Click(W + "BoxPanel/BtnBox1");
        Host.Key(KeyCode.Escape);
        Host.Frames(2);
        Play.Click(W + "BoxPanel/returnBtn");
        AssertHub();
        Play.Click("Underframe/FightBtn");
        Play.Click("ChoiceLevelPanel/playgameBtn");
        Host.Seconds(4);
        Assert.True(DM);
        Die();
        string log = Play.Log(() => Host.Seconds(13));
        LostPanel lost = Play.Panel(EnumUIType.LostPanel).GetComponent<LostPanel>();
        Assert.Equal(("0", "0"), (lost.headKillnum.text, lost.nomoreKillnum.text));
        Assert.Contains("ShowAdAndVideo 12 ", log);
    }
}
