/*
 * Covers the gold and diamond shop, the turntable and the seven-day sign-in, following balances
 * and saved counters through each. Unlike the other test classes, Hub here does not start the
 * game. Each test calls Play.Start itself first, sometimes tapping share on the main menu for its
 * 50 diamonds before entering the hub. Spin and Claim wrap the repeated steps: a spin with its
 * award, and taking an achievement's first tier.
 */
using UnityEngine;
using Xunit;

public class ShopTests
{
    // From the main menu into the hub; the seven-day sign-in opens there by itself and is closed unless kept.
    static void Hub(bool keepSignIn = false)
    {
        // Play.Start must already have run, because this only leaves the main menu.
        Play.Click("PanelMain/startBtn");
        if (!keepSignIn) Play.CloseHubPopups();
    }

    static DataManager DM => DataManager.Instance;
    static int Pref(string key) => PlayerPrefs.GetInt(key);

    // Claims achievement n's first tier in the top bar's achievement panel (its button is enabled only when reached).
    static void Claim(int n)
    {
        // Opens the achievement panel from the top bar, so the hub must be showing with no pop-up
        // over it.
        Play.Click("Top/AchievementBtn");
        Play.Click("Top/Ach/U/A" + n + "/get");
        Assert.Equal(1, Pref("AchievementLevel" + n));
    }

    static void Spin(string button)
    {
        // Five seconds cover the spin before its award page must show, and closing that page
        // returns to the turntable.
        Play.Click("TurntablePanel/" + button);
        Host.Seconds(5);
        Assert.NotNull(Play.Panel(EnumUIType.AwardPagePanel));
        Play.Click("AwardPagePanel/doneBtn");
    }

    [Fact]
    public void ShopExchangesDiamondsForGold()
    {
        Play.Start();
        // Sharing gives 50 diamonds, which change1 later turns into 1000 gold: gold goes from 300
        // to 1300 and diamonds from 50 to 0.
        Play.Click("PanelMain/shareBtn");
        Play.Click("AwardPagePanel/doneBtn");
        Hub();
        Play.Click("Top/goldBtn");
        // the top bar stays above the open shop and turns its pages; the hub beneath does not answer
        Play.Click("Top/DiamondBtn");
        Assert.True(Play.Find("GoldAndDiamondShopPanel/diamondPage").activeSelf);
        Play.Click("Top/goldBtn");
        Play.Click("SelectGunPanel/GunsBtn");
        Assert.Null(Play.Panel(EnumUIType.GunStorePagePanel));
        Play.Click("GoldAndDiamondShopPanel/goldPage/change1");
        Assert.NotNull(Play.Panel(EnumUIType.AwardPagePanel));
        Assert.Equal(0, DM.GetDiamondNum());
        Assert.Equal(1300, DM.GetGoldNum());
        Play.Click("AwardPagePanel/doneBtn");
        // With no diamonds left, change0 shows the LackDiaP notice and adds no gold, and its jump
        // button leads to the diamond page.
        Play.Click("GoldAndDiamondShopPanel/goldPage/change0");
        Assert.True(Play.Find("GoldAndDiamondShopPanel/LackDiaP").activeSelf);
        Assert.Equal(1300, DM.GetGoldNum());
        Play.Click("GoldAndDiamondShopPanel/LackDiaP/jumpBtn");
        Assert.True(Play.Find("GoldAndDiamondShopPanel/diamondPage").activeSelf);
        Play.Click("GoldAndDiamondShopPanel/backBtn");
        Assert.NotNull(Play.Panel(EnumUIType.SelectGunPanel));
        // The restart shows that the exchanged gold was saved.
        Play.Start(restart: true);
        Assert.Equal(1300, DM.GetGoldNum());
    }

    [Fact]
    public void DiamondSpinWithoutDiamondsLeadsToTheShop()
    {
        Play.Start();
        Hub();
        Play.Click("SelectGunPanel/turntableBtn");
        // Without the share diamonds the diamond spin does not start and gold lack opens. Its buy
        // button leads to the diamond page, and back returns to the turntable.
        Play.Click("TurntablePanel/diamondGetBtn");
        Assert.False(TurntableEvent.self.spinning);
        Play.Click("GoldLackPagePanel/buyBtn");
        Assert.Null(Play.Panel(EnumUIType.GoldLackPagePanel));
        Assert.True(Play.Find("GoldAndDiamondShopPanel/diamondPage").activeSelf);
        Play.Click("GoldAndDiamondShopPanel/backBtn");
        Assert.NotNull(Play.Panel(EnumUIType.TurntablePanel));
    }

