using System;
using System.Collections.Generic;
using FairyGUI;
using GameHTTP;
using GameLib.NotificationCenter;
using Xunit;
using static GuestLogin;

/// <summary>
/// The trade jobs that the mines' tests leave: the alliance's train orders, as a new player who
/// has opened a mine and founded an alliance plays them against the game server's stand-in.
/// </summary>
[Collection("EngineHost")]
public class TradeJobsTests : IDisposable
{
    private readonly GuestLogin _game = new GuestLogin(home: true);

    public void Dispose()
    {
        _game.Dispose();
    }

    private static AllianceDataHandler Alliances
    {
        get { return DataHandler<AllianceDataHandler>.Instance; }
    }

    [Fact]
    public void ATrainsWagonTakesItsMembersOreAndOnceFullPaysEachDonorOnce()
    {
        _game.Send("Manto", "activateManto", () => DataHandler<MantoDataHandler>.Instance.WebActivate(1));
        _game.Send("Alliance", "create", () =>
            Assert.Equal(ServerErrorCode.NO_ERROR, Alliances.CreateAlliance("Wagoneers", string.Empty, 1, AllianceJoinType.Join, 1)));
        MinesJobsTests.Collect(1, 300);

        // The leader starts the train: a wagon for each of the pools, the first wanting 300 coal.
        _game.Send("Alliance", "startTrade", () => Assert.Equal(ServerErrorCode.NO_ERROR, Alliances.StartTrade()));
        AllianceTradeInfoData train = Alliances.MyAllianceData.ActivityData.TradeData.CurrentInfoData;
        Assert.Equal(3, train.OrderList.Count);
        AllianceTradeOrderData coal = train.getOrderData(1);
        Assert.False(coal.checkIsFinish());
        Assert.Equal(ServerErrorCode.ALLIANCE_TRADE_NO_DONATE, Alliances.ClaimTradeReward(1));

        // Loaded in two goes: the coal leaves the storage, and the full wagon can be claimed.
        _game.Send("Alliance", "donateTrade", () => Alliances.DonateTrade(1, 100));
        Assert.Equal(200, Count("ore1"));
        Assert.Equal(100, coal.getUserDonateCount(_game.UserId));
        _game.Send("Alliance", "donateTrade", () => Alliances.DonateTrade(1, 200));
        Assert.Equal(0, Count("ore1"));
        Assert.True(coal.canClaim(_game.UserId));

        // Its reward (3000 gold) comes once.
        long gold = Count("resourceGold");
        _game.Send("Alliance", "claimTradeReward", () => Assert.Equal(ServerErrorCode.NO_ERROR, Alliances.ClaimTradeReward(1)));
        Assert.Equal(gold + 3000, Count("resourceGold"));
        Assert.True(coal.checkIsClaim(_game.UserId));
        Assert.Equal(ServerErrorCode.ALLIANCE_TRADE_CLAIMED, Alliances.ClaimTradeReward(1));

        // Left again, so that no alliance channel stays open for the tests after.
        _game.Send("Alliance", "quit", () => Alliances.QuitAlliance());
        Assert.False(Alliances.HadAlliance);
    }

    [Fact]
    public void ATrainWhoseWagonsNobodyHasClaimedComesWithoutAClaimList()
    {
        _game.Send("Alliance", "create", () =>
            Assert.Equal(ServerErrorCode.NO_ERROR, Alliances.CreateAlliance("Wagoneers", string.Empty, 1, AllianceJoinType.Join, 1)));

        // The alliance's train as its info brings it: the coal wagon with the player's 100 coal, and
        // no claim list, as nobody has claimed from it yet.
        int end = NTPManger.Instance.time + 3600;
        Alliances.MyAllianceData.ReloadData(new Dictionary<string, object> { ["activity"] = new Dictionary<string, object> { ["trade"] = new Dictionary<string, object> { ["current"] = new Dictionary<string, object>
        {
            ["deadline"] = end, ["cooldown"] = end,
            ["order"] = new Dictionary<string, object> { ["1"] = new Dictionary<string, object> { ["configId"] = 1, ["donate"] = new Dictionary<string, object> { [_game.UserId.ToString()] = 100 } } },
        } } } });
        AllianceTradeOrderData coal = Alliances.MyAllianceData.ActivityData.TradeData.CurrentInfoData.getOrderData(1);
        Assert.Equal(100, coal.getUserDonateCount(_game.UserId));
        Assert.False(coal.checkIsClaim(_game.UserId));

        _game.Send("Alliance", "quit", () => Alliances.QuitAlliance());
    }

