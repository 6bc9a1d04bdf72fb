using System;
using System.Collections.Generic;
using System.Threading;
using FairyGUI;
using GameHTTP;
using GameLib.NotificationCenter;
using Xunit;
using static GuestLogin;

/// <summary>
/// The mines' jobs as a new player plays them against the game server's stand-in: a mine
/// activated, its gold collected, the next one unlocked and sped up; foremen on a mine and their
/// skill; orders, trades and fuses; train orders; the storage; the backpack's sales; speed-up props.
/// Each test registers a guest and loads the configs as the loading screen does, then goes through
/// the handlers (and windows) that the game's nodes call.
/// </summary>
[Collection("EngineHost")]
public class MinesJobsTests : IDisposable
{
    private readonly GuestLogin _game = new GuestLogin(home: true);

    public void Dispose()
    {
        _game.Dispose();
    }

    /// <summary>Sends through a handler and waits for the answer's notification; the answer's error code.</summary>
    private static ServerErrorCode Answer(string notification, Func<ServerErrorCode> send)
    {
        ServerErrorCode answer = (ServerErrorCode)(-1);
        object owner = new object();
        NotificationCenter.Default.Register(notification, owner, (message) => { answer = ((HTTPMessage)message.UserInfo).ErrorCode; });
        try
        {
            ServerErrorCode sent = send();
            if (sent != ServerErrorCode.NO_ERROR)
            {
                return sent;
            }
            RunUntil(() => answer != (ServerErrorCode)(-1));
            return answer;
        }
        finally
        {
            NotificationCenter.Default.RemoveRegister(notification, owner, null);
        }
    }

    private static MantoDataHandler Mines
    {
        get { return DataHandler<MantoDataHandler>.Instance; }
    }

    private static long Gold
    {
        get { return Count("resourceGold"); }
    }

    [Fact]
    public void FirstMineActivatedProducesGoldThatACollectBringsInAndTheNextMineIsUnlockedAndSpedUpWithDollars()
    {
        Assert.Equal(MantoStatus.Unlocked, Mines.GetCacheData(1).Status);
        Assert.Equal(ServerErrorCode.NO_ERROR, Answer("MantoActivateResult", () => Mines.WebActivate(1)));

        // Its gold and ore lines run from now, the activation reward has raised the player to
        // level 2, and the next mine shows locked.
        MantoData first = Mines.GetCacheData(1);
        Assert.Equal(MantoStatus.Activate, first.Status);
        Assert.Equal(2, first.productLineDatas.Count);
        Assert.Equal(2, DataHandler<UserDataHandler>.Instance.GameUserData.userLevel);
        Assert.Equal(MantoStatus.Locked, Mines.GetCacheData(2).Status);
        long gold = Gold;

        // A unit of the gold line's time later, the automatic collect (EducationNode.AutoCollect)
        // takes the gold that it shows and sends it in.
        Thread.Sleep(5200);
        Assert.True(first.Collect(true, "resource"));
        Assert.Equal(ServerErrorCode.NO_ERROR, Answer("MantoCollectResult", () => { Mines.WebCollect(); return ServerErrorCode.NO_ERROR; }));
        Assert.True(Gold >= gold + 10, "gold " + gold + " -> " + Gold);
        Assert.Equal(0, first.goldLineDatas[0].ProductCount);

        // With the gold storage full, a collect takes nothing and reports it full (for a tap the
        // mine node then offers the storage).
        Collect(1, DataHandler<StorageDataHandler>.Instance.GetCacheData(1).Limit, true);
        bool full = false;
        MantoDataCollectEvent seen = (a, p, lines, mineStorageFull, type, automatic) => full = mineStorageFull && lines.Count == 0 && type == "gold";
        first.collectEvent += seen;
        Thread.Sleep(5200);
        Assert.False(first.Collect(true, "resource"));
        first.collectEvent -= seen;
        Assert.True(full);

        // Mine 2: its unlock runs five minutes, which five dollars finish.
        Assert.Equal(ServerErrorCode.NO_ERROR, Answer("MantoUnlockResult", () => Mines.WebUnlock(2)));
        Assert.Equal(MantoStatus.Unlocking, Mines.GetCacheData(2).Status);
        Assert.Equal(5, Mines.GetCacheData(2).UnlockRemainingCostCount);
        Assert.Equal(ServerErrorCode.NO_ERROR, Answer("MantoSpeedUpMantoUnlockByTypeResult", () => Mines.WebSpeedUpMantoUnlockByType(2, "isUsingDollar")));
        Assert.Equal(MantoStatus.Unlocked, Mines.GetCacheData(2).Status);
        Assert.Equal(ServerErrorCode.NO_ERROR, Answer("MantoActivateResult", () => Mines.WebActivate(2)));
        Assert.Equal(MantoStatus.Activate, Mines.GetCacheData(2).Status);
        Assert.Equal(3, DataHandler<UserDataHandler>.Instance.GameUserData.userLevel);
    }

