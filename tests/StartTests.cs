/*
 * Checks the launch: loading ends on the main menu with the user id and a new save's 300 gold,
 * sharing pays 50 diamonds once and survives a restart, and the back button quits.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void LoadingGivesWayToMainMenuWithUid()
    {
        Play.Start();
        Assert.Null(Play.Panel(EnumUIType.PanelLoading));
        Assert.NotNull(Play.Panel(EnumUIType.PanelMain));
        Assert.Equal(GMGSDK.user.getUid(), Play.Text("PanelMain/Uid"));
        Assert.Equal(300, DataManager.Instance.GetGoldNum());
    }

    [Fact]
    public void ShareCreditsFiftyDiamondsOnlyOnce()
    {
        Play.Start();
        int diamonds = DataManager.Instance.GetDiamondNum();
        Play.Click("PanelMain/shareBtn");
        Assert.NotNull(Play.Panel(EnumUIType.AwardPagePanel));
        Assert.Equal(diamonds + 50, DataManager.Instance.GetDiamondNum());
        Assert.False(Play.Find("PanelMain/shareBtn").activeSelf);
        // Escape, given two frames, closes the award page and leaves the main menu in place.
        Host.Key(KeyCode.Escape);
        Host.Frames(2);
        Assert.Null(Play.Panel(EnumUIType.AwardPagePanel));
        Assert.NotNull(Play.Panel(EnumUIType.PanelMain));

        // After the restart the diamonds are still there and share stays hidden, so its use was
        // saved.
        Play.Start(restart: true);
        Assert.Equal(diamonds + 50, DataManager.Instance.GetDiamondNum());
        Assert.False(Play.Find("PanelMain/shareBtn").activeSelf);
    }

    [Fact]
    public void BackButtonQuits()
    {
        Play.Start();
        Play.Click("PanelMain/BackBtn");
        Assert.True(Host.Quit);
    }
}
