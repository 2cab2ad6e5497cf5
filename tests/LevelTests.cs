using UnityEngine;
using Xunit;

public class LevelTests
{
    // As the host's aim: once the crosshair speed has ramped up, finger strokes on the left of the slide area that move the crosshair to the point.
    static void Aim(Vector2 goal)
    {
        for (int i = 0; i < 30 && GamePanel.instance.isAddcrossStarMoveSpeed; i++) Host.Frames(1);
        GameObject s = GamePanel.instance.slideEventTrigger.gameObject;
        for (int i = 0; i < 4; i++)
        {
            Vector2 d = (goal - CameraManager.instance.curCrossPoint) * (0.75f / GamePanel.instance.crossStarMoveSpeed);
            Host.Press(s, Finger(new Vector2(383, 360) - d * 0.5f));
            Host.Move(Finger(new Vector2(383, 360) + d * 0.5f));
            Host.Release(s);
        }
    }

    static Vector2 Finger(Vector2 p) => new Vector2(System.Math.Clamp(p.x, 0, 767), System.Math.Clamp(p.y, 0, 719));

    [Fact]
    public void ShootingEveryEnemyAndTheBossWinsTheLevel()
    {
        Play.Start();
        Play.Click("PanelMain/startBtn");
        Host.Seconds(3);
        Play.CloseHubPopups();
        Play.Click("Underframe/FightBtn");
        Play.Click("ChoiceLevelPanel/playgameBtn");
        Host.Seconds(4);
        Assert.NotNull(Play.Panel(EnumUIType.GamePanel));
        Assert.Null(Play.Panel(EnumUIType.Top));
        GameObject fire = Play.Find("GamePanel/FightBtn");
        for (int i = 0; i < 60 && GameManager.instance.gamestate == GameState.GameRun; i++)
        {
            if (LevelManager.instance.LevelEnemys.Count > 0)
            {
                Transform head = LevelManager.instance.LevelEnemys[0].GetComponent<getZombieHead>().zombiesHead.transform;
                Aim(CameraManager.instance.cameraTf.GetComponent<Camera>().WorldToScreenPoint(head.position));
                Host.Press(fire);
            }
            Host.Seconds(1);
            Host.Release(fire);
        }
        Assert.NotNull(Play.Panel(EnumUIType.WinPanel));
        Assert.Equal(8, PlayerPrefs.GetInt("Achievement1"));
        Assert.Equal(1, PlayerPrefs.GetInt("Achievement16"));
        Assert.Equal((9, 9), (PlayerPrefs.GetInt("Achievement2"), PlayerPrefs.GetInt("Task10")));
        Assert.Equal(1, DataManager.Instance.GetUnclockLevelNum());
    }

    // The first endless point ends with the jailer (Boss1): its kill counts the second boss achievement (claimed at 3).
    [Fact]
    public void EndlessBossKillCountsTheSecondBossAchievement()
    {
        Play.Start();
        Play.Click("PanelMain/startBtn");
        Host.Seconds(3);
        Play.CloseHubPopups();
        Play.Click("Underframe/FightBtn");
        Play.Click("ChoiceLevelPanel/Parts/C1/Tabs/Endless");
        Play.Click("ChoiceLevelPanel/playgameBtn");
        Host.Seconds(4);
        PlayerPrefs.SetInt("Achievement17", 2);
        EndTests.Win();
        Assert.Equal((0, 3), (PlayerPrefs.GetInt("Achievement16"), PlayerPrefs.GetInt("Achievement17")));
        Play.Click("WinPanel/EndlesswinP/Btn2");
        Host.Seconds(4);
        Play.CloseHubPopups();
        Play.Click("Top/AchievementBtn");
        Play.Click("Top/Ach/U/A17/get");
        Assert.Equal(1, PlayerPrefs.GetInt("AchievementLevel17"));
    }

    // A save with these values, from the main menu to Play on the level choice (first level, or the tab's).
    internal static void StartLevel(string tab = null, params (string key, int value)[] prefs)
    {
        Play.Start();
        foreach (var (k, v) in prefs) PlayerPrefs.SetInt(k, v);
        Play.Start(restart: true);
        Play.Click("PanelMain/startBtn");
        Host.Seconds(3);
        Play.CloseHubPopups();
        Play.Click("Underframe/FightBtn");
        if (tab != null) Play.Click("ChoiceLevelPanel/Parts/C1/Tabs/" + tab);
        Play.Click("ChoiceLevelPanel/playgameBtn");
        Host.Seconds(4);
    }