    [Fact]
    public void AnOrderSectionsGroupIsDealtAndATradeHandedInPaysWhatItShowsADeletedOnesCooldownIsSkipped()
    {
        OrderSectionDataHandler sections = DataHandler<OrderSectionDataHandler>.Instance;
        _game.Send("Manto", "activateManto", () => DataHandler<MantoDataHandler>.Instance.WebActivate(1));
        MinesJobsTests.Collect(1, 20);

        // The first refresh deals the first set's first group: three trades of mine 1's coal.
        _game.Send("OrderSection", "refreshTradeGroup", () => sections.WebRefreshTradeGroup());
        List<OrderSectionData> trades = sections.GetAllTradeDatas();
        Assert.Equal(3, trades.Count);
        Assert.True(sections.HasTradeCanComplete());

        // Handed in: the coal goes, the gold that the card shows comes, the card goes.
        OrderSectionData first = trades[0];
        long gold = Count("resourceGold") + first.rewards.Find(r => r.Key == "resourceGold").Count;
        _game.Send("OrderSection", "completeTrade", () => Assert.Equal(ServerErrorCode.NO_ERROR, sections.WebCompleteTrade(first.Id)));
        Assert.Equal(10, Count("ore1"));
        Assert.Equal(gold, Count("resourceGold"));
        Assert.False(first.Visible);

        // Deleted, the slot cools down; skipped, the next refresh deals it again.
        OrderSectionData second = trades[1];
        _game.Send("OrderSection", "deleteTrade", () => sections.WebDeleteTrade(new List<int> { second.Id }));
        Assert.True(second.IsCooldowning);
        _game.Send("OrderSection", "speedUpCoolDown", () => Assert.Equal(ServerErrorCode.NO_ERROR, sections.WebSpeedUpCooldown(second.Id)));
        _game.Send("OrderSection", "refreshTradeGroup", () => sections.WebRefreshTradeGroup());
        Assert.True(second.HasTrade);

        // The set's refresh, asked before the set is done, changes nothing.
        _game.Send("OrderSection", "refreshTrade", () => sections.RefreshTrade());
        Assert.Equal(1, sections.CurrentSetId);
    }
}

/// <summary>The trade tab's fuse unlock as the home plays it, on a home of its own.</summary>
[Collection("EngineHost")]
public class TradeHomeTests
{
    [Fact]
    public void TheFuseBuildingsUnlockBringsTheFuseListBackAndANewRecipesCellGivesTouchBack()
    {
        HomeTests.WithNewPlayer(() =>
        {
            // The building's unlock effect hides the fuse list until its UnlockComplete frame.
            EducationUI.EducationNode home = EducationUI.EducationNode.educationNode;
            home.subTopBar.tradeBar.PlayUnlockTabAni(1);
            Assert.False(home.tradeNode.visible);
            RunUntil(() => home.tradeNode.visible, 300);
            Assert.True(home.tradeNode.visible);

            // A recipe's cell pops in after its unlock; the trade node gives touch back at the
            // transition's end, hooked once it plays.
            EducationUI.FuseCellNode cell = (EducationUI.FuseCellNode)UIPackage.CreateObject("EducationUI", "FuseCellNode");
            bool ended = false;
            cell.showTra.Play();
            cell.showTra.SetHook("end", () => ended = true);
            RunUntil(() => ended, 60);
            cell.Dispose();
            Assert.True(ended);
        });
    }
}
