/*
 * Drives the game from the main menu to the level choice panel and checks what it shows and what
 * it sets. Save writes PlayerPrefs between a start and a restart, so the restarted game loads them
 * as its save. Levels then walks from the hub to the panel, and each test clicks through the
 * normal, endless or reward tab, the task panel or the rank panel. Each test then asserts on UI
 * text and active flags, on DataManager.Instance and on the prefs the game wrote. Several tests
 * restart mid-way to check that a result survives a reload.
 */
using UnityEngine;
using Xunit;

// Level choice (normal, endless, reward level), daily tasks and rank, reached from the main menu.
public class ChoiceLevelTests
{
    /// <summary>
    /// Every path the tests find, click or read on the level choice panel is built on this prefix.
    /// </summary>
    const string C = "ChoiceLevelPanel/";
    /// <summary>
    /// As a static property this reads DataManager.Instance again on each use, so a test never
    /// keeps an instance from before a restart.
    /// </summary>
    static DataManager DM => DataManager.Instance;

    // A save with these values, then the main menu again.
    static void Save(params (string key, int value)[] prefs)
    {
        // The values go in after the first start and before the restart, so the restarted game
        // reads them as its save.
        Play.Start();
        foreach (var (k, v) in prefs) PlayerPrefs.SetInt(k, v);
        Play.Start(restart: true);
    }

    /// <summary>
    /// Must be called from the main menu: start, clear the hub's popups, then the fight button,
    /// ending with the level choice panel open.
    /// </summary>
    static void Levels()
    {
        Play.Click("PanelMain/startBtn");
        Play.CloseHubPopups();
        Play.Click("Underframe/FightBtn");
        Assert.NotNull(Play.Panel(EnumUIType.ChoiceLevelPanel));
    }

    /// <summary>
    /// The saved selection is zero-based while the panel shows one-based numbers. The first level
    /// reads "1" but loads as chapter index 0, and the third endless point loads as endless index
    /// 2.
    /// </summary>
    static void AssertLoading(int level, bool endless)
    {
        Assert.Null(Play.Panel(EnumUIType.ChoiceLevelPanel));
        Assert.NotNull(Play.Panel(EnumUIType.PanelLoading));
        Assert.Equal(endless, DM.IsEndlessPoint);
        Assert.Equal(level, endless ? DM.CurSlectEndlessPoint : DM.curSelectChapterI);
    }

    // Today's five daily tasks are the given ids, with the first of each target table.
    static (string, int)[] Tasks(params int[] ids)
    {
        // TaskDay is set to today's day so the seeded tasks count as today's and are kept. Exactly
        // five ids are read, so fewer than five throws.
        var p = new System.Collections.Generic.List<(string, int)> { ("TaskDay", System.DateTime.Now.Day), ("Task1Num", 10), ("Task4Num", 5), ("Task5Num", 500), ("Task11Num", 1) };
        // The daily task keys run from DailyTask1 to DailyTask5, one per id.
        for (int i = 0; i < 5; i++) p.Add(("DailyTask" + (i + 1), ids[i]));
        return p.ToArray();
    }

    [Fact]
    public void NewPlayerStartsFirstLevel()
    {
        Play.Start();
        Levels();
        // A fresh save shows chapter 1, point 1, with the first point (L0) selected.
        Assert.Equal("1", Play.Text(C + "CurChapter"));
        Assert.Equal("1", Play.Text(C + "OrdinaryP/Curcha_curPoint"));
        Assert.True(Play.Find(C + "Parts/C1/L0/Select").activeSelf);
        Play.Click(C + "playgameBtn");
        AssertLoading(0, false);
        // after the bar's fake fill to 99%, it shows the scene's real load from 1%
        var shown = new System.Collections.Generic.List<string>();
        // Records the progress text once per frame for at most 200 frames, stopping as soon as the
        // loading panel closes.
        for (int i = 0; i < 200 && Play.Panel(EnumUIType.PanelLoading) != null; i++) { shown.Add(Play.Text("PanelLoading/progressNum")); Host.Frames(1); }
        // Only the texts from the first "99%" on are searched, so "1%" must appear after the fake
        // fill and not before it.
        Assert.Contains("1%", shown.Skip(shown.IndexOf("99%")));
    }

