using UnityEngine;
using Xunit;

// Gift packs and VIP from the hub, the tutorial's first steps, alerts, and the videos-watched achievement.
public class GiftTests
{
    static DataManager DM => DataManager.Instance;

    /// <summary>
    /// Passes restart on to Play.Start, then goes from the main menu to a hub with its popups
    /// cleared.
    /// </summary>
    static void Hub(bool restart = false)
    {
        Play.Start(restart);
        Play.Click("PanelMain/startBtn");
        Play.CloseHubPopups();
    }

    [Fact]
    public void GiftPacksFromHubGrantOnlyWhenPaid()
    {
        Hub();
        Play.Click("SelectGunPanel/vipBtn");
        int gold = DM.GetGoldNum(), diamonds = DM.GetDiamondNum();
        Play.Click("LuckyGiftPanel/m500Btn");
        // Before the charge flag is set, confirming leaves the pack panel open and grants neither
        // gold nor gun 10.
        Play.Click("m500GiftPanel/ConfirmBtn");
        Assert.NotNull(Play.Panel(EnumUIType.m500GiftPanel));
        Assert.False(DM.isPaying);
        Assert.Equal(gold, DM.GetGoldNum());
        Assert.False(DM.haveGuns[10].isHave);
        Play.Click("m500GiftPanel/CloseBtn");
        Assert.Null(Play.Panel(EnumUIType.m500GiftPanel));

        // The flag is static and stays set for the rest of the test, so every later confirm
        // succeeds.
        GMGSDK.ChargeResultForTest = true;
        foreach (var (pack, panel, key) in new[] { ("m500", EnumUIType.m500GiftPanel, "m500libao"), ("shihuangzhe", EnumUIType.shihuangzheGiftPanel, "shihuanglibao"),
            ("huoliyazhi", EnumUIType.huoliyazhiGiftPanel, "huolilibao"), ("weilaizhanshi", EnumUIType.weilaizhanshiGiftPanel, "futurelibao"), ("youling", EnumUIType.youlingGiftPanel, "youlinglibao") })
        {
            Play.Click("LuckyGiftPanel/" + pack + "Btn");
            // Joining the enum to a string uses its name, so the panel's object path matches its
            // EnumUIType member.
            Play.Click(panel + "/ConfirmBtn");
            Assert.Null(Play.Panel(panel));
            Assert.Equal(1, PlayerPrefs.GetInt(key));
        }
        // Five packs were bought but the gold sum has four terms, so one pack adds no gold. All
        // five add diamonds.
        Assert.Equal(gold + 20000 + 33500 + 48500 + 20400, DM.GetGoldNum());
        Assert.Equal(diamonds + 800 + 110 + 920 + 1200 + 300, DM.GetDiamondNum());

        // The restart checks that guns, gun 10's level (the level limit of its config row 1) and
        // role 1 were saved, not only set in memory.
        Play.Start(restart: true);
        foreach (int gun in new[] { 4, 6, 8, 9, 10, 11 }) Assert.True(DM.haveGuns[gun].isHave, "gun " + gun);
        Assert.Equal(ConfigData.Instance().gunConfigData[10][1].levelLimit, DM.haveGuns[10].gunLevel);
        Assert.True(DM._savePlayers[1].IsHave);
    }

