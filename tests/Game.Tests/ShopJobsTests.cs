using System;
using FairyGUI;
using GameLib.NotificationCenter;
using Xunit;
using static GuestLogin;

/// <summary>
/// The shop area's jobs as a player meets them: a guest registered with the game server's
/// stand-in, then the shop, the free ad rewards, the daily check-in, the daily quests and the
/// timed reward through their windows and handlers, and the rules they rest on (a purchase the
/// player cannot pay, a second check-in the same day, an empty CD key, the daily limits). In the
/// engine's collection, because the frame loop and GRoot are shared.
/// </summary>
[Collection("EngineHost")]
public class ShopJobsTests : IDisposable
{
    private readonly GuestLogin _game = new GuestLogin();

    public void Dispose()
    {
        _game.Dispose();
    }

    private static long Resource(int id)
    {
        return DataHandler<ResourceDataHandler>.Instance.GetCacheData(id).Count;
    }

    private static T Show<T>(T window) where T : Window
    {
        SingletonData<PopupManager>.Instance.ShowWindow(window);
        Run(30);
        return window;
    }

    /// <summary>Frames pass until the server answered the action count times in all.</summary>
    private int Answered(string mod, string act, int count)
    {
        RunUntil(() => _game.Server.Received(mod, act) >= count);
        Run(20);
        return _game.Server.Received(mod, act);
    }

    private static string Screen()
    {
        return HostView.Dump();
    }

    [Fact]
    public void ShopSellsTicketsForBucksThenShowsTheLackOfBucksAndSendsNothing()
    {
        ShopWindow shop = Show(new ShopWindow());
        GList tickets = shop.mainNode.shopListNode.shopList.ticketList;
        Assert.Equal(3, tickets.numItems);
        // The senior cowboy pack's button is priced as pack 1, the junior's as pack 2.
        Assert.Equal("senior", shop.mainNode.shopListNode.shopList.seniorBtn.type.selectedPage);
        long dollars = Resource(2);
        long ticketCount = Resource(4);

        // The first ticket pack costs the new player's 50 bucks.
        ShopUI.BuyProductsBtn first = (ShopUI.BuyProductsBtn)tickets.GetChildAt(0);
        Assert.Equal("enough", first.status.selectedPage);
        Tap(first);
        Assert.Equal(1, Answered("Shop", "buyProduct", 1));
        Assert.Equal(dollars - 50, Resource(2));
        Assert.Equal(ticketCount + 5, Resource(4));
        Assert.Contains(Common.LocalizedStringForKey("BUY SUCCESS!"), Screen());
        Tap(Shown<CommonUI.SimpleAlertWindow>().ConfirmButton, 30);

        // The next costs 120: the button shows the lack, a tap asks for bucks and sends nothing.
        ShopUI.BuyProductsBtn second = (ShopUI.BuyProductsBtn)tickets.GetChildAt(1);
        Assert.Equal("lack", second.status.selectedPage);
        Tap(second);
        Run(20);
        Assert.Equal(1, _game.Server.Received("Shop", "buyProduct"));
        Assert.NotNull(SingletonData<PopupManager>.Instance.GetWindow("ShortResourceAlertNode"));
        Assert.Equal(ticketCount + 5, Resource(4));
    }

    [Fact]
    public void GoldPackOnOfferShowsForSaleWithItsRefreshCountdownAndAShortPlayerIsAskedForBucks()
    {
        // Mine 1 activated: the player at level 2, where the first gold pack is on offer.
        DataHandler<MantoDataHandler>.Instance.WebActivate(1);
        RunUntil(() => DataHandler<UserDataHandler>.Instance.GameUserData.userLevel == 2);
        ShopWindow shop = Show(new ShopWindow());
        GList packs = shop.mainNode.shopListNode.shopList.goldList;
        Assert.Equal(1, packs.numItems);
        ShopUI.BuyGiftBtn pack = (ShopUI.BuyGiftBtn)packs.GetChildAt(0);
        Assert.Equal("normal", pack.type.selectedPage);
        Assert.True(pack.touchable);
        // It costs 100 bucks, the new player holds 50; it refreshes at the stand-in's next day.
        Assert.Equal("lack", pack.status.selectedPage);
        Assert.NotEqual("0s", shop.mainNode.shopListNode.shopList.timeLabel.text);

        Tap(pack);
        Assert.Equal(1, Answered("GiftPack", "checkCanBuyPack", 1));
        Assert.Equal(0, _game.Server.Received("GiftPack", "buyPack"));
        Assert.NotNull(SingletonData<PopupManager>.Instance.GetWindow("ShortResourceAlertNode"));
    }