    [Fact]
    public void SavedProgressPagesChaptersAndWarnsOnWeakGunsWithoutAnEmptySlotsUpgrade()
    {
        // Unlocked index 8 shows as chapter 2, point 3. Together with L5 sitting in chapter 1
        // after leftBtn, the asserted values fit six points a chapter: 8 / 6 + 1 = 2 and 8 % 6 + 1
        // = 3.
        Save(("saveUnclockChapterI", 8), ("savePassChapterI", 7));
        Levels();
        Assert.Equal("2", Play.Text(C + "CurChapter"));
        Assert.Equal("3", Play.Text(C + "OrdinaryP/Curcha_curPoint"));
        Assert.False(Play.Find(C + "Parts/C2/Lock").activeSelf);
        Play.Click(C + "OrdinaryP/NextLevel");
        Assert.Equal(8, DM.curSelectChapterI);
        Play.Click(C + "leftBtn");
        Assert.Equal("1", Play.Text(C + "CurChapter"));
        Assert.Equal(5, DM.curSelectChapterI);
        Host.Seconds(1.1f);
        // A leftward drag of 200 on a chapter 1 point pages forward; the two frames let the page
        // change reach the chapter label.
        Assert.True(Host.Drag(Play.Find(C + "Parts/C1/L5"), new Vector2(-200, 0)));
        Host.Frames(2);
        Assert.Equal("2", Play.Text(C + "CurChapter"));
        // L8 is past the passed index 7, so playing it raises the weak-guns warning. Its
        // empty-slot upgrade stays hidden, and proceed still loads index 8.
        Play.Click(C + "Parts/C2/L8");
        Play.Click(C + "playgameBtn");
        Assert.True(Play.Find(C + "wanning").activeSelf);
        Assert.False(Play.Find(C + "wanning/Upgrade2").activeSelf);
        Play.Click(C + "wanning/proceed");
        AssertLoading(8, false);
    }

    // The gun level is checked for the chosen point (point 4 needs level 2, point 3 level 1); winning
    // an earlier point again leaves the furthest point as it was.
    [Fact]
    public void EndlessPlaysWithinReachedPoint()
    {
        // A saved endless point of 3 shows as 4, and the right arrow cannot move past it. That
        // point needs gun level 2, so the warning opens, and stepping left to 3 loads index 2.
        Save(("EndlessCheckPoint", 3));
        Levels();
        Play.Click(C + "Parts/C1/Tabs/Endless");
        Assert.Equal("4", Play.Text(C + "EndlessP/Endlesslevel"));
        Play.Click(C + "EndlessP/EndlessRight");
        Assert.Equal("4", Play.Text(C + "EndlessP/Endlesslevel"));
        Play.Click(C + "playgameBtn");
        Assert.True(Play.Find(C + "wanning").activeSelf);
        Play.Click(C + "wanning/exit");
        Play.Click(C + "EndlessP/EndlessLeft");
        Play.Click(C + "playgameBtn");
        AssertLoading(2, true);
        // Four seconds let the loading finish before the kill loop in EndTests.Win starts.
        Host.Seconds(4);
        EndTests.Win();
        Assert.Equal(3, DM.getEndlessPoint());
    }

