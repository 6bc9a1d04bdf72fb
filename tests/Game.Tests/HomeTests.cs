using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using EducationUI;
using FairyGUI;
using GameHTTP;
using GameServerStandIn;
using UnityEngine;
using Xunit;
using static GuestLogin;

/// <summary>
/// The home job as a new player meets it from the start the host makes: the loading scene, the
/// guest button, then the home scene with its status bar, tabs and ground, and taps on the tabs; the first
/// guide in one run; the battle tab's guide at a later login.
/// </summary>
[Collection("EngineHost")]
public class HomeTests : IDisposable
{
    private readonly GameServer _server;
    private readonly string _databasePath = Path.Combine(Application.persistentDataPath, "GameDatabase.json");
    private readonly byte[] _database;
    // The modules' data kept in memory, as it was.
    private readonly FieldInfo _memory = typeof(ModuleManager).GetField("_userData", BindingFlags.Instance | BindingFlags.NonPublic);
    private readonly Dictionary<string, object> _memoryBefore;
    private readonly string _serverSetting = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
    // The start hooks the game's handlers to the web socket manager's events for good; they are put
    // back as they were, for the tests that hook their own.
    private readonly FieldInfo[] _socketEvents = typeof(WebSocketManager).GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
        .Where(f => typeof(Delegate).IsAssignableFrom(f.FieldType)).ToArray();
    private readonly object[] _socketHandlers;

    public HomeTests()
    {
        _database = File.Exists(_databasePath) ? File.ReadAllBytes(_databasePath) : null;
        _memoryBefore = new Dictionary<string, object>((Dictionary<string, object>)_memory.GetValue(ConfigHandler<ModuleManager>.Instance));
        _socketHandlers = _socketEvents.Select(f => f.GetValue(SingletonData<WebSocketManager>.Instance)).ToArray();
        _server = GameServer.Start("http://127.0.0.1:0");
        // As at a start: no pushes or popups of an earlier server, and the player in control (an
        // earlier test's home may have ended in an animation).
        GuestLogin.ForgetPushes();
        GlobalController.Instance.controlType = GlobalControlType.User;
        // The setting that the start reads the server's address from.
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", _server.SocketUrl);
        CommonConfig.InitServerUrl();
        // The scenes as the host registers them.
        EngineHost.RegisterScene((int)SceneName.LoadingScene, SceneName.LoadingScene.ToString(), typeof(LoadingController));
        EngineHost.RegisterScene((int)SceneName.EducationScene, SceneName.EducationScene.ToString(), typeof(UIPanel), typeof(EducationController));
        EngineHost.RegisterScene((int)SceneName.TransitionScene, SceneName.TransitionScene.ToString(), typeof(TransitionController));
    }

    public void Dispose()
    {
        // Leaves the home and its windows (with none queued to follow them), and puts the local store back as it was.
        SingletonData<PopupManager>.Instance.clearOption();
        CloseWindows();
        UnityEngine.SceneManagement.SceneManager.LoadScene((int)SceneName.TransitionScene);
        Run(5);
        SingletonData<WebSocketManager>.Instance.Clean();
        for (int i = 0; i < _socketEvents.Length; i++)
        {
            _socketEvents[i].SetValue(SingletonData<WebSocketManager>.Instance, _socketHandlers[i]);
        }
        _server.Dispose();
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", _serverSetting);
        CommonConfig.InitServerUrl();
        _memory.SetValue(ConfigHandler<ModuleManager>.Instance, _memoryBefore);
        // As the game's restart does: the player is read again from the store, so a reopened socket
        // does not log the player in.
        RestoreStore(_database);
    }

