using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using FairyGUI;
using GameHTTP;
using GameLib.NotificationCenter;
using GameServerStandIn;
using UnityEngine;
using Xunit;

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
    private readonly GameServer _server;

    public MinesJobsTests()
    {
        _server = GameServer.Start("http://127.0.0.1:0");
        SingletonData<SettingManager>.Instance.Awake();
        CommonConfig.ServerUrl = _server.SocketUrl;
        SingletonData<SettingManager>.Instance.AddCommonPackage();
        foreach (string package in new[] { "EducationUI", "EducationAllianceUI", "OreIconUI", "BattlePrepareCellUI" })
        {
            CacheManager.AddPackage(package);
        }
        ModuleManager modules = ConfigHandler<ModuleManager>.Instance;
        modules.LoadConfig();
        foreach (IConfigHandler handler in modules.configHandlers.Values)
        {
            handler.LoadConfig();
        }
        WebSocketManager manager = SingletonData<WebSocketManager>.Instance;
        manager.Clean();
        manager.GetUserIdEvent += UserId;
        SingletonData<DatabaseManager>.Instance.Drop();
        bool loggedIn = false;
        NotificationCenter.Default.Register(App.UserLoginEnd, this, (message) => { loggedIn = true; });
        DataHandler<UserDataHandler>.Instance.Register(null, true);
        Run(() => loggedIn);
        NotificationCenter.Default.RemoveRegister(App.UserLoginEnd, this, null);
        Assert.True(loggedIn);
    }

    public void Dispose()
    {
        foreach (GObject child in GRoot.inst.GetChildren())
        {
            if (child is Window window)
            {
                GRoot.inst.HideWindowImmediately(window, true);
            }
        }
        WebSocketManager manager = SingletonData<WebSocketManager>.Instance;
        manager.GetUserIdEvent -= UserId;
        manager.Clean();
        _server.Dispose();
    }

    private static int UserId()
    {
        return DataHandler<UserDataHandler>.Instance.GameUserData.userId;
    }

    private static void Run(Func<bool> done, int frames = 600)
    {
        for (int i = 0; i < frames && !done(); i++)
        {
            EngineHost.Step();
            Thread.Sleep(10);
        }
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
            Run(() => answer != (ServerErrorCode)(-1));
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

    /// <summary>How many of an object the player holds, as the game's views read it.</summary>
    private static long Count(string key)
    {
        return ((IObjectCount)ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(key).Inst).count;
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
}