    [Fact]
    public void VipBoughtOnceGrantsTwoGuns()
    {
        // the VIP offer the hub shows once a launch, when the sign-in is closed at once
        Play.Start();
        Play.Click("PanelMain/startBtn");
        // Closing the sign-in at once and waiting half a second lets the hub's VIP offer appear.
        Play.Click("SevenDaySignInPagePanel/backBtn");
        Host.Seconds(0.5f);
        // The first buy runs before the charge flag is set, so IsVip stays 0 and no award opens.
        Play.Click("SelectGunPanel/VIPPanel/buy");
        Assert.Equal(0, PlayerPrefs.GetInt("IsVip"));
        Assert.Null(Play.Panel(EnumUIType.AwardPagePanel));

        GMGSDK.ChargeResultForTest = true;
        Play.Click("SelectGunPanel/VIPPanel/buy");
        Assert.NotNull(Play.Panel(EnumUIType.AwardPagePanel));
        Assert.True(Play.Find("AwardPagePanel/VIPOj").activeSelf);
        Assert.False(Play.Find("SelectGunPanel/VIPPanel").activeSelf);
        Assert.False(Play.Find("SelectGunPanel/vipGetBtn").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Achievement14"));
        Host.Key(KeyCode.Escape);
        Host.Frames(2);
        Assert.Null(Play.Panel(EnumUIType.AwardPagePanel));
        Play.Click("SelectGunPanel/vipBtn");
        Play.Click("LuckyGiftPanel/vipBtn");
        // A second buy through the gift panel opens no award, so VIP is granted once.
        Assert.Null(Play.Panel(EnumUIType.AwardPagePanel));

        Play.Start(restart: true);
        Assert.Equal(1, PlayerPrefs.GetInt("IsVip"));
        Assert.True(DM.haveGuns[13].isHave && DM.haveGuns[15].isHave);
    }

    // Follows the guide that shows: waits for it, then taps the button it points at.
    static void Guide(string text, string button)
    {
        // The quotes around the text make the screen check match the whole guide text. The click
        // goes to the tutorial's own copy of the button.
        Host.Seconds(1);
        Assert.Contains("\"" + text + "\"", Host.Screen());
        Play.Click("PanelTutorial/" + button);
    }

    static void WinLevel()
    {
        // Takes the free box, closes its award with Escape, returns, and waits for the hub to
        // load.
        EndTests.Win();
        Play.Click("WinPanel/BGPanel/BoxPanel/BtnBox1");
        Host.Key(KeyCode.Escape);
        Host.Seconds(3);
        Play.Click("WinPanel/BGPanel/BoxPanel/returnBtn");
        Host.Seconds(4);
    }

    [Fact]
    public void NewPlayerFollowsTheTutorialToItsEnd()
    {
        Play.Start(tutorial: true);
        Play.Click("PanelMain/startBtn");
        Host.Seconds(1);
        // Neither the guns button nor the sign-in button opens its panel while the tutorial holds
        // the hub.
        Play.Click("SelectGunPanel/GunsBtn");
        Play.Click("SelectGunPanel/sevensDayBtn");
        Assert.Null(Play.Panel(EnumUIType.GunStorePagePanel) ?? Play.Panel(EnumUIType.SevenDaySignInPagePanel));
        Guide("Tap FIGHT to start", "FightBtn");
        Guide("Tap PLAY to enter the level", "playgameBtn");
        Host.Seconds(4);
        Assert.False(Play.Find("GamePanel/FightBtn").activeInHierarchy);
        Host.Seconds(1);
        // A 50-pixel drag on the slide area completes the aim step, after which the fire guide
        // shows.
        Host.Drag(Play.Find("PanelTutorial/SlideArea"), new Vector2(50, 0));
        Host.Frames(2);
        Assert.Contains("\"Tap to fire\"", Host.Screen());
        // The press lands on the tutorial's fire button and the release on the HUD's, ten frames
        // apart, which moves the tutorial to step 5.
        Host.Press(Play.Find("PanelTutorial/FightBtn"));
        Host.Frames(10);
        Host.Release(Play.Find("GamePanel/FightBtn"));
        Host.Frames(2);
        Assert.Equal(5, DM.teacherStep);
        Guide("Tap to reload", "ReloadBtn");
        WinLevel();
        Guide("Tap GUNS to open the gun store", "GunsBtn");
        // a restart part-way (step 7) resumes at the hub's first guide (step 6)
        Assert.Equal(7, PlayerPrefs.GetInt("teacherStep"));
        Play.Start(restart: true);
        Play.Click("PanelMain/startBtn");
        Guide("Tap GUNS to open the gun store", "GunsBtn");
        Guide("Open this tab", "Tab1");
        Guide("Buy this gun with gold", "gunGoldBuy");
        // The purchase award has to be closed before the next guide is shown.
        Play.Click("AwardPagePanel/doneBtn");
        Guide("Tap USE to equip it", "gunUse");
        Guide("Put it in the second slot", "gunLan2");
        Guide("Tap to go back", "backBtn");
        Guide("Tap FIGHT to start", "FightBtn");
        Guide("Tap PLAY to enter the level", "playgameBtn");
        Host.Seconds(4);
        Guide("Tap to switch guns", "ChangeGun");
        WinLevel();
        Guide("Tap your second gun", "hrGunBtn");
        Guide("Tap UPGRADE", "upgradeBtn");
        Host.Seconds(1);
        // A step of 16 or more with the tutorial panel gone means the tutorial finished.
        Assert.True(DM.teacherStep >= 16);
        Assert.Null(Play.Panel(EnumUIType.PanelTutorial));
    }

    // A promoted game whose images are PNGs over 32 pixels wide shows from the bottom bar; a 16x16 one never does.
    [Fact]
    public void PromotedGameShowsItsDetailFromTheBottomBarOnlyWithImagesWideEnough()
    {
        // Each case is a base64 PNG and whether the bottom bar's button should show for it. The
        // shown case comes last, so the game is left with the button showing.
        foreach (var (png, shown) in new[] { ("iVBORw0KGgoAAAANSUhEUgAAABAAAAAQCAIAAACQkWg2AAAAFklEQVR42mNQaFAgCTGMahjVMHw1AAAUSsABczKUvQAAAABJRU5ErkJggg==", false),
            ("iVBORw0KGgoAAAANSUhEUgAAAEAAAAAwCAIAAAAuKetIAAAAQklEQVR42u3PQQkAAAgEsItyUY1uBb/CYAWWTl+LgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgMDVAq9fAIixwZgTAAAAAElFTkSuQmCC", true) })
        {
            Play.Start();
            string file = Path.Combine(Play.Dir, "promo.png");
            File.WriteAllBytes(file, System.Convert.FromBase64String(png));
            // Icon, banner and image all point to the same file, so all three get the same size.
            GMGSDK.Promotions.Add(new GameShowData { id = 7, icon = "file://" + file, banner = "file://" + file, img = "file://" + file });
            Play.Click("PanelMain/startBtn");
            Host.Seconds(1);
            // The button's state is read a second after the hub opens, giving the file reads a
            // frame to complete.
            Assert.Equal(shown, Play.Find("Underframe/gdBtn").activeSelf);
        }
        Play.CloseHubPopups();
        Play.Click("Underframe/gdBtn");
        // The detail view sits under GameManager, not a panel, so it is found through the host and
        // closed by its own button.
        GameObject detail = Host.Find("GameManager/PromotionDetailUI");
        Assert.True(detail.activeSelf);
        Host.Click(detail.transform.Find("closeBtn").gameObject);
        Host.Frames(2);
        Assert.False(detail.activeSelf);
    }
}
