using System;
using System.Collections.Generic;
using System.Linq;
using FairyGUI;
using GameLib.NotificationCenter;
using Xunit;
using static GuestLogin;

/// <summary>
/// The cowboys' jobs as a new player plays them against the game server's stand-in: card packs
/// opened and bought, pieces exchanged, a cowboy upgraded, weapons and armor put on and taken off,
/// the team, the forge, a challenge claimed and the level it raises. Each test registers a guest,
/// loads the configs as the loading screen does and the packages as the home scene does, then
/// opens the window the game opens and taps what a player taps.
/// </summary>
[Collection("EngineHost")]
public class CowboysJobsTests : IDisposable
{
    private readonly GuestLogin _game = new GuestLogin(home: true);

    public void Dispose()
    {
        _game.Dispose();
    }

    /// <summary>Taps a child of the window by its path of names, as the host's tap does.</summary>
    private static void Tap(Window window, string path)
    {
        Assert.True(HostView.Tap("#" + GRoot.inst.GetChildIndex(window) + "/" + path), path);
        Run(30);
    }

    /// <summary>A call on one of the game's internal handlers: Handler("WeaponDataHandler", "GetCacheData", 1).</summary>
    private static object Handler(string type, string method, params object[] args)
    {
        object handler = typeof(SettingManager).Assembly.GetType(type).getStaticProperty<object>("Instance");
        return handler.GetType().GetMethod(method, args.Select(a => a.GetType()).ToArray()).Invoke(handler, args);
    }

    private static ForemanData[] Cowboys()
    {
        return DataHandler<ForemanDataHandler>.Instance.GetHighStarSortForemans();
    }

    private int Answered(string mod, string act)
    {
        return _game.Server.Received(mod, act);
    }

    /// <summary>A cowboy for the jobs that need one: the new player's pack opened.</summary>
    private ForemanData Hire()
    {
        new OpenPackageWindow(2).Show();
        RunUntil(() => Cowboys().Length > 0);
        GRoot.inst.HideWindowImmediately(Shown<OpenPackageWindow>(), true);
        return Cowboys()[0];
    }

    [Fact]
    public void CowboyWindowOpensTheHeldPackThenBuysAndOpensAnotherAndTheCowboysJoinTheList()
    {
        new CowboyWindow().Show();
        CowboyWindow cowboys = Shown<CowboyWindow>();
        CowboyPackUI.CowboyPackageBtn junior = (CowboyPackUI.CowboyPackageBtn)cowboys.mainNode.cowboyPackageList.GetChildAt(1);
        Assert.Equal("open", junior.status.selectedPage);
        Assert.Equal(0, cowboys.mainNode.cowboyListNode.hiredList.numItems);

        // The held junior pack opens: the server's plain draw is the pack's lowest grade (2), and
        // the window shows that cowboy.
        Tap(cowboys, "#0/cowboyPackageList/#1");
        OpenPackageWindow opened = Shown<OpenPackageWindow>();
        RunUntil(() => Cowboys().Length == 1);
        Assert.Equal(9, Cowboys()[0].ConfigId);
        Assert.Equal("Cody Cormorant", opened.mainNode.cowboyNameLabel.text);
        Assert.True(opened.mainNode.openPackageBtn.touchable);
        GRoot.inst.HideWindowImmediately(opened, true);
        Assert.Equal("buy", junior.status.selectedPage);
        Assert.Equal(1, cowboys.mainNode.cowboyListNode.hiredList.numItems);

        // The senior pack is bought (its first price, 50 dollars, is what the player has) and
        // opened at once: a grade 1 cowboy.
        Tap(cowboys, "#0/cowboyPackageList/#0");
        BuyPackageConfirmWindow confirm = Shown<BuyPackageConfirmWindow>();
        Assert.Equal("50", confirm.mainNode.buyBtn.costCount.text);
        Tap(confirm, "#0/buyBtn");
        RunUntil(() => Cowboys().Length == 2);
        Assert.Equal(1, Answered("CowboyPackage", "buyCowboyPackage"));
        Assert.Equal(1, DataHandler<ForemanDataHandler>.Instance.GetMaxIdForemanData().ConfigId);
        GRoot.inst.HideWindowImmediately(Shown<OpenPackageWindow>(), true);
        Assert.Equal(2, cowboys.mainNode.cowboyListNode.hiredList.numItems);

        // The preview of a hired cowboy shows his level; of one still to find, his first level.
        Tap(cowboys, "#0/cowboyListNode/hiredList/#0/cowboyNode");
        CowboyPreviewWindow preview = Shown<CowboyPreviewWindow>();
        Assert.Equal(Common.LocalizedStringForKey(Cowboys()[0].GetObjectData.Title), preview.mainNode.cowboyNameLabel.text);
        Assert.Equal("1", preview.mainNode.levelNode.text);
        GRoot.inst.HideWindowImmediately(preview, true);
        Tap(cowboys, "#0/cowboyListNode/moreList/#0/cowboyNode");
        Assert.Equal("1", Shown<CowboyPreviewWindow>().mainNode.levelNode.text);
    }