    // Eight zombies killed by the game's test key (Q) are eight headshots in a row: the sixth tier's
    // reward (ghost eyes and timer) starts. Then the player's collider meets the path's trigger zones.
    // The reward's damage bonus (x2 on gun 0) goes from the gun it was given to when it ends, even
    // after a switch to gun 1.
    [Fact]
    public void FirstLevelReachesTheSixthHeadshotTierAndItsPathEventsFire()
    {
        StartLevel(prefs: new[] { ("SaveGunI1IsHave", 1), ("SaveSelectGunIs1", 1) });
        Host.Seconds(8);
        Assert.Equal(8, LevelManager.instance.LevelEnemys.Count);
        Host.Key(KeyCode.Q);
        Host.Seconds(1);
        Assert.True(GamePanel.instance.GhostLefteye.activeSelf && GamePanel.instance.rightEyeTime.gameObject.activeSelf);
        Host.Seconds(3);
        Assert.Equal("Watch out!", GamePanel.instance.InteractTXTcontent.text);
        Assert.True(GamePanel.instance.InteractTXTcontent.gameObject.activeSelf);
        Assert.Equal(4, GameObject.Find("Gate").transform.position.y, 2);
        Assert.Equal(1, Player.instance.CoordinateLinePointI);
        var damage = ConfigData.Instance().gunConfigData;
        Assert.Equal(40, damage[0][1].damage);
        Play.Click("GamePanel/ChangeGun");
        Host.Seconds(8);
        Assert.Equal(1, CameraManager.instance.playerGun.curGunI);
        Assert.False(GamePanel.instance.GhostLefteye.activeSelf);
        Assert.Equal((20, 14), (damage[0][1].damage, damage[1][1].damage));
    }

    // The reward level goes on past its zombies and boss until GamePanel's 60 s clock ends; kills in
    // its waves 1 to 8 add to the 300 gold. Its one free box pays, and counts as earned, the box's roll alone.
    [Fact]
    public void RewardLevelLastsUntilItsClockAndPaysForEightWaves()
    {
        StartLevel("Reward");
        for (int i = 0; i < 50; i++) { Host.Key(KeyCode.Q); Host.Seconds(1); }
        Assert.Null(Play.Panel(EnumUIType.WinPanel));
        Assert.NotEmpty(LevelManager.instance.LevelEnemys);
        for (int i = 0; i < 20 && Play.Panel(EnumUIType.WinPanel) == null; i++) { Host.Key(KeyCode.Q); Host.Seconds(1); }
        Assert.True(LevelManager.instance.timeIsOver < 0);
        Host.Seconds(3);
        Assert.InRange(int.Parse(Play.Text("WinPanel/BGPanel/goldAward")), 330, 400);
        int gold = DataManager.Instance.GetGoldNum(), earned = PlayerPrefs.GetInt("Achievement8");
        Play.Click("WinPanel/BGPanel/BoxPanel/BtnBox1");
        int award = DataManager.Instance.awardNum;
        Assert.Equal((gold + award, earned + award), (DataManager.Instance.GetGoldNum(), PlayerPrefs.GetInt("Achievement8")));
    }

    // Role 1's lock-on shoots every listed enemy in turn, the last one too, then gives the buttons back.
    [Fact]
    public void LockOnKillsEveryTargetAndGivesTheButtonsBack()
    {
        Play.Start();
        PlayerPrefs.SetInt("PlayerLevel1", 3);
        Play.Start(restart: true);
        Play.Click("PanelMain/startBtn");
        Host.Seconds(3);
        Play.CloseHubPopups();
        Play.Click("SelectGunPanel/rightBtn");
        Play.Click("Underframe/FightBtn");
        Play.Click("ChoiceLevelPanel/playgameBtn");
        Host.Seconds(12);
        int targets = LevelManager.instance.LevelEnemys.Count;
        Play.Click("GamePanel/Skill1Btn");
        Host.Seconds(8);
        Assert.Equal(targets, PlayerPrefs.GetInt("Achievement1"));
        Assert.True(Play.Find("GamePanel/FightBtn").GetComponent<UnityEngine.UI.Button>().enabled);
    }
}