    [Fact]
    public void GoldPackAShortPlayerCannotPayCanBeTappedAgainOnceTheBucksAlertIsClosed()
    {
        DataHandler<MantoDataHandler>.Instance.WebActivate(1);
        RunUntil(() => DataHandler<UserDataHandler>.Instance.GameUserData.userLevel == 2);
        ShopWindow shop = Show(new ShopWindow());
        ShopUI.BuyGiftBtn pack = (ShopUI.BuyGiftBtn)shop.mainNode.shopListNode.shopList.goldList.GetChildAt(0);
        Tap(pack);
        Assert.Equal(1, Answered("GiftPack", "checkCanBuyPack", 1));

        // The bucks alert closed, the pack takes a tap again and checks again.
        Tap(Shown<ShortResourceAlertWindow>().contentPane.GetChild("closeButton"), 30);
        Tap(pack);
        Assert.Equal(2, Answered("GiftPack", "checkCanBuyPack", 2));
        Assert.Equal(0, _game.Server.Received("GiftPack", "buyPack"));
    }

    [Fact]
    public void CdKeyWindowRefusesAnEmptyKeyAndSendsAGivenOne()
    {
        CdKeyEnterWindow window = Show(new CdKeyEnterWindow());
        long dollars = Resource(2);

        window.mainNode.inputLabel.text = string.Empty;
        Tap(window.mainNode.getVipBtn);
        Run(20);
        Assert.Equal(0, _game.Server.Received("CdKey", "exchange"));
        Assert.Contains(Common.LocalizedStringForKey("ServerErrorKey22"), Screen());
        Tap(Shown<CommonUI.SimpleAlertWindow>().ConfirmButton, 30);

        window.mainNode.inputLabel.text = "WEST-0042";
        Tap(window.mainNode.getVipBtn);
        Assert.Equal(1, Answered("CdKey", "exchange", 1));
        Assert.Equal(string.Empty, window.mainNode.inputLabel.text);
        Assert.Equal(Common.LocalizedStringForKey("SUCCESS!"), ((CommonUI.ConfirmAniNode)window.mainNode.confirmAniNode).tipsLabel.text);
        // The stand-in issues no keys, so a key gives nothing.
        Assert.Equal(dollars, Resource(2));
    }

    [Fact]
    public void FreeRewardsGiveAPrizeForEachWatchedAdThenTheBigPrizeAndCoolDown()
    {
        FreeRewardsWindow window = Show(new FreeRewardsWindow());
        AdModuleDataHandler ads = DataHandler<AdModuleDataHandler>.Instance;
        Assert.Equal("getable", window.mainNode.status.selectedPage);
        Assert.EndsWith("(0/5)", window.mainNode.bigTipsLabel.text);
        long gold = Resource(1);
        long dollars = Resource(2);

        // The ad stand-in reports the ad watched; the first prize is 1000 gold.
        Tap(window.mainNode.adBtn);
        Assert.Equal(1, Answered("AdModule", "tradeAdRewards", 1));
        Assert.Equal(1, ads.TradeAdRewardsWatchCount);
        Assert.Equal(gold + 1000, Resource(1));
        Assert.EndsWith("(1/5)", window.mainNode.bigTipsLabel.text);

        for (int watched = 2; watched <= 5; watched++)
        {
            Tap(window.mainNode.adBtn);
            Assert.Equal(watched, Answered("AdModule", "tradeAdRewards", watched));
        }
        // Five ads: the big prize (30 bucks), and the window counts down to the daily reset.
        Assert.Equal(5, ads.TradeAdRewardsWatchCount);
        Assert.Equal(dollars + 30, Resource(2));
        Assert.Equal("cooldown", window.mainNode.status.selectedPage);
        Assert.Equal(ServerErrorCode.WATCH_AD_REWARDS_COUNT_REACH_LIMIT, ads.WebGetTradeAdRewards());
        Run(20);
        Assert.Equal(5, _game.Server.Received("AdModule", "tradeAdRewards"));
    }

