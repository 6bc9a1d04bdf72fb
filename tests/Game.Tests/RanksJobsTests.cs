using System;
using System.Linq;
using FairyGUI;
using Xunit;
using static GuestLogin;

/// <summary>
/// The ranks' jobs as a player meets them (challenges, daily quests, the time and offline rewards,
/// the champion board and the league): a guest registered with the game server's stand-in, the
/// windows opened as the game opens them and tapped as the host taps.
/// </summary>
[Collection("EngineHost")]
public class RanksJobsTests : IDisposable
{
    private readonly GuestLogin _game = new GuestLogin(home: true);

    public void Dispose()
    {
        _game.Dispose();
    }

    [Fact]
    public void AnUnfinishedChallengesClaimCannotBeTappedAndSendsNothing()
    {
        new ChallengeWindow().Show();
        ChallengeWindow challenges = Shown<ChallengeWindow>();
        Run(30);
        foreach (ChallengeUI.ChallengeCellNode cell in challenges.mainNode.list.GetChildren().Cast<ChallengeUI.ChallengeCellNode>())
        {
            Assert.Equal("none", cell.status.selectedPage);
            Assert.False(HostView.Tap(PathOf(cell.claimBtn)), cell.titleLabel.text);
        }
        Run(20);
        Assert.Equal(0, _game.Server.Received("Challenge", "getReward"));
    }

    [Fact]
    public void DailyQuestsShopRowGoesToTheShopAndShowsThePurchaseDoneOnReturn()
    {
        new DailyQuestsWindow().Show();
        DailyQuestsWindow quests = Shown<DailyQuestsWindow>();
        Run(10);
        var row = (DailyQuestsUI.QuestsCellNode)quests.mainNode.questsList.GetChildAt(0);
        Assert.Equal("go", row.staticStatus.selectedPage);

        // The row's go opens the shop over the quests; a ticket pack bought there, the shop closed.
        Tap(row.claimBtn);
        ShopWindow shop = Shown<ShopWindow>();
        Tap(shop.mainNode.shopListNode.shopList.ticketList.GetChildAt(0));
        RunUntil(() => _game.Server.Received("Shop", "buyProduct") == 1);
        Run(20);
        Tap(Shown<CommonUI.SimpleAlertWindow>().ConfirmButton, 30);
        Tap(shop.contentPane.GetChild("closeButton"));
        Run(20);

        row = (DailyQuestsUI.QuestsCellNode)quests.mainNode.questsList.GetChildAt(0);
        Assert.Equal("1/1", row.progressLabel.text);
        Assert.Equal("complete", row.staticStatus.selectedPage);
    }
}
