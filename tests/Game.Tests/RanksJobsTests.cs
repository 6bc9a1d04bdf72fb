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

    /// <summary>A cowboy hired by mod.act, then the champion team window, which puts him up; the team's power it shows.</summary>
    private string PutUpTeam(string mod, string act, Action hire)
    {
        _game.Send(mod, act, hire);
        _game.Send("BattlePrepare", "uploadBattleTeam", () => new EducationUI.BattleTeamChooseWindow(BattleModeType.CupRank, "Rival", 0, 0).Show());
        string power = ((CommonUI.CowboyCombatNode)Shown<EducationUI.BattleTeamChooseWindow>().contentPane.GetChild("cowboyLabel")).valueLabel.text;
        CloseWindows();
        return power;
    }

    [Fact]
    public void ChampionBoardShowsEachPlayersPowerAsItsOwnTeamWindowShowsIt()
    {
        // Two players, each with a cowboy of its own put up: one made of pieces, one from the pack.
        string first = PutUpTeam("CowboyPiece", "compose", () => DataHandler<CowboyPieceDataHandler>.Instance.WebCompose(1));
        _game.Register();
        string second = PutUpTeam("CowboyPackage", "useCowboyPackage", () => DataHandler<CowboyPackageDataHandler>.Instance.WebUse(2));
        Assert.NotEqual(first, second);

        new ChampionMainWindow(true).Show();
        GList list = Shown<ChampionMainWindow>().contentPane.GetChild("list").asList;
        RunUntil(() => list.numChildren == 2);
        Assert.Equal(new[] { first, second }, list.GetChildren().Select(cell => ((CommonUI.CowboyCombatNode)((ChampionBoardUI.ChampionBoardCellNode)cell).powerNode).valueLabel.text));
    }
}