    /// <summary>Mines 1 and 2 activated, mine 2 unlocked with dollars: the player at level 3.</summary>
    private void TwoMines()
    {
        Assert.Equal(ServerErrorCode.NO_ERROR, Answer("MantoActivateResult", () => Mines.WebActivate(1)));
        Assert.Equal(ServerErrorCode.NO_ERROR, Answer("MantoUnlockResult", () => Mines.WebUnlock(2)));
        Assert.Equal(ServerErrorCode.NO_ERROR, Answer("MantoSpeedUpMantoUnlockByTypeResult", () => Mines.WebSpeedUpMantoUnlockByType(2, "isUsingDollar")));
        Assert.Equal(ServerErrorCode.NO_ERROR, Answer("MantoActivateResult", () => Mines.WebActivate(2)));
    }

    /// <summary>Mine 1 activated, and the cowboy that pack 2 gives put on it as its foreman.</summary>
    private ForemanData CowboyOnMineOne()
    {
        ForemanDataHandler foremen = DataHandler<ForemanDataHandler>.Instance;
        Assert.Equal(ServerErrorCode.NO_ERROR, Answer("MantoActivateResult", () => Mines.WebActivate(1)));
        Assert.Equal(ServerErrorCode.NO_ERROR, Answer("CowboyPackageUseResult", () => DataHandler<CowboyPackageDataHandler>.Instance.WebUse(2)));
        ForemanData cowboy = foremen.GetHighStarSortForemans()[0];
        Assert.Equal(ServerErrorCode.NO_ERROR, Answer("AssignForemanResult", () => foremen.WebAssignForeman(1, cowboy.Id)));
        return cowboy;
    }

    /// <summary>
    /// What a mine's line has made (its ore, or its gold), brought in as the game's collect sends
    /// it (a count the client counted) and its answer applied, without waiting for the line.
    /// </summary>
    internal static void Collect(int mantoId, long count, bool gold = false)
    {
        MantoData manto = Mines.GetCacheData(mantoId);
        int line = (gold ? manto.goldLineDatas : manto.oreLineDatas)[0].Id;
        Answer("MantoCollectResult", () =>
        {
            WebSocketRequest request = WebSocketRequest.CreateRequest("Manto", "collect", (q, r) =>
            {
                ConfigHandler<ModuleManager>.Instance.SetObjects(DictionaryConvert.dictionaryValue(r.Data.toDictionary(), "changeObject"));
                NotificationCenter.Default.Post("MantoCollectResult", q, r);
            });
            request.SetParams("mantos", new List<object> { new Dictionary<string, object> { ["mantoId"] = mantoId, ["lines"] = new List<object> { new Dictionary<string, object> { ["instanceId"] = line, ["count"] = count } } } });
            request.RequestStart();
            return ServerErrorCode.NO_ERROR;
        });
    }

