/*
 * Drives the hub's gun screens through simulated taps and checks what they leave behind. It covers
 * buying guns with gold or diamonds, equipping them into a slot, upgrades and the level cap, the
 * gold-lack and gift-pack detours, level-locked guns, and skins. Every test begins with Hub, which
 * starts a fresh game, sets both balances and enters the hub with its pop-ups closed. Balances
 * asserted later are therefore the starting amounts minus what the taps cost. Results are read
 * both from DataManager and from PlayerPrefs keys, so each action is shown to be saved as well as
 * applied.
 */
using UnityEngine;
using Xunit;

public class GunTests
{
    /// <summary>
    /// Shortcut to DataManager.Instance, evaluated on every use, so it follows whatever instance
    /// exists after a restart.
    /// </summary>
    static DataManager DM => DataManager.Instance;

    // A new player with this much gold and diamonds, in the hub.
    static void Hub(int gold, int diamonds = 0)
    {
        Play.Start();
        // The balances are set after Start, so they replace the new save's amounts instead of
        // adding to them.
        DM.SetGoleNum(gold);
        DM.SetDiamondNum(diamonds);
        Play.Click("PanelMain/startBtn");
        Play.CloseHubPopups();
    }

    const string Store = "GunStorePagePanel/";

    [Fact]
    public void EmptySlotOpensStoreWhereAGoldBuyGoesIntoThatSlot()
    {
        // 400 gold minus the store price leaves 100, so gun 1 costs 300 gold, and ownership is
        // saved at once under SaveGunI1IsHave.
        Hub(400);
        Play.Click("SelectGunPanel/hrGunBtn");
        Play.Click(Store + "Tabs/Tab1");
        Play.Click(Store + "Page1/List/G1/gunGoldBuy");
        Assert.Equal(100, DM.GetGoldNum());
        Assert.Equal(1, PlayerPrefs.GetInt("SaveGunI1IsHave"));
        // The award page opened by the purchase has to be closed before the store's use button can
        // be tapped.
        Play.Click("AwardPagePanel/doneBtn");
        // The store was opened from the empty hrGunBtn slot, so use puts gun 1 straight into slot
        // 1 without showing a slot chooser.
        Play.Click(Store + "Page1/List/G1/gunUse");
        Assert.Equal(1, PlayerPrefs.GetInt("SaveSelectGunIs1"));
        Assert.True(Play.Find(Store + "Page1/List/G1/equipped").activeSelf);
    }