    [Fact]
    public void TurntableSpinsCreditPrizesAndCountSpins()
    {
        Play.Start();
        Play.Click("PanelMain/shareBtn");
        Play.Click("AwardPagePanel/doneBtn");
        Hub();
        Play.Click("SelectGunPanel/turntableBtn");
        // Gold plus diamonds before the free spin is taken as the baseline, because the prize may
        // be either, so the sum must rise.
        int worth = DM.GetGoldNum() + DM.GetDiamondNum();
        Spin("freeGetBtn");
        Assert.True(DM.GetGoldNum() + DM.GetDiamondNum() > worth);
        Play.Click("TurntablePanel/freeGetBtn");
        Assert.False(TurntableEvent.self.spinning);
        // Three video spins are allowed, each counted in TurntableVideoShowCntConfig. The fourth
        // tap only shows a notice that is gone within three seconds.
        for (int i = 1; i <= 3; i++)
        {
            Spin("videoGetBtn");
            Assert.Equal(i, Pref("TurntableVideoShowCntConfig"));
        }
        Play.Click("TurntablePanel/videoGetBtn");
        Assert.False(TurntableEvent.self.spinning);
        Assert.NotNull(Play.Panel(EnumUIType.TextPanel));
        Host.Seconds(3);
        Assert.Null(Play.Panel(EnumUIType.TextPanel));
        int diamonds = DM.GetDiamondNum();
        Play.Click("TurntablePanel/diamondGetBtn");
        Assert.True(TurntableEvent.self.spinning);
        // The diamond spin costs 20, taken when the spin starts.
        Assert.Equal(diamonds - 20, DM.GetDiamondNum());
        // back during the spin leaves the turntable open.
        Play.Click("TurntablePanel/backBtn");
        Assert.NotNull(Play.Panel(EnumUIType.TurntablePanel));
        Host.Seconds(5);
        Play.Click("AwardPagePanel/doneBtn");
        // Five spins in all (one free, three video, one diamond) bring Achievement10 to 5.
        Assert.Equal(5, Pref("Achievement10"));
        Play.Click("TurntablePanel/backBtn");
        Assert.NotNull(Play.Panel(EnumUIType.SelectGunPanel));
        Play.CloseHubPopups();
        Claim(10);
    }

    [Fact]
    public void TurntableVideoLimitEndsAfterADay()
    {
        Play.Start();
        // Three video spins are recorded with the last watch two days back. After the restart a
        // spin is allowed and the count restarts at 1.
        PlayerPrefs.SetInt("TurntableVideoShowCntConfig", 3);
        PlayerPrefs.SetString("lastWatchTimeInTurntable", System.DateTime.Now.AddDays(-2).Ticks.ToString());
        Play.Start(restart: true);
        Hub();
        Play.Click("SelectGunPanel/turntableBtn");
        Spin("videoGetBtn");
        Assert.Equal(1, Pref("TurntableVideoShowCntConfig"));
    }

    [Fact]
    public void SignInOncePerDay()
    {
        Play.Start();
        Hub(keepSignIn: true);
        // While the sign-in is open, the hub's GunsBtn is blocked.
        Play.Click("SelectGunPanel/GunsBtn");
        Assert.Null(Play.Panel(EnumUIType.GunStorePagePanel));
        // Day 1 pays 200 gold (300 to 500) and saves Days as 1, while day 2 on the same day pays
        // nothing.
        Play.Click("SevenDaySignInPagePanel/day1");
        Assert.Equal(500, DM.GetGoldNum());
        Assert.Equal(1, Pref("Days"));
        Play.Click("AwardPagePanel/doneBtn");
        Play.Click("SevenDaySignInPagePanel/day2");
        Assert.Null(Play.Panel(EnumUIType.AwardPagePanel));
        Assert.Equal(1, Pref("Days"));

        Play.Start(restart: true);
        Hub(keepSignIn: true);
        // Restarting on the same day does not reopen the sign-in.
        Assert.Null(Play.Panel(EnumUIType.SevenDaySignInPagePanel));
        // Moving FirstSignTime back a day makes day 2 claimable: it pays 300 more gold (500 to
        // 800) and brings Achievement7 to 2, enough for its first tier.
        PlayerPrefs.SetString("FirstSignTime", System.DateTime.Now.AddDays(-1).Ticks.ToString());
        Play.Start(restart: true);
        Hub(keepSignIn: true);
        Play.Click("SevenDaySignInPagePanel/day2");
        Assert.Equal(800, DM.GetGoldNum());
        Assert.Equal(2, Pref("Achievement7"));
        Play.Click("AwardPagePanel/doneBtn");
        Play.CloseHubPopups();
        Claim(7);
    }
}