    [Fact]
    public void CheckInGivesTodaysRewardOnceAndTheWindowRefusesASecondClaim()
    {
        CheckInRewardDataHandler checkIn = DataHandler<CheckInRewardDataHandler>.Instance;
        DailyRwardsWindow window = Show(new DailyRwardsWindow());
        GButton grab = window.mainNode.mainNode.grabButton;
        GList days = window.mainNode.mainNode.list;
        Assert.Equal(7, days.numItems);
        Assert.Equal("notCheckedIn", ((DailyUI.DailyRewardCellNode)days.GetChildAt(0)).status.selectedPage);
        Assert.False(grab.grayed);
        SingletonData<PopupManager>.Instance.HideAllWindow();
        Run(10);

        // The claim the grab button sends (its animation runs on the home screen).
        long gold = Resource(1);
        Assert.Equal(ServerErrorCode.NO_ERROR, checkIn.webCheckIn());
        Assert.Equal(1, Answered("CheckInReward", "checkIn", 1));
        Assert.True(checkIn.getCheckInRewardData().CheckIn);
        Assert.Equal(1, checkIn.getCheckInRewardData().SequenceIndex);
        Assert.Equal(gold + 1000, Resource(1));

        // Day 1 is marked, and the grab button can no longer be tapped today.
        window = Show(new DailyRwardsWindow());
        days = window.mainNode.mainNode.list;
        Assert.Equal("checkedIn", ((DailyUI.DailyRewardCellNode)days.GetChildAt(0)).status.selectedPage);
        Assert.Equal("none", ((DailyUI.DailyRewardCellNode)days.GetChildAt(1)).status.selectedPage);
        Assert.True(window.mainNode.mainNode.grabButton.grayed);
        Assert.False(HostView.Tap(PathOf(window.mainNode.mainNode.grabButton)));
        Run(20);
        Assert.Equal(1, _game.Server.Received("CheckInReward", "checkIn"));
        Assert.Equal(gold + 1000, Resource(1));
    }

    [Fact]
    public void DailyQuestCountsAShopPurchaseAndItsRewardIsClaimedOnce()
    {
        ShopWindow shop = Show(new ShopWindow());
        Tap(shop.mainNode.shopListNode.shopList.ticketList.GetChildAt(0));
        Answered("Shop", "buyProduct", 1);
        SingletonData<PopupManager>.Instance.HideAllWindow();
        Run(10);

        DailyQuestsWindow window = Show(new DailyQuestsWindow());
        DailyQuestsUI.QuestsCellNode shopQuest = (DailyQuestsUI.QuestsCellNode)window.mainNode.questsList.GetChildAt(0);
        Assert.Equal("1/1", shopQuest.progressLabel.text);
        Assert.Equal("complete", shopQuest.staticStatus.selectedPage);
        Assert.Equal("0/6", window.mainNode.topCellNode.progressLabel.text);
        long gold = Resource(1);

        Tap(shopQuest.claimBtn);
        Assert.Equal(1, Answered("DailyQuests", "getReward", 1));
        Assert.Equal(gold + 2000, Resource(1));
        DailyQuestsData claimed = DataHandler<DailyQuestsDataHandler>.Instance.GetDailyQuestsDataList().Find(q => q.Id == (int)DailyQuestsType.Shop);
        Assert.True(claimed.Claim);
        Assert.Equal(1, DataHandler<DailyQuestsDataHandler>.Instance.GetCompleteAllDailyQuestsData().Count);

        // A claimed quest's button does nothing more.
        DailyQuestsUI.QuestsCellNode row = null;
        for (int i = 0; i < window.mainNode.questsList.numChildren; i++)
        {
            DailyQuestsUI.QuestsCellNode cell = (DailyQuestsUI.QuestsCellNode)window.mainNode.questsList.GetChildAt(i);
            if (cell.progressLabel.text == "1/1" && cell.staticStatus.selectedPage == "claim")
            {
                row = cell;
            }
        }
        Assert.NotNull(row);
        HostView.Tap(PathOf(row.claimBtn));
        Run(20);
        Assert.Equal(1, _game.Server.Received("DailyQuests", "getReward"));
        Assert.Equal(gold + 2000, Resource(1));
    }

    [Fact]
    public void TimedRewardDrawnAfterTheLoginGivesItsSpeedUpProps()
    {
        // As the home screen does: a reward drawn once the login ended, claimed by a tap.
        TimeRewardData drawn = DataHandler<TimeRewardDataHandler>.Instance.DoPlayReward();
        Assert.NotNull(drawn);
        ObjectKeyCount reward = ConfigHandler<RewardDataHandler>.Instance.GetFirstReward(drawn.RewardId);
        ObjectConfig props = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(reward.Key);
        Assert.Equal("speedUpProps", props.Type);
        SpeedUpPropsData held = DataHandler<SpeedUpPropsDataHandler>.Instance.GetCacheData(props.Fid);
        long count = held.Count;
        int claimed = 0;
        NotificationCenter.Default.Register(TimeRewardDataHandler.GetRewardNotification, this, msg => claimed = ObjectConvert.toInt(msg.UserInfo, 0));
        try
        {
            DataHandler<TimeRewardDataHandler>.Instance.WebRewardGetReward(drawn.RewardId);
            Answered("TimeReward", "getReward", 1);
            Assert.Equal(drawn.RewardId, claimed);
            Assert.Equal(count + reward.Count, held.Count);
        }
        finally
        {
            NotificationCenter.Default.RemoveRegister(TimeRewardDataHandler.GetRewardNotification, this, null);
        }
    }
}