    // A closed panel is built afresh: the upgrade page opened again from the other slot shows and upgrades that slot's gun.
    [Fact]
    public void EachSlotOpensTheUpgradePageForItsOwnGun()
    {
        Hub(1000);
        // Gun 1 is made owned and placed in slot 1 directly in DataManager, and the pop-ups are
        // closed again before the slots are tapped.
        DM.haveGuns[1].isHave = true;
        DM._savePlayers[0].selectGunIs[1] = 1;
        Play.CloseHubPopups();
        Play.Click("SelectGunPanel/arGunBtn");
        Assert.Equal("Starter", Play.Text("GunUpgradePanel/gunNameImg"));
        Host.Key(KeyCode.Escape);
        Host.Seconds(1);
        // Null from GetUIObject after Escape and a second of play confirms that the panel object
        // is gone, not just hidden.
        Assert.Null(Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.GunUpgradePanel));
        Play.CloseHubPopups();
        Play.Click("SelectGunPanel/hrGunBtn");
        Assert.Equal("Scout", Play.Text("GunUpgradePanel/gunNameImg"));
        Play.Click("GunUpgradePanel/upgradeBtn");
        // Only gun 1 goes from level 1 to 2, while gun 0, shown first, stays at 1, so the rebuilt
        // page acted on the second slot's gun.
        Assert.Equal((1, 2), (DM.haveGuns[0].gunLevel, DM.haveGuns[1].gunLevel));
    }

    [Fact]
    public void GunsButtonStoreBuysWithDiamondsAndPicksTheSlot()
    {
        // 30 diamonds minus the price leaves 5, so on this path gun 1 costs 25 diamonds.
        Hub(0, 30);
        Play.Click("SelectGunPanel/GunsBtn");
        Play.Click(Store + "Tabs/Tab1");
        Play.Click(Store + "Page1/List/G1/gunDiamondBuy");
        Assert.Equal(5, DM.GetDiamondNum());
        Play.Click("AwardPagePanel/doneBtn");
        Play.Click(Store + "Page1/List/G1/gunUse");
        // Opened from GunsBtn, the store has no target slot and use shows the gunLanObj chooser.
        // Tapping gunLan1 saves gun 1 into slot 0, and gun 0 is saved as no longer in use.
        Play.Click(Store + "gunLanObj/gunLan1");
        Assert.Equal(1, PlayerPrefs.GetInt("SaveSelectGunIs0"));
        Assert.Equal(0, PlayerPrefs.GetInt("SaveGunI0isUse"));
    }

    [Fact]
    public void StoreShortOfGoldOpensGoldLackWhoseGoStartsTheGoldLevel()
    {
        // Page0's G2 costs more than 300 gold, so the tap opens gold lack with goldAndDiamond at
        // 1. No gold is taken and gun 2 stays unowned.
        Hub(300);
        Play.Click("Top/StoreBtn");
        Play.Click(Store + "Page0/List/G2/gunGoldBuy");
        Assert.NotNull(Play.Panel(EnumUIType.GoldLackPagePanel));
        Assert.Equal(1, DM.goldAndDiamond);
        Assert.Equal(300, DM.GetGoldNum());
        Assert.Equal(0, PlayerPrefs.GetInt("SaveGunI2IsHave"));

        // Go closes the store and starts the gold level without the hub's bars
        Assert.DoesNotContain("Error", Play.Log(() => Play.Click("GoldLackPagePanel/goBtn")));
        // Five seconds let the level load before chapter 26, the game panel and the absence of
        // both hub bars are checked.
        Host.Seconds(5);
        Assert.Equal(26, DM.curSelectChapterI);
        Assert.NotNull(Play.Panel(EnumUIType.GamePanel));
        Assert.Null(Play.Panel(EnumUIType.Top));
        Assert.Null(Play.Panel(EnumUIType.Underframe));
    }

    // The locked card's only button opens the gift packs (billing) and sells nothing, their VIP button buys VIP with the hub
    // closed; the wheel button opens the turntable.
    [Fact]
    public void LockedGunButtonOpensGiftPacksThatSellVipAndWheelButtonTheTurntable()
    {
        Hub(0, 3000);
        Play.Click("SelectGunPanel/GunsBtn");
        Play.Click(Store + "Tabs/Tab2");
        // The locked G4 card's gunGoldBuyClock tap leaves all 3000 diamonds in place and gun 4
        // unowned.
        Play.Click(Store + "Page2/List/G4/gunGoldBuyClock");
        Assert.NotNull(Play.Panel(EnumUIType.LuckyGiftPanel));
        Assert.Equal(3000, DM.GetDiamondNum());
        Assert.Equal(0, PlayerPrefs.GetInt("SaveGunI4IsHave"));
        // With ChargeResultForTest true the next charge succeeds, so vipBtn makes guns 13 and 15
        // owned and saves IsVip as 1.
        GMGSDK.ChargeResultForTest = true;
        Play.Click("LuckyGiftPanel/vipBtn");
        Assert.True(DM.haveGuns[13].isHave && DM.haveGuns[15].isHave);
        Assert.Equal(1, PlayerPrefs.GetInt("IsVip"));
        // Escape gets two frames to take effect before the gift packs' close button is tapped.
        Host.Key(KeyCode.Escape);
        Host.Frames(2);
        Play.Click("LuckyGiftPanel/closeBtn");
        Play.Click(Store + "turntableBtn");
        Assert.NotNull(Play.Panel(EnumUIType.TurntablePanel));
        // The turntable replaces the store, so the store panel is gone once the turntable is open.
        Assert.Null(Play.Panel(EnumUIType.GunStorePagePanel));
    }

    // The mask over a gun ("Pass 5 levels to unlock") stops the tap on its buy button until the levels are passed.
    [Fact]
    public void MaskedGunSellsOnlyOnceItsLevelsArePassed()
    {
        // pass takes -1 and then 5 (step 6), so the same purchase is tried with no level passed
        // and again with five passed.
        for (int pass = -1; pass <= 5; pass += 6)
        {
            Hub(6000);
            // The passed-chapter count goes into the save, and the restart makes the game load it.
            PlayerPrefs.SetInt("savePassChapterI", pass);
            Play.Start(restart: true);
            Play.Click("PanelMain/startBtn");
            Play.CloseHubPopups();
            Play.Click("Top/StoreBtn");
            Play.Click(Store + "Tabs/Tab1");
            Play.Click(Store + "Page1/List/G7/gunGoldBuy");
            // G7 costs all 6000 gold. With pass 5 the balance drops to 0 and gun 7 is owned; with
            // -1 the mask takes the tap and nothing changes.
            Assert.Equal(pass == 5 ? 0 : 6000, DM.GetGoldNum());
            Assert.Equal(pass == 5 ? 1 : 0, PlayerPrefs.GetInt("SaveGunI7IsHave"));
        }
    }

    // Level 2 reaches the gun-upgrade achievement's first tier (2), which pays 2 gold.
    [Fact]
    public void UpgradeChargesGunDataCostCountsForGunUpgradesThenGoldLack()
    {
        Hub(300);
        Play.Click("SelectGunPanel/arGunBtn");
        Play.Click("GunUpgradePanel/upgradeBtn");
        // 300 gold minus the upgrade leaves 100, so going from level 1 to 2 costs 200, and
        // Achievement6 reaches 2.
        Assert.Equal(100, DM.GetGoldNum());
        Assert.Equal((2, 2), (PlayerPrefs.GetInt("SaveGunI0Level"), PlayerPrefs.GetInt("Achievement6")));
        Play.Click("Top/AchievementBtn");
        Play.Click("Top/Ach/U/A6/get");
        Assert.Equal((102, 1), (DM.GetGoldNum(), PlayerPrefs.GetInt("AchievementLevel6")));
        Play.Click("Top/Ach/backBtn");
        // A second's wait after leaving the achievement panel comes before the upgrade page is
        // tapped again.
        Host.Seconds(1);
        // Going from level 2 to 3 costs more than 102 gold, so gold lack opens and neither the
        // level nor the gold changes.
        Play.Click("GunUpgradePanel/upgradeBtn");
        Assert.NotNull(Play.Panel(EnumUIType.GoldLackPagePanel));
        Assert.Equal(2, PlayerPrefs.GetInt("SaveGunI0Level"));
        Assert.Equal(102, DM.GetGoldNum());
    }

    [Fact]
    public void UpgradeStopsAtGunMaxLevel()
    {
        Hub(9999);
        // The level is set straight to the cap, and the assertion below shows that the cap is 10.
        DM.haveGuns[0].gunLevel = DM.gunMaxLevel;
        Play.Click("SelectGunPanel/arGunBtn");
        // At the cap the tap charges nothing and does not fall back to gold lack, even with 9999
        // gold available.
        Play.Click("GunUpgradePanel/upgradeBtn");
        Assert.Equal(9999, DM.GetGoldNum());
        Assert.Equal(10, DM.haveGuns[0].gunLevel);
        Assert.Null(Play.Panel(EnumUIType.GoldLackPagePanel));
    }

    /// <summary>
    /// Taps one of the skin panel's arrows, then lets half a second of play pass before the next
    /// tap.
    /// </summary>
    static void Turn(string btn)
    {
        Play.Click("GunSkinPanel/" + btn);
        Host.Seconds(0.5f);
    }

    // Two skins bought (gold, then diamonds) count once each, for the skin achievement only.
    [Fact]
    public void SkinsBoughtCountOnceAndOneIsWornByTheGun()
    {
        // The first skin, one turn right, costs 500 gold (600 to 100). The skin two turns left of
        // it, one step left of the start, costs all 100 diamonds.
        Hub(600, 100);
        Play.Click("SelectGunPanel/arGunBtn");
        Play.Click("GunUpgradePanel/skinBtn");
        Turn("rightBtn");
        Play.Click("GunSkinPanel/buyBtn");
        Assert.Equal(100, DM.GetGoldNum());
        Assert.Equal(1, PlayerPrefs.GetInt("gunmaterials0guns2ishave"));
        Turn("leftBtn");
        Turn("leftBtn");
        Play.Click("GunSkinPanel/buyBtn");
        Assert.Equal((2, 0), (PlayerPrefs.GetInt("Achievement21"), PlayerPrefs.GetInt("Achievement6")));
        Assert.Equal((0, 100), (DM.GetDiamondNum(), DM.GetGoldNum()));
        // useBtn saves skin index 1 for gun 0, and the upgrade page is still open afterwards.
        Play.Click("GunSkinPanel/useBtn");
        Assert.Equal(1, PlayerPrefs.GetInt("SaveGunI0mateIndex"));
        Assert.NotNull(Play.Panel(EnumUIType.GunUpgradePanel));
    }
}