    [Fact]
    public void APackIsOpenedOnlyWhileHeldAndBoughtOnlyWithItsPrice()
    {
        // No senior pack is held: the client refuses to open one and sends nothing.
        Assert.Equal(ServerErrorCode.COWBOY_PACKAGE_NOT_ENOUGH, Handler("CowboyPackageDataHandler", "WebUse", 1));
        Assert.Equal(ServerErrorCode.NO_ERROR, Handler("CowboyPackageDataHandler", "CheckBuy", 1));

        // The junior pack costs 300 dollars and the player has 50: its button, once the held one
        // is opened, shows the price in red and a tap asks for dollars instead of buying.
        Hire();
        new CowboyWindow().Show();
        CowboyWindow cowboys = Shown<CowboyWindow>();
        CowboyPackUI.CowboyPackageBtn junior = (CowboyPackUI.CowboyPackageBtn)cowboys.mainNode.cowboyPackageList.GetChildAt(1);
        Assert.Equal("buy", junior.status.selectedPage);
        Assert.StartsWith("[color=#FF0000]300", junior.resourceCountLabel.text);
        Tap(cowboys, "#0/cowboyPackageList/#1");
        Assert.Equal(ServerErrorCode.DOLLAR_NOT_ENOUGH, Handler("CowboyPackageDataHandler", "CheckBuy", 2));
        Assert.Empty(GRoot.inst.GetChildren().OfType<BuyPackageConfirmWindow>());
        Assert.Equal(0, Answered("CowboyPackage", "buyCowboyPackage"));
    }

    [Fact]
    public void PiecesMakeTheirCowboyOnlyWhenEnoughAreHeld()
    {
        new CowboyWindow().Show();
        CowboyWindow cowboys = Shown<CowboyWindow>();

        // 12 of the 10 pieces of cowboy 1: the exchange makes him and shows him.
        Tap(cowboys, "#0/cowboyListNode/pieceList/#0");
        CowboyPieceWindow pieces = Shown<CowboyPieceWindow>();
        Assert.Equal("12/10", pieces.mainNode.mainNode.iconNode.progressLabel.text);
        Tap(pieces, "#0/mainNode/hireBtn");
        GetForemanWindow hired = Shown<GetForemanWindow>();
        Assert.Single(Cowboys());
        Assert.Equal(1, Cowboys()[0].ConfigId);
        GRoot.inst.HideWindowImmediately(hired, true);
        GRoot.inst.HideWindowImmediately(pieces, true);

        // 5 of the 20 pieces of cowboy 9: the client refuses and sends nothing.
        Tap(cowboys, "#0/cowboyListNode/pieceList/#1");
        pieces = Shown<CowboyPieceWindow>();
        Assert.Equal("5/20", pieces.mainNode.mainNode.iconNode.progressLabel.text);
        Tap(pieces, "#0/mainNode/hireBtn");
        Assert.Equal(1, Answered("CowboyPiece", "compose"));
        Assert.Single(Cowboys());
        Assert.Equal(ServerErrorCode.COWBOY_PIECE_NOT_ENOUGH, Handler("CowboyPieceDataHandler", "WebCompose", 9));
    }