    [Fact]
    public void RewardLevelOncePerDayPlusTwoVideoTries()
    {
        Play.Start();
        Levels();
        Play.Click(C + "Parts/C1/Tabs/Reward");
        // A new save has one free reward try; using it loads the reward level as chapter index 32
        // and counts one video award.
        Assert.Equal("opportunity:1", Play.Text(C + "RewardP/opportunity"));
        Play.Click(C + "playgameBtn");
        AssertLoading(32, false);
        Assert.Equal(1, PlayerPrefs.GetInt("WatchVideoGetAwardCount"));

        // Two rounds, one per video try. Each restart finds the day's try used, so play opens the
        // video panel. Adding a time leaves rewardAddTimes at 1 and then 0, the count shows 1
        // again, and play loads the level.
        for (int left = 1; left >= 0; left--)
        {
            Play.Start(restart: true);
            Levels();
            Play.Click(C + "Parts/C1/Tabs/Reward");
            Play.Click(C + "playgameBtn");
            Assert.True(Play.Find(C + "watchVideoPanel").activeSelf);
            Play.Click(C + "watchVideoPanel/AddrewatdTimesBtn");
            Assert.Equal(left, PlayerPrefs.GetInt("rewardAddTimes"));
            Assert.Equal("opportunity:1", Play.Text(C + "RewardP/opportunity"));
            Play.Click(C + "playgameBtn");
            AssertLoading(32, false);
        }
        Play.Start(restart: true);
        Levels();
        Play.Click(C + "Parts/C1/Tabs/Reward");
        Play.Click(C + "playgameBtn");
        // With both video tries spent, the add-times button is hidden.
        Assert.False(Play.Find(C + "watchVideoPanel/AddrewatdTimesBtn").activeSelf);
    }

    [Fact]
    public void HubTaskButtonOpensTasksAndADoneTaskIsClaimedOnce()
    {
        // The grid object for task id 8 is T8, but its claim writes tasklingqu9. Claim keys run
        // one above the grid ids.
        Save(Tasks(8, 10, 0, 3, 4));
        Play.Click("PanelMain/startBtn");
        Play.CloseHubPopups();
        Play.Click("SelectGunPanel/taskBtn");
        Assert.True(Play.Find(C + "TaskPanel").activeInHierarchy);
        Assert.False(Play.Find(C + "TaskPanel/Grid/T8/Claim").GetComponent<UnityEngine.UI.Button>().enabled);
        Play.Click(C + "TaskPanel/Back");
        // After the free-diamond button and its two Escape-closed panels, the red point shows, so
        // task 8 has become claimable.
        Play.Click(C + "FreeDiamondBtn");
        Host.Key(KeyCode.Escape);
        Host.Frames(2);
        Host.Key(KeyCode.Escape);
        Host.Frames(2);
        Play.CloseHubPopups();
        Play.Click("Underframe/FightBtn");
        // Diamonds are read here so the later check measures the claim's 5 alone. Achievement9
        // follows the diamond total.
        int diamonds = DM.GetDiamondNum();
        Assert.True(Play.Find(C + "TaskBtn/RedPoint").activeSelf);
        Play.Click(C + "TaskBtn");
        Play.Click(C + "TaskPanel/Grid/T8/Claim");
        Assert.Equal(diamonds + 5, DM.GetDiamondNum());
        Assert.Equal(DM.GetDiamondNum(), PlayerPrefs.GetInt("Achievement9"));
        Assert.Equal(1, PlayerPrefs.GetInt("tasklingqu9"));
        Assert.Equal("COMPLETE", Play.Text(C + "TaskPanel/Grid/T8/Claim/Reward"));
        Assert.False(Play.Find(C + "TaskPanel/Grid/T8/Claim").GetComponent<UnityEngine.UI.Button>().enabled);
    }

    // A saved headshot target of 20 (the second tier) pays the second tier's 300 gold.
    [Fact]
    public void SavedTaskTierPaysItsOwnReward()
    {
        Save(Tasks(9, 8, 0, 3, 4));
        // Both the target and the progress of key 10 are 20, which makes grid task T9 done at the
        // second tier.
        PlayerPrefs.SetInt("Task10Num", 20);
        PlayerPrefs.SetInt("Task10", 20);
        Levels();
        Play.Click(C + "TaskBtn");
        int gold = DM.GetGoldNum();
        Play.Click(C + "TaskPanel/Grid/T9/Claim");
        Assert.Equal(gold + 300, DM.GetGoldNum());
    }