    /// <summary>Mine 1 activated and mine 2 unlocking, shown by its unlocking node on the stage.</summary>
    EducationUI.MantoUnlockingNode UnlockingNodeOfMine2()
    {
        Assert.Equal(ServerErrorCode.NO_ERROR, Answer("MantoActivateResult", () => Mines.WebActivate(1)));
        Assert.Equal(ServerErrorCode.NO_ERROR, Answer("MantoUnlockResult", () => Mines.WebUnlock(2)));
        var node = EducationUI.MantoUnlockingNode.CreateInstance();
        GRoot.inst.AddChild(node);
        node.MantoData = Mines.GetCacheData(2);
        return node;
    }

    [Fact]
    public void AnUnlocksInstagramFollowSpeedsItUpWhenThePlayerIsBackFromThePage()
    {
        var node = UnlockingNodeOfMine2();
        // The page opens (the player leaves the game) and the speed-up is asked on the return.
        _game.Send("Manto", "speedUpMantoUnlockByType", () => Tap(node.insButton));
        node.Dispose();
    }

    [Fact]
    public void AnUnlocksAdTakesTheMinesShareOfTheTimeLeft()
    {
        var node = UnlockingNodeOfMine2();
        MantoData mine = node.MantoData;
        int expected = mine.unlockRemainingTime * (100 - mine.config.MinusGoldPercentage) / 100;
        // The ad stand-in reports the ad watched: mine 2's row takes its percentage (20) of the 5m left.
        _game.Send("Manto", "speedUpMantoUnlockByType", () => Tap(node.adsButton));
        node.Dispose();
        Assert.InRange(mine.unlockRemainingTime, expected - 3, expected + 1);
        Assert.Equal(1, mine.viewAdCount);
    }

    [Fact]
    public void AMineOpensOnlyAfterTheOneBeforeIsActiveAndOnlyAnUnlockedMineActivates()
    {
        // Mine 2 is hidden while mine 1 is not active: neither its unlock nor its activation goes out.
        Assert.Equal(MantoStatus.None, Mines.GetCacheData(2).Status);
        Assert.Equal(ServerErrorCode.UNLOCK_NOT_FINISH, Mines.WebUnlock(2));
        Assert.Equal(ServerErrorCode.UNLOCK_NOT_FINISH, Mines.WebActivate(2));
        Assert.Equal(ServerErrorCode.NO_ERROR, Answer("MantoActivateResult", () => Mines.WebActivate(1)));
        // Still locked, and a mine being unlocked cannot be activated before its time is up.
        Assert.Equal(ServerErrorCode.UNLOCK_NOT_FINISH, Mines.WebActivate(2));
        Assert.Equal(ServerErrorCode.NO_ERROR, Answer("MantoUnlockResult", () => Mines.WebUnlock(2)));
        Assert.Equal(ServerErrorCode.UNLOCK_NOT_FINISH, Mines.WebActivate(2));
        Assert.Equal(ServerErrorCode.UNLOCK_NOT_FINISH, Mines.WebUnlock(2));
        Assert.Equal(0, _game.Server.Received("Manto", "speedUpMantoUnlockByType"));
        // Mine 3 waits for level 4, which the home shows on its lock.
        Assert.False(Mines.GetCacheData(3).canUnlockByUserLevel);
    }

    [Fact]
    public void ALineWhoseConfigTheClientLacksLeavesTheRestOfTheUpdateApplied()
    {
        Assert.Equal(ServerErrorCode.NO_ERROR, Answer("MantoActivateResult", () => Mines.WebActivate(1)));
        int gold = Mines.GetCacheData(1).goldLineDatas[0].Id;

        // One update brings a line on mine 1 whose configId the productLine config has no row for,
        // then mine 1's gold line: the unknown line is held and the gold line still takes its count.
        ConfigHandler<ModuleManager>.Instance.SetObjects(new Dictionary<string, object> { ["productLine"] = new Dictionary<string, object> { ["main"] = new Dictionary<string, object>
        {
            ["99"] = new Dictionary<string, object> { ["id"] = 99, ["configId"] = 999, ["mantoId"] = 1, ["activated"] = true },
            [gold.ToString()] = new Dictionary<string, object> { ["current"] = 40 },
        } } });
        Assert.Null(DataHandler<ProductLineDataHandler>.Instance.GetCacheData(99).Config);
        Assert.Equal(40, DataHandler<ProductLineDataHandler>.Instance.GetCacheData(gold).Current);
    }