    [Fact]
    public void PromoteWindowFeedsTheChosenFoodWithItsCostShownAndTheCowboyLevelsUp()
    {
        ForemanData cowboy = Hire();
        new CowboyPromoteWindow(cowboy, null, false).Show();
        CowboyPromoteWindow promote = Shown<CowboyPromoteWindow>();
        RunUntil(() => promote.mainNode.upgradeLevelNode.foodList.numChildren > 0);

        // The window chooses the beans that reach the next level (3 of 10, 100 exp each against
        // the 200 that grade 2's first level needs) and shows their gold: 10 a bean and 100 for
        // the level.
        CowboyPackUI.HiredNode beans = (CowboyPackUI.HiredNode)promote.mainNode.upgradeLevelNode.foodList.GetChildAt(0);
        Assert.Equal("checked", beans.checkedStatus.selectedPage);
        Assert.Equal(3, promote.mainNode.upgradeLevelNode.selectedFoodDic["1"]);
        Assert.Equal("130", promote.mainNode.promoteBtn.dollarCount.text);
        Tap(promote, "#0/promoteBtn");
        RunUntil(() => cowboy.Level == 2);
        Assert.Equal(2, cowboy.Level);
        Assert.Equal(100, cowboy.Exp);
        Assert.Equal(7, ((FoodData)Handler("FoodDataHandler", "GetCacheData", 1)).Count);

        // Nothing chosen: the window says so and sends nothing.
        Tap(promote, "#0/upgradeLevelNode/foodList/#0");
        Assert.Empty(promote.mainNode.upgradeLevelNode.selectedFoodDic);
        Tap(promote, "#0/promoteBtn");
        Assert.Equal("Choose the food to feed first.", Shown<CommonUI.SimpleAlertWindow>().mainNode.contentNode.contentLabel.text);
        Assert.Equal(1, Answered("Foreman", "upgradeForeman"));
    }

    [Fact]
    public void FoodsChosenTogetherAddUpTheirExpAndNoFoodGivesNone()
    {
        // 3 beans of 100 exp and 1 bacon of 500.
        Assert.Equal(800, Handler("FoodDataHandler", "GetUseFoodExp", new Dictionary<string, int> { { "1", 3 }, { "2", 1 } }));
        Assert.Equal(0, Handler("FoodDataHandler", "GetUseFoodExp", new Dictionary<string, int>()));
    }

    [Fact]
    public void AStarFoodDroppedForACowboyIsNotFedWithHim()
    {
        // Two grade 1 cowboys, the pieces' and the senior pack's.
        Handler("CowboyPieceDataHandler", "WebCompose", 1);
        RunUntil(() => Cowboys().Length == 1);
        new CowboyWindow().Show();
        Tap(Shown<CowboyWindow>(), "#0/cowboyPackageList/#0");
        Tap(Shown<BuyPackageConfirmWindow>(), "#0/buyBtn");
        RunUntil(() => Cowboys().Length == 2);
        CloseWindows();
        // As a server's changeObject gives them: the first at grade 1's top level and tier, and
        // gold for his promotion, which takes one grade 1 cowboy or star bean (two held).
        ModuleManager.Instance.SetObjects(new Dictionary<string, object>
        {
            { "foreman", new Dictionary<string, object> { { "main", new Dictionary<string, object> { { "1", new Dictionary<string, object> { { "id", 1 }, { "configId", 1 }, { "grade", 1 }, { "level", 10 }, { "tier", 2 } } } } } } },
            { "resource", new Dictionary<string, object> { { "main", new Dictionary<string, object> { { "1", new Dictionary<string, object> { { "id", 1 }, { "count", 9000 } } } } } } },
        });
        ForemanData cowboy = DataHandler<ForemanDataHandler>.Instance.GetCacheData(1);
        new CowboyPromoteWindow(cowboy, null, false).Show();
        CowboyPromoteWindow promote = Shown<CowboyPromoteWindow>();
        CowboyPackUI.CowboyUpgradeStarListNode star = promote.mainNode.upgradeStarNode;
        RunUntil(() => star.hiredList.numChildren == 3);
        Assert.Equal(1, star.selectedFoodDic["101"]);

        // The other cowboy chosen in the bean's place: he is fed, the beans stay.
        Tap(promote, "#0/upgradeStarNode/hiredList/#2");
        Tap(promote, "#0/promoteBtn");
        RunUntil(() => cowboy.Grade == 2);
        Assert.Equal(2, cowboy.Grade);
        Assert.Single(Cowboys());
        Assert.Equal(2, ((FoodData)Handler("FoodDataHandler", "GetCacheData", 101)).Count);
    }

