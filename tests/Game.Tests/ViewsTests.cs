using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using FairyGUI;
using Xunit;

/// <summary>
/// The views of the UI packages under Assets/UI: after the game's own binders run
/// (SettingManager.Awake), every node class of a package is built from its view through
/// UIPackage.CreateObject, as the game does, and finds each child, controller and transition that
/// its ConstructFromXML binds. A missing view, or a child at the wrong index or of the wrong type,
/// fails here. In the engine's collection, because packages and extensions are shared.
/// </summary>
[Collection("EngineHost")]
public class ViewsTests
{
    // Fields that a node's own code or its parent's sets after it is built: the equip window that
    // an icon opens, the object that a locus flies, a home node's container, bars and bubbles, the
    // window that holds a pack or CD key cell, the VIP page's icon that its privilege pages share
    // (by class and field), the promote node that its parts report to, the home node, the forge
    // node, the train orders window, the raid stage window that a stage cell reports to, the battle
    // node that a hero node plays in, the permissions node that an alliance member row shows.
    static readonly string[] SetByCode = { "AllianceMembersCellNode.permissionsNode", "MainNode", "obj", "ParentWindow", "educationMainNode", "noApplicantsLabel", "weaponTopBar",
        "tradeTopBar", "tradeNode", "mantoNode", "mantoActivateNode", "mantoCellNode", "orderBubble", "mantoBubble", "listNode", "LastBtn",
        "window", "windowNode", "VIPPrivilegeNode.vipNode", "parentNode", "eduNode", "forgeNode", "_trainOrdersWindow", "raidStageWindow", "battleNode" };

    [Theory]
    [InlineData("CommonUI")]
    [InlineData("ButtonUI")]
    [InlineData("EducationUI")]
    [InlineData("EducationAllianceUI")]
    [InlineData("LoadingUI")]
    [InlineData("NetworkLoadingUI")]
    [InlineData("MantoInfoUI")]
    [InlineData("MantoRewardUI")]
    [InlineData("UnlockMantoUI")]
    [InlineData("SpinRewardUI")]
    [InlineData("ForemanUI")]
    [InlineData("OrderChestUI")]
    [InlineData("TrainOrdersUI")]
    [InlineData("StorageUI")]
    [InlineData("BackpackUI")]
    [InlineData("SpeedUpPropsUI")]
    [InlineData("SpeedUpPropsUseUI")]
    [InlineData("CowboyPackUI")]
    [InlineData("CowboyPieceUI")]
    [InlineData("EquipmentForgeUI")]
    [InlineData("ChallengeUI")]
    [InlineData("LevelUpUI")]
    [InlineData("GetForemanUI")]
    [InlineData("ShopUI")]
    [InlineData("BoostUI")]
    [InlineData("VIPUI")]
    [InlineData("EventPackUI")]
    [InlineData("FreeRewardsUI")]
    [InlineData("DailyUI")]
    [InlineData("DailyQuestsUI")]
    [InlineData("OfflineRewardUI")]
    [InlineData("TimeRewardUI")]
    [InlineData("NextDayRewardTipsUI")]
    [InlineData("Battle")]
    [InlineData("BattleOverUI")]
    [InlineData("PVEUI")]
    [InlineData("TrialUI")]
    [InlineData("RaidUI")]
    [InlineData("ChampionBoardUI")]
    [InlineData("LeagueUI")]
    [InlineData("AllianceUI")]
    [InlineData("SetDecorationUI")]
    [InlineData("EmailUI")]
    [InlineData("ChatUI")]
    [InlineData("FacebookUI")]
    [InlineData("VisitUI")]
    [InlineData("InviteFriendsUI")]
    [InlineData("InviteRewardUI")]
    [InlineData("ShareUI")]
    [InlineData("GameSettingUI")]
    [InlineData("FAQUI")]
    [InlineData("FeedbackUI")]
    [InlineData("GameCreditsUI")]
    [InlineData("RateUI")]
    [InlineData("QuestionnaireUI")]
    [InlineData("CheckInfoUI")]
    [InlineData("NotificationRegisterUI")]
    [InlineData("TestUI")]
    public void EveryNodeOfThePackageIsBuiltFromItsViewWithEveryBoundFieldSet(string package)
    {
        // The home's nodes read the player's data when they are built, as after the login.
        if (package.StartsWith("Education"))
            HomeTests.WithNewPlayer(() => BuildEveryNode(package, "EducationUI", "EducationAllianceUI", "OreIconUI", "BattlePrepareCellUI"));
        else if (ReadThePlayer.Contains(package))
        {
            // Nodes of these packages read a logged-in player's name and invite rewards.
            using (new GuestLogin())
                BuildEveryNode(package);
        }
        else
            BuildEveryNode(package);
    }