    [Fact]
    public void ALockedMinesRewardButtonShowsAtTheMileageUnlockAndOpensTheMileageRewardsWhoseClaimPays()
    {
        // The reward button of a locked mine is hidden until the unlock system opens the mileage
        // rewards (level 2, which mine 1's activation brings).
        EducationUI.MantoUnlockBtn node = EducationUI.MantoUnlockBtn.CreateInstance();
        GRoot.inst.AddChild(node);
        try
        {
            Assert.False(node.rewardBtn.visible);
            Assert.Equal(ServerErrorCode.NO_ERROR, Answer("MantoActivateResult", () => Mines.WebActivate(1)));
            Assert.True(node.rewardBtn.visible);

            // 1000 gold from mine 1 completes its first mileage reward, which the window offers first.
            Collect(1, 1000, true);
            Tap(node.rewardBtn);
            MantoRewardUI.MantoRewardCellNode cell = (MantoRewardUI.MantoRewardCellNode)Shown<MantoRewardWindow>().mainNode.mainNode.list.GetChildAt(0);
            Assert.Equal("claim", cell.getBtn.status.selectedPage);
            long dollars = Count("resourceDollar");
            _game.Send("Manto", "getMileageReward", () => Tap(cell.getBtn));
            Assert.Equal("claimed", cell.getBtn.status.selectedPage);
            Assert.Equal(dollars + 5, Count("resourceDollar"));
        }
        finally
        {
            node.Dispose();
        }
    }

    [Fact]
    public void ALockedMinesUnlockButtonShowsItsCostWhenThePlayersLevelOpensTheMine()
    {
        // Mine 3 waits for level 4: at level 3 its button shows the level it needs.
        TwoMines();
        EducationUI.MantoUnlockBtn node = EducationUI.MantoUnlockBtn.CreateInstance();
        GRoot.inst.AddChild(node);
        try
        {
            node.MantoData = Mines.GetCacheData(3);
            Assert.Equal("locked", node.status.selectedPage);
            // Level 4's answer opens mine 3 (unlockSystem.json): the button shows its cost to unlock.
            ConfigHandler<ModuleManager>.Instance.SetObjects(new Dictionary<string, object> { { "unlockSystem", new Dictionary<string, object> { { "manto", new Dictionary<string, object> { { "3", true } } } } } });
            Assert.Equal("normal", node.status.selectedPage);
        }
        finally
        {
            node.Dispose();
        }
    }