    /// <summary>The first visible object named name under c, depth first.</summary>
    private static GObject Find(GComponent c, string name)
    {
        foreach (GObject child in c.GetChildren())
        {
            if (!child.visible)
            {
                continue;
            }
            if (child.name == name)
            {
                return child;
            }
            GObject found = child is GComponent com ? Find(com, name) : null;
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// The start, as the host makes it, on a device with no account: the loading scene, the login
    /// screen's guest button, then the home scene, where the new player's first guide (51) greets.
    /// </summary>
    private EducationNode StartAsNewPlayer()
    {
        SingletonData<DatabaseManager>.Instance.Drop();
        UnityEngine.SceneManagement.SceneManager.LoadScene((int)SceneName.LoadingScene);
        GObject guest = null;
        RunUntil(() => (guest = Find(GRoot.inst, "guestButton")) != null);
        Assert.NotNull(guest);
        Tap(guest, 60);
        RunUntil(() => EducationNode.educationNode != null && Find(GRoot.inst, "leftupNpcText") != null);
        Assert.Equal(1, _server.Received("User", "register"));
        Assert.DoesNotContain(GRoot.inst.GetChildren(), c => c is LoadingWindow);
        Run(100);
        Assert.Equal("Howdy, partner! Welcome to the Wild West.", GlobalController.Instance.GuideLayer.npcDialogBoxNode.dialogNode.leftupNpcText.text);
        return EducationNode.educationNode;
    }

    /// <summary>The start, with the first guide taken as done (its run is the FirstGuide test's): a player of level 1.</summary>
    private EducationNode StartWithFirstGuideDone()
    {
        StartAsNewPlayer();
        DataHandler<GuideDataHandler>.Instance.ConstraintSaveGuideData(51);
        DataHandler<GuideDataHandler>.Instance.EndGuideData();
        Run(60);
        return EducationNode.educationNode;
    }

    /// <summary>For the tests of what the home holds, whose nodes read the player's data and the home when built.</summary>
    internal static void WithNewPlayer(Action body)
    {
        using (HomeTests home = new HomeTests())
        {
            home.StartWithFirstGuideDone();
            body();
        }
    }

    /// <summary>
    /// The first guide in one run: the greeting tapped on, mine 1 activated at the hand, its miner, its
    /// production and the automatic collect, the foreman's words, then mine 2 shown with the hand on its unlock,
    /// whose tap ends the guide; it is saved with Guide.update and the mine's rewards show.
    /// </summary>
    [Fact]
    public void FirstGuideActivatesMineOneLetsItDigAndCollectAndShowsMineTwoToUnlock()
    {
        EducationNode home = StartAsNewPlayer();
        GuideUI.GuideNodeLayer guide = GlobalController.Instance.GuideLayer;
        Tap(guide.touchGuideNode, 60);
        Tap(guide.touchGuideNode, 60);
        Assert.True(guide.guideGesture.gesturesNode.visible);
        Tap(home.mantoNode.GetMantoCellNode(1).unlockedNode, 60);
        // The foreman's words come once the mine has dug and its ore been collected; taps on them lead to mine 2.
        GuideDataHandler guides = DataHandler<GuideDataHandler>.Instance;
        Func<int> step = () => guides.CurrentGuideData?.GuideConfig.GuideCurrentStep?.Config.Id ?? 0;
        RunUntil(() => step() == 5, 9000);
        Assert.Equal("activate", home.mantoNode.GetMantoCellNode(1).status.selectedPage);
        Assert.True(_server.Received("Manto", "collect") > 0);
        for (int i = 0; i < 6 && step() != 7; i++)
        {
            Tap(guide.touchGuideNode, 60);
        }
        MantoCellNode mine2 = home.mantoNode.GetMantoCellNode(2);
        Assert.True(mine2.lockNode.visible);
        Assert.Equal(0, _server.Received("Guide", "update"));
        Tap(mine2.lockNode.unlockBtn, 60);
        RunUntil(() => _server.Received("Guide", "update") == 1, 300);
        Assert.Equal(1, _server.Received("Manto", "unlockManto"));
        Assert.True(guides.GetGuideComplete(51));
        Assert.False(GlobalController.Instance.HadGuideLayer());
        Shown<UnlockMantoWindow>();
    }

    /// <summary>
    /// A later login of a player whose run ended with the battle tab unlocked before its guide (31) came: the
    /// check after the login's popups starts the guide, which the tab waits for.
    /// </summary>
    [Fact]
    public void BattleTabsGuideComesAtALoginAfterTheTabUnlocked()
    {
        StartWithFirstGuideDone();
        // The tab unlocked, with the guide check it queued dropped as the run's end drops it; then the login's
        // popups (PopupManager.CloseLoadingWindow), none queued.
        ModuleManager.Instance.SetObjects(new Dictionary<string, object> { { "unlockSystem", new Dictionary<string, object> { { "battleTab", true } } } });
        SingletonData<PopupManager>.Instance.clearOption();
        DataHandler<UnlockSystemDataHandler>.Instance.ClearNewUnlockSystems();
        SingletonData<PopupManager>.Instance.TriggerPopupOption();
        Run(10);
        Assert.Equal(31, DataHandler<GuideDataHandler>.Instance.CurrentGuideData?.GuideConfig.Id);
    }

    /// <summary>
    /// The fuse guide's speed-up confirm step with the first slot's fuse already done: the step completes at
    /// once, and a spend confirm that the player opens after it stays open.
    /// </summary>
    [Fact]
    public void FuseGuidesConfirmStepOnADoneSlotLeavesTheNextConfirmOpen()
    {
        StartWithFirstGuideDone();
        ModuleManager.Instance.SetObjects(new Dictionary<string, object>
        {
            { "unlockSystem", new Dictionary<string, object> { { "fuseSlot", new Dictionary<string, object> { { "1", true } } } } },
            { "fuseSlot", new Dictionary<string, object> { { "main", new Dictionary<string, object> { { "1", new Dictionary<string, object> { { "id", 1 }, { "complexId", 1 }, { "completeTime", 1 } } } } } } },
        });
        SingletonData<PopupManager>.Instance.ShowWindow(new SpendConfirmWindow("Speed up", "", "0"));
        Shown<SpendConfirmWindow>();
        // The step as its guide runs it, on the guide layer that the guide's start makes.
        GlobalController.Instance.CreateGuideLayerNode();
        GuideStep step = GuideObjectFactory.NewGuideStep(new GuideStepConfig { Id = 1, InstanceName = "TouchConfirmSpeedupFuseBtnStep" }, new GuideConfig { Id = 1 });
        step.Start();
        step.UpdateStatus();
        step.UpdateStatus();
        Run(5);
        Assert.DoesNotContain(GRoot.inst.GetChildren(), c => c is SpendConfirmWindow);

        SingletonData<PopupManager>.Instance.ShowWindow(new SpendConfirmWindow("Speed up", "", "5"));
        Run(120);
        Assert.Contains(GRoot.inst.GetChildren(), c => c is SpendConfirmWindow);
        GlobalController.Instance.RemoveGuideLayerNode();
    }

    /// <summary>
    /// A popup opened over a window whose background is opaque (as the transition window's): that window still
    /// shows through the popup, and the home beneath it stays hidden.
    /// </summary>
    [Fact]
    public void OpaqueWindowShowsThroughAPopupOpenedOverIt()
    {
        StartWithFirstGuideDone();
        CommonUI.SimpleAlertWindow cover = new CommonUI.SimpleAlertWindow(string.Empty, "cover");
        SingletonData<PopupManager>.Instance.ShowWindow(cover);
        Run(30);
        cover.HasBackgroundAlphaChannel = false;
        SingletonData<PopupManager>.Instance.ShowWindow(new CommonUI.SimpleAlertWindow(string.Empty, "over"));
        Run(30);
        Assert.True(cover.MainNode.visible);
        Assert.False(EducationController.eduPanel.ui.visible);
    }

    [Fact]
    public void NewPlayerReachesTheHomeAndTheTabsTakeTaps()
    {
        // The home, the loading window closed, and the first guide taken as done.
        EducationNode home = StartWithFirstGuideDone();

        // The status bar with the new player's level and currencies from the login data (resource.json
        // gives a new player 1000 gold and 50 cash).
        Assert.EndsWith(".1", home.statusNode.userAvatar.lvLabel.text);
        Assert.Equal("1K", home.statusNode.GoldNode.count.text);
        Assert.Equal("50", home.statusNode.DollarNode.count.text);

        // The tabs: the mine tab is open on its ground; the others are locked for a new player.
        Assert.Equal(new[] { "Manto", "Trade", "Battle", "Weapon", "Mates" },
            new[] { home.bottomNode.mantoLabel.text, home.bottomNode.tradeLabel.text, home.bottomNode.battleLabel.text, home.bottomNode.weaponLabel.text, home.bottomNode.matesLabe.text });
        string screen = HostView.Dump();
        Assert.Contains("mainNode  EducationNode:GComponent [page=manto]", screen);
        Assert.Contains("mantoGroundNode  MantoGroundNode", screen);
        Assert.DoesNotContain("tradeGroundNode", screen);
        Assert.False(home.tradeTabBtn.visible);
        Assert.True(home.bottomNode.tradeTabLockedBtn.visible);

        // A tab whose unlock has shown its button (UnlockTabBtn, as the unlock animation ends) takes
        // taps: its page opens on its ground, and the mine tab's tap goes back.
        home.UnlockTabBtn("weaponTab");
        Tap(home.weaponTabBtn, 60);
        Assert.Equal("weapon", home.page.selectedPage);
        screen = HostView.Dump();
        Assert.Contains("groundNode  GroundNode:GComponent [status=weapon]", screen);
        Assert.Contains("weaponGroundNode  WeaponGroundNode", screen);
        Assert.DoesNotContain("mantoGroundNode", screen);
        Tap(home.mantoTabBtn, 60);
        Assert.Equal("manto", home.page.selectedPage);

        // A locked tab opens the window that names it and what unlocks it.
        Tap(home.bottomNode.tradeTabLockedBtn, 60);
        TabLockedWindow locked = Array.Find(GRoot.inst.GetChildren(), c => c is TabLockedWindow) as TabLockedWindow;
        Assert.NotNull(locked);
        Assert.Equal("tradeTab", locked.mainNode.status.selectedPage);
        Assert.Equal("Unlocks with mine 2.", locked.mainNode.unlockInfo.text);
    }
}
