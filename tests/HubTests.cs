/*
 * Walks the hub around the gun-selection screen: the top and bottom bars, slot swapping, role
 * paging, settings, redeem codes, buying and upgrading roles, and the achievements these feed. Hub
 * seeds PlayerPrefs keys between a first Start and a restart, so each test starts from a save
 * loaded as a returning player's would be. It then enters the hub with its pop-ups closed. Checks
 * read saved keys through Pref, live state through DataManager and panels through Play, so each
 * action is shown to be both visible and stored.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HubTests
{
    static DataManager DM => DataManager.Instance;
    /// <summary>
    /// Reads a saved int, and a key that was never written reads as 0, which several checks below
    /// rely on.
    /// </summary>
    static int Pref(string key) => PlayerPrefs.GetInt(key);

    // A save with these keys, then from the main menu into the hub (the sign-in that opens by itself is closed).
    static void Hub(params (string key, int value)[] save)
    {
        Play.Start();
        foreach (var (key, value) in save) PlayerPrefs.SetInt(key, value);
        // The restart makes the game load the keys written above as its save, instead of keeping
        // the state built by the first Start.
        Play.Start(restart: true);
        Play.Click("PanelMain/startBtn");
        Play.CloseHubPopups();
    }

    /// <summary>
    /// activeInHierarchy is false when any parent is inactive, so an element counts as shown only
    /// if its whole panel is showing.
    /// </summary>
    static bool Shown(string path) => Play.Find(path).activeInHierarchy;

    [Fact]
    public void HubOpensUnderBarsSwapsSlotsAndBackClosesBars()
    {
        // Gun 1 is seeded into slot 1, and the top bar must show exactly 700 gold, 9 diamonds and
        // the first role's name.
        Hub(("SaveSelectGunIs1", 1), ("GoldNum", 700), ("DiamondNum", 9));
        Assert.NotNull(Play.Panel(EnumUIType.SelectGunPanel));
        Assert.Equal(new[] { "700", "9", "Ranger" }, new[] { Play.Text("Top/goldBtn/gold"), Play.Text("Top/DiamondBtn/diamond"), Play.Text("Top/RoleHeadAndLV/roleName") });
        Assert.True(Shown("Underframe/FightBtn"));
        // changeBtn swaps the two slots, so gun 1 moves to slot 0 and gun 0 to slot 1, both in
        // each role's save data and in the keys.
        Play.Click("SelectGunPanel/changeBtn");
        Assert.Equal(new[] { 1, 0 }, DM._savePlayers[0].selectGunIs);
        Assert.Equal(new[] { 1, 0 }, DM._savePlayers[1].selectGunIs);
        Assert.Equal((1, 0), (Pref("SaveSelectGunIs0"), Pref("SaveSelectGunIs1")));
        // Paging right shows the second role, which is not owned, so its buy button appears.
        Play.Click("SelectGunPanel/rightBtn");
        Assert.Equal("Knight", Play.Text("Top/RoleHeadAndLV/roleName"));
        Assert.True(Shown("SelectGunPanel/BuyBtn"));
        // backBtn returns to the main menu and removes both bars, and starting again has to
        // rebuild them.
        Play.Click("SelectGunPanel/backBtn");
        Assert.NotNull(Play.Panel(EnumUIType.PanelMain));
        Assert.Null(Play.Panel(EnumUIType.Top));
        Assert.Null(Play.Panel(EnumUIType.Underframe));
        Play.Click("PanelMain/startBtn");
        Assert.NotNull(Play.Panel(EnumUIType.Top));
        Assert.NotNull(Play.Panel(EnumUIType.Underframe));
    }

    [Fact]
    public void SettingsSaveMusicVolumeTrackAndPlayerName()
    {
        Hub();
        Play.Click("SelectGunPanel/setBtn");
        Play.Click("SelectGunPanel/SettingPan/Btnsetsound");
        // The slider is set directly, then next moves to the following track. Both are saved:
        // volume 0.2 and track index 1, labelled "BGM 2".
        Play.Find("SelectGunPanel/SettingPan/SetSoundP/music").GetComponent<Slider>().value = 0.2f;
        Play.Click("SelectGunPanel/SettingPan/SetSoundP/next");
        Assert.Equal(0.2f, PlayerPrefs.GetFloat("musicCurSlider"));
        Assert.Equal(1, Pref("UIBGM"));
        Assert.Equal("BGM 2", Play.Text("SelectGunPanel/SettingPan/SetSoundP/bgm"));
        Play.Click("SelectGunPanel/SettingPan/Btnchangeinfo");
        // Confirming a typed name hides the edit box and puts the name into the title.
        Play.Find("SelectGunPanel/SettingPan/ChangeInfo/ChangenameOj/name").GetComponent<InputField>().text = "Bob";
        Play.Click("SelectGunPanel/SettingPan/ChangeInfo/ChangenameOj/ok");
        Assert.False(Shown("SelectGunPanel/SettingPan/ChangeInfo/ChangenameOj"));
        Assert.Equal("Bob", Play.Text("SelectGunPanel/SettingPan/ChangeInfo/NameTitle"));
        // After the restart the name appears on the main menu and the music volume is back at 0.2,
        // so both were stored and not only applied.
        Play.Start(restart: true);
        Assert.Equal("Bob", Play.Text("PanelMain/Uid"));
        Assert.Equal(0.2f, SoundManager.self.musicvoice);
    }

    // Typed as on a phone: Done on the keyboard ends the edit and redeems; each code pays once, and the same code again, a
    // wrong one (case counts) and an empty field get the notice, which fades.
    [Fact]
    public void TypedRedeemCodesPayOnceThenNoticeFades()
    {
        Hub();
        Play.Click("SelectGunPanel/setBtn");
        GameObject code = Play.Find("SelectGunPanel/SettingPan/ChangeInfo/code");
        // A new save starts with 300 gold. The first code adds 1000 (1300 in all), and the second
        // adds 88 diamonds and no gold.
        foreach (var (text, gold, diamonds) in new[] { ("WhosYourDaddy", 1300, 0), ("LTDM888888", 1300, 88) })
        {
            Assert.True(Host.Type(code, text));
            // Two frames let the redeem and its award page come up before the check.
            Host.Frames(2);
            Assert.NotNull(Play.Panel(EnumUIType.AwardPagePanel));
            Play.Click("AwardPagePanel/doneBtn");
            Assert.Equal((gold, diamonds), (DM.GetGoldNum(), DM.GetDiamondNum()));
        }
        foreach (string text in new[] { "WhosYourDaddy", "whosyourdaddy", "" })
        {
            // The two-second wait also shows that the previous notice has faded before the next
            // entry.
            Host.Seconds(2);
            Assert.False(Shown("SelectGunPanel/SettingPan/Alredychange"));
            Host.Type(code, text);
            Host.Frames(2);
            Assert.Equal("Invalidation code!", Play.Text("SelectGunPanel/SettingPan/Alredychange"));
            Assert.True(Shown("SelectGunPanel/SettingPan/Alredychange"));
            // The screen dump has to show the field holding exactly what was typed, including the
            // empty string.
            Assert.Contains("code] field \"" + text + "\"", Host.Screen());
        }
        // The balances are still those left by the two good codes, and no award page is open.
        Assert.Equal((1300, 88), (DM.GetGoldNum(), DM.GetDiamondNum()));
        Assert.Null(Play.Panel(EnumUIType.AwardPagePanel));
    }

    // The volumes dragged to the ends are kept and shown again, in settings and in a level's pause panel, at the next launch.
    [Fact]
    public void VolumeSlidersDraggedToTheEndsComeBackAfterARestart()
    {
        Hub();
        Play.Click("SelectGunPanel/setBtn");
        Play.Click("SelectGunPanel/SettingPan/Btnsetsound");
        // Drags of 100 units past either end pin the sliders at their limits: sound at 0 and music
        // at 1.
        Host.Drag(Play.Find("SelectGunPanel/SettingPan/SetSoundP/sound"), new Vector2(-100, 0));
        Host.Drag(Play.Find("SelectGunPanel/SettingPan/SetSoundP/music"), new Vector2(100, 0));
        Host.Frames(2);
        Assert.Equal((0f, 1f), (PlayerPrefs.GetFloat("voiceCurSlider"), PlayerPrefs.GetFloat("musicCurSlider")));
        Play.Start(restart: true);
        Play.Click("PanelMain/startBtn");
        Play.CloseHubPopups();
        Play.Click("SelectGunPanel/setBtn");
        Play.Click("SelectGunPanel/SettingPan/Btnsetsound");
        // After the restart the settings sliders are read back from the screen dump at the saved
        // values.
        Assert.Contains("SetSoundP/sound] slider 0\n", Host.Screen());
        Assert.Contains("SetSoundP/music] slider 1\n", Host.Screen());
        Play.Click("SelectGunPanel/SettingPan/closeBtn");
        Play.Click("Underframe/FightBtn");
        Play.Click("ChoiceLevelPanel/playgameBtn");
        // Four seconds let the level start before the pause button is tapped, and the pause
        // panel's own sliders must show the same 0 and 1.
        Host.Seconds(4);
        Play.Click("GamePanel/PauseBtn");
        Assert.Contains("PausePanel/voiceCurSlider] slider 0\n", Host.Screen());
        Assert.Contains("PausePanel/musicCurSlider] slider 1\n", Host.Screen());
    }

    // Android, the game's platform, charges for the Knight: unpaid, he stays unowned; paid (in the role upgrade), he is owned.
    [Fact]
    public void KnightsBuyChargesAndOnlyAPaymentOwnsHim()
    {
        Hub();
        Play.Click("SelectGunPanel/rightBtn");
        // This first charge comes before the test sets ChargeResultForTest, and the role stays
        // unowned with its buy button still shown.
        Play.Click("SelectGunPanel/BuyBtn");
        Assert.False(DM._savePlayers[1].IsHave);
        Assert.True(Shown("SelectGunPanel/BuyBtn"));
        Play.Click("SelectGunPanel/leftBtn");
        Play.Click("SelectGunPanel/roleUpgrade");
        // Paging right in the role upgrade panel reaches the same role, and the screen dump
        // confirms that panel is up.
        Play.Click("RoleupgradePanel/rightBtn");
        Assert.Contains("== Roleupgrade", Host.Screen());
        GMGSDK.ChargeResultForTest = true;
        // With the charge succeeding, role 1 becomes owned, is saved at level 1, and its buy
        // button is hidden.
        Play.Click("RoleupgradePanel/BuyBtn");
        Assert.True(DM._savePlayers[1].IsHave);
        Assert.Equal(1, Pref("PlayerLevel1"));
        Assert.False(Shown("RoleupgradePanel/BuyBtn"));
    }

    [Fact]
    public void RoleUpgradePaysHeroDataCostAndCountsForTheRoleUpgradeAchievement()
    {
        // Seeding Achievement4 at 9 leaves it one upgrade short of its first tier.
        Hub(("GoldNum", 1000), ("Achievement4", 9));
        Play.Click("SelectGunPanel/roleUpgrade");
        Assert.Equal("800", Play.Text("RoleupgradePanel/upgradeBtn/price"));
        Play.Click("RoleupgradePanel/upgradeBtn");
        // 1000 gold minus the 800 shown leaves 200. The upgrade also sets Task3 to 1 and lifts
        // Achievement4 from 9 to 10.
        Assert.Equal(new[] { 2, 200, 1, 10 }, new[] { Pref("PlayerLevel0"), DM.GetGoldNum(), Pref("Task3"), Pref("Achievement4") });
        Play.Click("Top/AchievementBtn");
        // Tier 1 of achievement 4 pays 25 diamonds, and its get button is disabled afterwards.
        Play.Click("Top/Ach/U/A4/get");
        Assert.Equal(25, DM.GetDiamondNum());
        Assert.Equal(1, Pref("AchievementLevel4"));
        Assert.False(Play.Find("Top/Ach/U/A4/get").GetComponent<Button>().enabled);
    }

    [Fact]
    public void RoleUpgradeRefusesShortGoldTapsWithinASecondAndTheTopLevel()
    {
        Hub();
        Play.Click("SelectGunPanel/roleUpgrade");
        // A new save's 300 gold is short of the price, so gold lack opens and level, gold and
        // count are all unchanged.
        Play.Click("RoleupgradePanel/upgradeBtn");
        Assert.NotNull(Play.Panel(EnumUIType.GoldLackPagePanel));
        Assert.Equal(new[] { 1, 300, 0 }, new[] { Pref("PlayerLevel0"), DM.GetGoldNum(), Pref("Achievement4") });
        Play.Click("GoldLackPagePanel/backBtn");
        DM.SetGoleNum(5000);
        // The one-second wait clears the limit left by the earlier tap. Of the two quick taps that
        // follow, only the first counts: 5000 minus 800 is 4200, at level 2 with count 1.
        Host.Seconds(1);
        Play.Click("RoleupgradePanel/upgradeBtn");
        Play.Click("RoleupgradePanel/upgradeBtn");
        Assert.Equal(new[] { 2, 4200, 1 }, new[] { Pref("PlayerLevel0"), DM.GetGoldNum(), Pref("Achievement4") });

        // At level 12 the price reads "Full" and a tap changes nothing, even with 99999 gold, so
        // 12 is the top level.
        Hub(("PlayerLevel0", 12), ("GoldNum", 99999));
        Play.Click("SelectGunPanel/roleUpgrade");
        Play.Click("RoleupgradePanel/upgradeBtn");
        Assert.Equal("Full", Play.Text("RoleupgradePanel/upgradeBtn/price"));
        Assert.Equal(new[] { 12, 99999, 0 }, new[] { Pref("PlayerLevel0"), DM.GetGoldNum(), Pref("Achievement4") });
    }

    [Fact]
    public void OwningTheSecondRoleMakesItsAchievementClaimableOnce()
    {
        // PlayerLevel1 at 1 makes the second role owned at load, so achievement 22 is already
        // reached and the badge counts one claim.
        Hub(("PlayerLevel1", 1));
        Assert.Equal("1", Play.Text("Top/AchievementBtn/num"));
        Play.Click("Top/AchievementBtn");
        // Claiming pays 100 diamonds, saves complete22, hides the row and drops the badge to 0.
        Play.Click("Top/Ach/U/A22/get");
        Assert.Equal(100, DM.GetDiamondNum());
        Assert.Equal(1, Pref("complete22"));
        Assert.False(Shown("Top/Ach/U/A22"));
        Assert.Equal("0", Play.Text("Top/AchievementBtn/num"));
        // AchiBtn switches to the completed list, where D22 now appears with 1.
        Play.Click("Top/Ach/AchiBtn");
        Assert.True(Shown("Top/Ach/C/D22"));
        Assert.Equal("1", Play.Text("Top/Ach/C/D22/n"));
        Play.Click("Top/Ach/backBtn");
        Assert.False(Shown("Top/Ach"));
    }

    // Five videos also earn the videos-watched achievement (5 gold).
    [Fact]
    public void BottomBarVideoPaysDiamondsAndFightOrTasksAskToBuyALockedRole()
    {
        Hub();
        // Each round first checks that achievement 19's get button is still disabled, so it stays
        // unclaimable through four videos.
        for (int i = 1; i <= 5; i++)
        {
            Play.Click("Top/AchievementBtn");
            Assert.False(Play.Find("Top/Ach/U/A19/get").GetComponent<Button>().enabled);
            Play.Click("Top/Ach/backBtn");
            Play.Click("Underframe/videoBtn");
            Assert.NotNull(Play.Panel(EnumUIType.AwardPagePanel));
            // Each video adds 10 diamonds, keeps Task9 at 1, raises Achievement19 to the round
            // number and stores a watch time.
            Assert.Equal(new[] { 10 * i, 1, i }, new[] { DM.GetDiamondNum(), Pref("Task9"), Pref("Achievement19") });
            Assert.NotEqual("0", DM.GetLastWatchTime());
            Play.Click("AwardPagePanel/doneBtn");
        }
        Play.Click("Top/AchievementBtn");
        Play.Click("Top/Ach/U/A19/get");
        // The claim saves tier 1 and brings the starting 300 gold to 305.
        Assert.Equal((1, 305), (Pref("AchievementLevel19"), DM.GetGoldNum()));
        Play.Click("Top/Ach/backBtn");
        // With the unowned second role showing, both Fight and the task button ask to buy it, and
        // confirm leaves it unowned here.
        Play.Click("SelectGunPanel/rightBtn");
        Play.Click("Underframe/FightBtn");
        Assert.True(Shown("Underframe/BuyRolePanel"));
        Play.Click("Underframe/BuyRolePanel/confirm");
        Assert.False(DM._savePlayers[1].IsHave);
        Play.Click("SelectGunPanel/taskBtn");
        Assert.True(Shown("Underframe/BuyRolePanel"));
        Assert.Null(Play.Panel(EnumUIType.ChoiceLevelPanel));
        // exit closes the prompt and returns to role 0, after which Fight opens level choice in
        // place of the hub.
        Play.Click("Underframe/BuyRolePanel/exit");
        Assert.False(Shown("Underframe/BuyRolePanel"));
        Assert.Equal(0, DM.RoleIndex);
        Play.Click("Underframe/FightBtn");
        Assert.NotNull(Play.Panel(EnumUIType.ChoiceLevelPanel));
        Assert.Null(Play.Panel(EnumUIType.SelectGunPanel));
    }
}