    [Fact]
    public void AForemanOnAMineWorksHisSkillThenItsCooldownIsSkippedAndHeLeaves()
    {
        ForemanDataHandler foremen = DataHandler<ForemanDataHandler>.Instance;
        ForemanData cowboy = CowboyOnMineOne();
        Assert.Same(cowboy, foremen.GetForemanByMantoId(1));

        // The mine's foreman node: the skill button is available, then works for the ability's time.
        EducationUI.ForemanNode node = (EducationUI.ForemanNode)UIPackage.CreateObject("EducationUI", "ForemanNode");
        ButtonUI.ForemanActivateButton skill = (ButtonUI.ForemanActivateButton)node.skillButton;
        try
        {
            node.foremanData = cowboy;
            Assert.Equal("available", skill.status.selectedPage);
            Assert.Equal(ServerErrorCode.NO_ERROR, Answer("ForemanTriggerSkillResult", () => foremen.WebTriggerSkill(new List<int> { cowboy.Id })));
            Assert.True(cowboy.EffectTime > NTPManger.Instance.time && cowboy.Cooldown > cowboy.EffectTime);
            RunUntil(() => skill.status.selectedPage == "working", 60);
            Assert.Equal("working", skill.status.selectedPage);
            Assert.Equal(ServerErrorCode.CANT_NOT_TRIGGER_SKILL, foremen.WebTriggerSkill(new List<int> { cowboy.Id }));

            // Skipping the cooldown opens at level 3 (the second mine's).
            Assert.Equal(ServerErrorCode.SPEED_UP_SKILL_NOT_UNLOCK, foremen.WebSpeedUpSkillCooldown(cowboy.Id));
            Assert.Equal(ServerErrorCode.NO_ERROR, Answer("MantoUnlockResult", () => Mines.WebUnlock(2)));
            Assert.Equal(ServerErrorCode.NO_ERROR, Answer("MantoSpeedUpMantoUnlockByTypeResult", () => Mines.WebSpeedUpMantoUnlockByType(2, "isUsingDollar")));
            Assert.Equal(ServerErrorCode.NO_ERROR, Answer("MantoActivateResult", () => Mines.WebActivate(2)));
            Assert.Equal(ServerErrorCode.NO_ERROR, Answer("SpeedUpSkillCooldownResult", () => foremen.WebSpeedUpSkillCooldown(cowboy.Id)));
            Assert.Equal(0, cowboy.CooldownRemainingTime);
        }
        finally
        {
            node.Dispose();
        }

        Assert.Equal(ServerErrorCode.NO_ERROR, Answer("RemoveForemanResult", () => foremen.WebRemoveForeman(1, cowboy.Id)));
        Assert.Null(foremen.GetForemanByMantoId(1));
        Assert.Equal(ServerErrorCode.NOT_ASSIGN_FOREMAN, foremen.WebRemoveForeman(1, cowboy.Id));
    }

    [Fact]
    public void TheForemanWindowCountsDownTheSkillHisForemanWorksAndShowsAnIdleOneReady()
    {
        ForemanDataHandler foremen = DataHandler<ForemanDataHandler>.Instance;
        ForemanData cowboy = CowboyOnMineOne();

        new ForemanWindow(Mines.GetCacheData(1)).Show();
        Assert.Equal("ready", Shown<ForemanWindow>().mainNode.currentNode.cooldownNode.status.selectedPage);
        CloseWindows();

        Assert.Equal(ServerErrorCode.NO_ERROR, Answer("ForemanTriggerSkillResult", () => foremen.WebTriggerSkill(new List<int> { cowboy.Id })));
        new ForemanWindow(Mines.GetCacheData(1)).Show();
        ForemanUI.ForemanCdNode cooldown = Shown<ForemanWindow>().mainNode.currentNode.cooldownNode;
        Assert.Equal("working", cooldown.status.selectedPage);
        Assert.NotEqual("", cooldown.timeLabel.text);
    }

    [Fact]
    public void AnOrderTakesItsOreAndPaysItsRewardAndPointsAndAShortOrderIsRefused()
    {
        OrderDataHandler orders = DataHandler<OrderDataHandler>.Instance;
        TwoMines();
        Collect(1, 25);
        OrderData coal = orders.GetCacheData(1);
        Assert.Equal(10, coal.Count);
        coal.ReloadSelectCount(2);
        long gold = Gold;
        Assert.Equal(ServerErrorCode.NO_ERROR, Answer("CompleteOrderResult", () => orders.WebCompleteTrade(1)));

        // Two of ten coal: 20 coal go, reward 211 (5 gold, 1 exp a unit) twenty times, 20 points.
        Assert.Equal(5, Count("ore1"));
        Assert.Equal(gold + 100, Gold);
        Assert.Equal(15, orders.GetCacheData(1).Count);
        Assert.Equal(20, orders.RewardBoxData.PointData.count);

        // The copper order (20 copper ore) with none held: refused before it goes out.
        orders.GetCacheData(2).ReloadSelectCount(1);
        Assert.Equal(ServerErrorCode.OBJECT_NOT_ENOUGH, orders.WebCompleteTrade(2));
        Assert.Equal(1, _game.Server.Received("Order", "complete"));
    }