    [Fact]
    public void ALockedDecorationCellHoldsNoBuyButtonToTap()
    {
        // A level-1 player's shop cell for the Saloon Sign (id 3, level 6): the cell's own code selects its lock page.
        HomeTests.WithNewPlayer(() =>
        {
            EducationUI.DecorationShopCellNode cell = EducationUI.DecorationShopCellNode.CreateInstance();
            GRoot.inst.AddChild(cell);
            cell.ReloadData(DataHandler<DecorationDataHandler>.Instance.GetConfigData(3));
            Assert.Equal("lock", cell.status.selectedPage);
            Assert.False(HostView.Tap(GuestLogin.PathOf(cell.buyButton)), "the locked cell's buy button takes a tap");
            cell.Dispose();
        });
    }

    static readonly string[] ReadThePlayer = { "GameSettingUI", "InviteFriendsUI" };

    static void BuildEveryNode(string package, params string[] alsoAdded)
    {
        SingletonData<SettingManager>.Instance.Awake();
        if (alsoAdded.Length == 0)
        {
            // Nodes read configs and the player's data when they are built (MantoAdButton the ad
            // module, the VIP page the membership levels, the spin wheel its rewards); the game has
            // loaded every config that module.json names and the player's data before it shows one.
            ModuleManager modules = ConfigHandler<ModuleManager>.Instance;
            modules.LoadConfig();
            foreach (IConfigHandler handler in modules.configHandlers.Values)
                handler.LoadConfig();
            DataHandler<AdModuleDataHandler>.Instance.LoadUserData();
            DataHandler<VipDataHandler>.Instance.LoadUserData();
            DataHandler<GiftPackDataHandler>.Instance.LoadUserData();
            // The spin wheel's rewards are those of the player's level: a player at level 1 here.
            DataHandler<UserDataHandler>.Instance.LoadUserData();
            DataHandler<UserDataHandler>.Instance.GameUserData.ReloadData(new System.Collections.Generic.Dictionary<string, object> { { "level", 1 } });
            // The train orders read whether the player's alliance may start a trade.
            typeof(SettingManager).Assembly.GetType("AllianceDataHandler").getStaticProperty<IDataHandler>("Instance").ReloadUserData();
            // The cowboy list shows the player's pieces, cowboys and packs when it is built: those
            // modules of a new player are loaded (no cowboys yet).
            modules.SetValueBySerialize("foreman", new System.Collections.Generic.Dictionary<string, object> { { "main", new System.Collections.Generic.Dictionary<string, object>() } });
            // The battle side shows the player's stage (a new player's first), team and league.
            modules.SetValueBySerialize("pve", new System.Collections.Generic.Dictionary<string, object> { { "chapterId", 1 }, { "stageId", 1 } });
            foreach (string data in new[] { "UnlockSystemDataHandler", "ResourceDataHandler", "ForemanDataHandler", "CowboyPieceDataHandler", "CowboyPackageDataHandler", "PveDataHandler", "BattlePrepareDataHandler" })
                ((IDataHandler)modules.configHandlers[data]).ReloadUserData();
            object league = modules.configHandlers["LeagueDataHandler"];
            league.GetType().GetMethod("HandlerLoginLeague").Invoke(league, new object[] { new System.Collections.Generic.Dictionary<string, object> { { "league", new System.Collections.Generic.Dictionary<string, object>() } } });
        }
        // And the packages whose items the package's views name (pkg="<id>"), as the game has them loaded.
        string ui = Path.Combine(UnityEngine.Application.dataPath, "UI");
        var ids = Directory.GetDirectories(ui).Where(d => File.Exists(Path.Combine(d, "package.xml")))
            .ToDictionary(d => Regex.Match(File.ReadAllText(Path.Combine(d, "package.xml")), "packageDescription id=\"(\\w+)\"").Groups[1].Value, Path.GetFileName);
        string[] packages = new[] { "CommonUI", "ButtonUI", package }.Concat(alsoAdded).Concat(Directory.GetFiles(Path.Combine(ui, package), "*.xml")
            .SelectMany(f => Regex.Matches(File.ReadAllText(f), "pkg=\"(\\w+)\"")).Select(m => ids[m.Groups[1].Value])).Distinct().ToArray();
        foreach (string p in packages)
            CacheManager.AddPackage(p);
        try
        {
            var nodes = typeof(SettingManager).Assembly.GetTypes()
                .Where(t => t.Namespace == package && t.GetField("URL") != null && typeof(GComponent).IsAssignableFrom(t))
                // The home's own node last: disposing one clears the home that the other nodes read.
                .OrderBy(t => t.Name == "EducationNode" || t.Name == "EducationMainNode")
                .ToArray();
            Assert.NotEmpty(nodes);
            foreach (var type in nodes)
            {
                GObject obj = UIPackage.CreateObject(package, type.Name);
                Assert.True(obj != null && obj.GetType() == type, type.Name + " is not built from its view");
                foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (!SetByCode.Contains(f.Name) && !SetByCode.Contains(type.Name + "." + f.Name) && (typeof(GObject).IsAssignableFrom(f.FieldType) || f.FieldType == typeof(Controller) || f.FieldType == typeof(Transition)))
                        Assert.True(f.GetValue(obj) != null, type.Name + "." + f.Name + " is not bound");
                }
                obj.Dispose();
            }
        }
        finally
        {
            foreach (string p in packages)
                CacheManager.RemovePackage(p);
        }
    }
}