    [Fact]
    public void EquipWindowPutsAWeaponAndArmorOnTheCowboyAndTakesThemOff()
    {
        ForemanData cowboy = Hire();
        new EducationUI.BattlePrepareEquipWindow(cowboy, null).Show();
        EducationUI.BattlePrepareEquipWindow equip = Shown<EducationUI.BattlePrepareEquipWindow>();
        Assert.Equal("weapon", equip.mainNode.tabNode.status.selectedPage);
        Assert.Equal(3, equip.mainNode.list.numItems);
        // The cowboy's skill node shows his battle skill.
        Assert.Equal("YES", equip.mainNode.heroNode.skillNode.hadSkill.selectedPage);
        Assert.Equal("Dive Strike", equip.mainNode.heroNode.skillNode.skillName.text);

        Tap(equip, "#0/list/#0/statusButton");
        RunUntil(() => cowboy.WeaponInstanceId != 0);
        WeaponData weapon = (WeaponData)Handler("WeaponDataHandler", "GetCacheData", cowboy.WeaponInstanceId);
        Assert.Equal(cowboy.Id, weapon.ForemanInstanceId);

        Tap(equip, "#0/tabNode/armorTap");
        Assert.Equal("armor", equip.mainNode.tabNode.status.selectedPage);
        Tap(equip, "#0/list/#0/statusButton");
        RunUntil(() => cowboy.ArmorInstanceId != 0);
        Assert.NotEqual(0, cowboy.ArmorInstanceId);

        // The worn armor's button takes it off again.
        Tap(equip, "#0/list/#0/statusButton");
        RunUntil(() => cowboy.ArmorInstanceId == 0);
        Assert.Equal(0, cowboy.ArmorInstanceId);
        Assert.Equal(weapon.Id, cowboy.WeaponInstanceId);
        Assert.Equal(1, Answered("Foreman", "removeArmor"));

        // A gear forged then: the upgrade notifications redraw the slots, and the emptied armor's stays empty.
        Tap(equip, "#0/tabNode/weaponTap");
        Tap(equip, "#0/list/#0/forgeButton");
        ForgeWindow forge = Shown<ForgeWindow>();
        Tap(forge, "#0/tipsNode/upgradeNode/upgradeList/#0");
        Tap(forge, "#0/promoteBtn");
        RunUntil(() => weapon.Exp == 30);
        Assert.Equal("sketch", ((CommonUI.EquipmentNode)equip.mainNode.heroNode.armorIconNode.equipmentNode).status.selectedPage);
    }

    [Fact]
    public void TeamWindowTakesACowboyOutOfTheTeamAndPutsHimBack()
    {
        Hire();
        new EducationUI.BattleTeamChooseWindow(BattleModeType.CupRank, "Rival", 0, 0).Show();
        EducationUI.BattleTeamChooseWindow team = Shown<EducationUI.BattleTeamChooseWindow>();
        BattlePrepareDataHandler prepare = DataHandler<BattlePrepareDataHandler>.Instance;
        int cowboy = Cowboys()[0].Id;
        Assert.Equal(cowboy, prepare.GetBattleForemanIdsByBattleModeType(BattleModeType.CupRank)[0]);

        Tap(team, "#0/cowboyList/#0");
        Assert.DoesNotContain(cowboy, prepare.GetBattleForemanIdsByBattleModeType(BattleModeType.CupRank));
        Tap(team, "#0/cowboyList/#0");
        Assert.Equal(cowboy, prepare.GetBattleForemanIdsByBattleModeType(BattleModeType.CupRank)[0]);
        Assert.True(Answered("BattlePrepare", "uploadBattleTeam") >= 2);
    }