    [Fact]
    public void AFuseTakesItsGoodsIsSpedUpAndItsGoodIsCollectedAndSold()
    {
        FuseSlotDataHandler fuses = DataHandler<FuseSlotDataHandler>.Instance;
        TwoMines();
        // Copper wire wants 20 coal and 10 copper ore.
        Assert.Equal(ServerErrorCode.COMPLEX_NOT_ENOUGH, fuses.WebAddComplex(1));
        Collect(1, 20);
        Collect(2, 10);
        Assert.Equal(ServerErrorCode.NO_ERROR, Answer(FuseSlotNotification.AddComplexResult, () => fuses.WebAddComplex(1)));
        FuseSlotData slot = fuses.GetCacheData(1);
        Assert.Equal(FuseSlotStatus.Fusing, slot.Status);
        Assert.Equal(0, Count("ore1"));
        Assert.Equal(0, Count("ore2"));

        Assert.Equal(ServerErrorCode.NO_ERROR, Answer(FuseSlotNotification.SpeedUpFuseResult, () => fuses.WebSpeedUpFuse(1, "isUsingDollar")));
        Assert.Equal(FuseSlotStatus.Complete, slot.Status);
        Assert.Equal(ServerErrorCode.NO_ERROR, Answer(FuseSlotNotification.CollectComplexResult, () => fuses.WebCollectComplex(1)));
        Assert.Equal(FuseSlotStatus.Empty, slot.Status);
        Assert.Equal(1, Count("complex1"));

        // Sold from the storage at its price (reward 3121: 80 gold).
        long gold = Gold;
        Assert.Equal(ServerErrorCode.NO_ERROR, Answer("SellProductResult", () => ConfigHandler<ObjectDataHandler>.Instance.WebSellProduct("complex1", 1)));
        Assert.Equal(0, Count("complex1"));
        Assert.Equal(gold + 80, Gold);
        // Ore is not for sale from the storage's cells, and the handler refuses what is not salable.
        Assert.Equal(ServerErrorCode.PRODUCT_NOT_SELL, ConfigHandler<ObjectDataHandler>.Instance.WebSellProduct("resourceGold", 1));
    }

    [Fact]
    public void StorageUpgradeIsRefusedForGoldThenRaisesItsLimit()
    {
        StorageDataHandler storage = DataHandler<StorageDataHandler>.Instance;
        Assert.Equal(100, storage.GetCacheData(3).Limit);
        // Level 2 wants 3000 gold and 5 metal (the player's dollars stand in for the metal); a new
        // player has 1000 gold.
        Assert.Equal(ServerErrorCode.GOLD_NOT_ENOUGH, storage.WebUpgradeStorage(3));
        Assert.Equal(ServerErrorCode.NO_ERROR, Answer("MantoActivateResult", () => Mines.WebActivate(1)));
        Collect(1, 2000, true);
        Assert.Equal(ServerErrorCode.NO_ERROR, Answer(StorageDataHandler.UpgradeResultNotification, () => storage.WebUpgradeStorage(3)));
        Assert.Equal(2, storage.GetCacheData(3).Level);
        Assert.Equal(200, storage.GetCacheData(3).Limit);
        Assert.Equal(1, _game.Server.Received("Storage", "upgradeStorage"));
    }

    [Fact]
    public void BackpackSellsAWeaponAndItsPriceComesIn()
    {
        WeaponData[] weapons = DataHandler<WeaponDataHandler>.Instance.GetInstanceDatasSort();
        Assert.NotEmpty(weapons);
        long gold = Gold;
        long price = ConfigHandler<RewardDataHandler>.Instance.GetFirstReward(ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig("weapon", weapons[0].ConfigId).RewardId).Count;
        Assert.Equal(ServerErrorCode.NO_ERROR, Answer("SellWeaponResult", () => ConfigHandler<ObjectDataHandler>.Instance.WebSellWeapon(weapons[0].Id)));
        Assert.Equal(weapons.Length - 1, DataHandler<WeaponDataHandler>.Instance.GetInstanceDatasSort().Length);
        Assert.Equal(gold + price, Gold);
    }