    [Fact]
    public void TaskTabsShowAchievedOrUnachievedTasks()
    {
        Save(Tasks(8, 10, 0, 3, 4));
        // Task9 set to 1 marks grid task T8 as achieved (keys one above the ids again). The
        // Achieved tab shows T8 alone, and Unachieved shows the other four.
        PlayerPrefs.SetInt("Task9", 1);
        Levels();
        Play.Click(C + "TaskBtn");
        Play.Click(C + "TaskPanel/Achieved");
        Assert.True(Play.Find(C + "TaskPanel/Grid/T8").activeSelf);
        Assert.False(Play.Find(C + "TaskPanel/Grid/T10").activeSelf);
        Play.Click(C + "TaskPanel/Unachieved");
        Assert.False(Play.Find(C + "TaskPanel/Grid/T8").activeSelf);
        foreach (int id in new[] { 10, 0, 3, 4 }) Assert.True(Play.Find(C + "TaskPanel/Grid/T" + id).activeSelf);
    }

    [Fact]
    public void RankShowsPlayerOnFifthRowAndKeepsTheBoard()
    {
        // The player lands on the fifth row (R4, zero-based) with wave 5. The row ids are kept in
        // RankItem{n}id prefs, so reopening shows the same top row.
        Save(("EndlessCheckPoint", 5), ("EndlessTotalScore", 1000));
        Levels();
        Play.Click(C + "RankBtn");
        var row = Play.Find(C + "RankPanel/Rows/R4").GetComponent<RankItem>();
        Assert.Equal(GMGSDK.user.getUid(), row.rankId.text);
        Assert.Equal("5", row.rankWave.text);
        Assert.InRange(PlayerPrefs.GetInt("CurRanking"), 48000, 49999);
        Assert.Equal(GMGSDK.user.getUid(), PlayerPrefs.GetString("RankItem4id"));
        string top = PlayerPrefs.GetString("RankItem0id");
        Assert.NotEqual("", top);
        Play.Click(C + "RankPanel/Close");
        Play.Click(C + "RankBtn");
        Assert.Equal(top, Play.Find(C + "RankPanel/Rows/R0").GetComponent<RankItem>().rankId.text);
        Assert.Equal("25", Play.Text(C + "RankPanel/GetBtn/Reward"));
    }

    // The claim shows 8 days after the rank's kept start; a claim pays once and starts the wait again.
    // Rows below a small total stop at 0.
    [Fact]
    public void RankRewardAfterAWeekAndScoresStopAtZero()
    {
        Save(("EndlessCheckPoint", 5), ("EndlessTotalScore", 300));
        Levels();
        Play.Click(C + "RankBtn");
        Assert.False(Play.Find(C + "RankPanel/GetBtn").GetComponent<UnityEngine.UI.Button>().enabled);
        // With a small total of 300, the scores of rows 5 to 9 are checked not to go below zero.
        for (int i = 5; i < 10; i++) Assert.True(int.Parse(Play.Find(C + "RankPanel/Rows/R" + i).GetComponent<RankItem>().rankScore.text) >= 0);
        // The rank start is kept as DateTime ticks in a string; setting it eight days back and
        // restarting makes the claim available.
        PlayerPrefs.SetString("RankStart", System.DateTime.Now.AddDays(-8).Ticks.ToString());
        Play.Start(restart: true);
        Levels();
        Play.Click(C + "RankBtn");
        Play.Click(C + "RankPanel/GetBtn");
        // Exactly 25 diamonds after the claim means this save held none before it.
        Assert.Equal((25, 25), (DM.GetDiamondNum(), PlayerPrefs.GetInt("Achievement9")));
        Assert.False(Play.Find(C + "RankPanel/GetBtn").GetComponent<UnityEngine.UI.Button>().enabled);
        Play.Start(restart: true);
        Levels();
        Play.Click(C + "RankBtn");
        // The claim stays disabled after a restart, so the new wait is persisted.
        Assert.False(Play.Find(C + "RankPanel/GetBtn").GetComponent<UnityEngine.UI.Button>().enabled);
    }
}