    [Fact]
    public void ForgeFeedsAWeaponWithAnotherAndRefusesWithoutAChoiceOrBelowTheTopLevel()
    {
        ForemanData cowboy = Hire();
        new EducationUI.BattlePrepareEquipWindow(cowboy, null).Show();
        EducationUI.BattlePrepareEquipWindow equip = Shown<EducationUI.BattlePrepareEquipWindow>();
        Tap(equip, "#0/list/#0/forgeButton");
        ForgeWindow forge = Shown<ForgeWindow>();
        WeaponData weapon = (WeaponData)Handler("WeaponDataHandler", "GetCacheData", 1);
        Assert.Equal("upgrade", forge.mainNode.tipsNode.status.selectedPage);

        // No material chosen: the forge says so.
        Tap(forge, "#0/promoteBtn");
        Assert.Equal("There is no option to consume materials", Shown<CommonUI.SimpleAlertWindow>().mainNode.contentNode.contentLabel.text);
        GRoot.inst.HideWindowImmediately(Shown<CommonUI.SimpleAlertWindow>(), true);

        // Another weapon chosen: its 30 exp go to this one and it is gone.
        Tap(forge, "#0/tipsNode/upgradeNode/upgradeList/#0");
        int consumed = forge.mainNode.tipsNode.upgradeNode.consumeDataEquips[0].Id;
        Tap(forge, "#0/promoteBtn");
        RunUntil(() => weapon.Exp == 30);
        Assert.Equal(30, weapon.Exp);
        Assert.Null(Handler("WeaponDataHandler", "GetCacheData", consumed));

        // A star needs the top level first: the promote tab offers only the gray button.
        Tap(forge, "#0/tabNode/promoteTap");
        Assert.False(forge.mainNode.promoteBtn.visible);
        Tap(forge, "#0/grayBtn");
        Assert.Equal(0, Answered("Weapon", "upgradeGrade"));
    }

    [Fact]
    public void AFinishedChallengeIsClaimedAndItsExpRaisesThePlayersLevel()
    {
        // A cell built and thrown away before stops listening for claims when it is disposed.
        UIPackage.AddPackage("ChallengeUI");
        UIPackage.CreateObject("ChallengeUI", "ChallengeCellNode").Dispose();
        Hire();
        new ChallengeWindow().Show();
        ChallengeWindow challenges = Shown<ChallengeWindow>();
        ChallengeUI.ChallengeCellNode cell = (ChallengeUI.ChallengeCellNode)challenges.mainNode.list.GetChildAt(0);
        Assert.Equal("claimable", cell.status.selectedPage);
        Assert.Equal("1/1", cell.countLabel.text);

        Tap(challenges, "#0/list/#0/claimBtn");
        RunUntil(() => cell.titleLabel.text == "POSSE");
        Assert.Equal("1/3", cell.countLabel.text);
        Assert.Equal("none", cell.status.selectedPage);
        // The reward: 150 exp passes level 1's 100, and 5 beans.
        Assert.Equal(2, DataHandler<UserDataHandler>.Instance.GameUserData.userLevel);
        // What level 2 opens: the bag's entry, not yet the battle tab.
        Assert.True(DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("bag"));
        Assert.False(DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("battleTab"));
        Assert.Equal(50, ((ResourceData)Handler("ResourceDataHandler", "GetCacheData", (int)ResourceType.Exp)).ShowCount);
        Assert.Equal(15, ((FoodData)Handler("FoodDataHandler", "GetCacheData", 1)).Count);
        Assert.Equal(1, Answered("Challenge", "getReward"));
    }