    [Fact]
    public void ASpeedUpPropIsUsedItsEffectRunsAndItRecoversLater()
    {
        SpeedUpPropsDataHandler props = DataHandler<SpeedUpPropsDataHandler>.Instance;
        TwoMines();
        SpeedUpPropsData dynamite = props.GetCacheData(1);
        Assert.Equal(1, dynamite.TotalCount);
        Assert.Equal(ServerErrorCode.NO_ERROR, Answer(SpeedUpPropsNotification.UseResult, () => props.WebUse(1)));
        Assert.Equal(0, dynamite.TotalCount);
        Assert.True(dynamite.IsEffecting);
        // Its effect at the second mine is the growth table's (900 s), and it recovers in an hour.
        Assert.InRange(dynamite.PositiveRemainTime, 895, 900);
        Assert.True(dynamite.RecoverTime > NTPManger.Instance.time + 3500);
    }

    [Fact]
    public void ATradeTakesItsGoodsPaysItsRewardAndTheNextOfItsPoolComesUp()
    {
        TradeDataHandler trades = DataHandler<TradeDataHandler>.Instance;
        // The first login's refresh gave each trade its pool's first, at level 1: 10 coal.
        RunUntil(() => trades.GetCacheData(1).ConfigId != 0);
        TradeData trade = trades.GetCacheData(1);
        Assert.Equal(1, trade.ConfigId);
        Assert.True(trade.Unlocked);
        Assert.Equal(ServerErrorCode.OBJECT_NOT_ENOUGH, trades.WebCompleteTrade(1));
        Assert.Equal(ServerErrorCode.NO_ERROR, Answer("MantoActivateResult", () => Mines.WebActivate(1)));
        Collect(1, 10);
        long gold = Gold;
        Assert.Equal(ServerErrorCode.NO_ERROR, Answer("CompleteTradeResult", () => trades.WebCompleteTrade(1)));
        Assert.Equal(0, Count("ore1"));
        Assert.Equal(gold + 150, Gold);
        Assert.Equal(2, trades.GetCacheData(1).ConfigId);
        // An exchange waits for its system (level 5).
        Assert.False(trades.GetCacheData(4).Unlocked);
    }

    [Fact]
    public void TheDepotAndTheBagShowThePageOfTheTabTapped()
    {
        // The depot opens the ore storage (StorageWindow(2)): its tab is the selected one.
        StorageWindow depot = new StorageWindow(2);
        SingletonData<PopupManager>.Instance.ShowWindow(depot);
        Run(30);
        StorageUI.StorageNode storage = depot.mainNode;
        Assert.Equal("ore", storage.page.selectedPage);
        Assert.True(storage.oreTab.selected);
        Tap(storage.goldTab);
        Assert.Equal("gold", storage.page.selectedPage);
        Assert.True(storage.goldTab.selected);
        Assert.False(storage.oreTab.selected);
        CloseWindows();

        // The bag opens on the decorations: the food and equipment lists show on their own tabs only.
        BackpackWindow bag = new BackpackWindow();
        SingletonData<PopupManager>.Instance.ShowWindow(bag);
        Run(30);
        Assert.Equal("decorate", bag.mainNode.page.selectedPage);
        Assert.DoesNotContain("foodList", HostView.Dump());
        Assert.DoesNotContain("equipmentList", HostView.Dump());
        Tap(bag.mainNode.foodBtn);
        Assert.Equal("food", bag.mainNode.page.selectedPage);
        Assert.Contains("foodList", HostView.Dump());
        Assert.DoesNotContain("decorationList", HostView.Dump());
        CloseWindows();
    }
}