    [Fact]
    public void AChallengeFinishedAfterAnotherIsAnnouncedToo()
    {
        object owner = new object();
        int announced = 0;
        NotificationCenter.Default.Register(ChallengeNotification.HasNewRewardResult, owner, msg => announced++);
        try
        {
            // The level challenge (the first in the list) reaches its goal, as the server's change says.
            Dictionary<string, object> level3 = new Dictionary<string, object> { { "1", new Dictionary<string, object> { { "count", 3 } } } };
            Dictionary<string, object> challenge = new Dictionary<string, object> { { "1", new Dictionary<string, object> { { "id", 1 }, { "condition", level3 } } } };
            ModuleManager.Instance.SetObjects(new Dictionary<string, object> { { "challenge", new Dictionary<string, object> { { "main", challenge } } } });
            Assert.Equal(1, announced);
            // Then the first cowboy finishes the hiring challenge, after it in the list: new as well.
            Hire();
            Assert.Equal(2, announced);
        }
        finally
        {
            NotificationCenter.Default.RemoveRegister(owner);
        }
    }

    [Fact]
    public void AnUnfinishedChallengeOffersNoClaim()
    {
        new ChallengeWindow().Show();
        ChallengeWindow challenges = Shown<ChallengeWindow>();
        foreach (ChallengeUI.ChallengeCellNode cell in challenges.mainNode.list.GetChildren().Cast<ChallengeUI.ChallengeCellNode>())
        {
            Assert.Equal("none", cell.status.selectedPage);
        }
        Assert.False(DataHandler<ChallengeDataHandler>.Instance.CheckHasReward());
    }
}

/// <summary>
/// The level up as the home shows it: a new player (HomeTests' start) hires a cowboy from the entry
/// box, claims the finished challenge from it, and once the windows are closed the status bar plays
/// the exp animation up to level 2 and the entry box shows what the level opens.
/// </summary>
[Collection("EngineHost")]
public class CowboysLevelUpTests
{
    private static void Tap(string path)
    {
        Assert.True(HostView.Tap(path), path);
        Run(60);
    }

    private static string Top<T>() where T : Window
    {
        RunUntil(() => GRoot.inst.GetChildren().OfType<T>().Any());
        return "#" + GRoot.inst.GetChildIndex(GRoot.inst.GetChildren().OfType<T>().Last());
    }

    [Fact]
    public void ExpOfAClaimedChallengeRaisesTheLevelOnTheHomeAndTheEntryBoxShowsWhatItOpens()
    {
        HomeTests.WithNewPlayer(() =>
        {
            EducationUI.EducationNode home = EducationUI.EducationNode.educationNode;
            Assert.EndsWith(".1", home.statusNode.userAvatar.lvLabel.text);
            Assert.Equal(2, home.entryComboxBox.entryListNode.list.numItems);

            Tap("#0/mainNode/entryComboxBox/controlBtn");
            Tap("#0/mainNode/entryComboxBox/entryListNode/list/#0");
            Tap(Top<CowboyWindow>() + "/#0/cowboyPackageList/#1");
            RunUntil(() => DataHandler<ForemanDataHandler>.Instance.GetMaxIdForemanData() != null);
            Tap(Top<OpenPackageWindow>() + "/#0/closeButton");
            Tap(Top<CowboyWindow>() + "/#0/closeButton");
            Tap("#0/mainNode/entryComboxBox/entryListNode/list/#1");
            Tap(Top<ChallengeWindow>() + "/#0/list/#0/claimBtn");
            RunUntil(() => DataHandler<UserDataHandler>.Instance.GameUserData.userLevel == 2);
            // The status bar waits for the windows to close.
            Assert.EndsWith(".1", home.statusNode.userAvatar.lvLabel.text);
            Tap(Top<ChallengeWindow>() + "/#0/closeButton");
            RunUntil(() => home.statusNode.userAvatar.lvLabel.text.EndsWith(".2"));
            Assert.EndsWith(".2", home.statusNode.userAvatar.lvLabel.text);
            // Level 2 opens the bag, between the cowboys and the challenges.
            Assert.Equal(3, home.entryComboxBox.entryListNode.list.numItems);
            Assert.Contains(home.entryComboxBox.entryListNode.btnList, b => b.systemName == "bag");
        });
    }
}
