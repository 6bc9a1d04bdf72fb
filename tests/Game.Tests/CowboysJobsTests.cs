using System;
using System.Collections.Generic;
using System.Threading;
using FairyGUI;
using GameServerStandIn;
using UnityEngine;
using Xunit;
using GameHTTP;
using Xunit.Abstractions;

[Collection("EngineHost")]
public class CowboysJobsTests : IDisposable
{
    private readonly GameServer _server;
    private readonly ITestOutputHelper _out;

    public CowboysJobsTests(ITestOutputHelper output)
    {
        _out = output;
        _server = GameServer.Start("http://127.0.0.1:0");
        CommonConfig.ServerUrl = _server.SocketUrl;
    }

    public void Dispose()
    {
        _server.Dispose();
    }

    private static void Run(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            EngineHost.Step();
            Thread.Sleep(2);
        }
    }

    private static void RunUntil(Func<bool> done, int frames = 3000)
    {
        for (int i = 0; i < frames && !done(); i++)
        {
            EngineHost.Step();
            Thread.Sleep(2);
        }
    }

    private void Login()
    {
        SingletonData<SettingManager>.Instance.Awake();
        CommonConfig.ServerUrl = _server.SocketUrl;
        SingletonData<SettingManager>.Instance.AddCommonPackage();
        ModuleManager modules = ConfigHandler<ModuleManager>.Instance;
        modules.LoadConfig();
        foreach (IConfigHandler handler in modules.configHandlers.Values)
        {
            handler.LoadConfig();
        }
        WebSocketManager manager = SingletonData<WebSocketManager>.Instance;
        manager.Clean();
        manager.GetUserIdEvent += () => DataHandler<UserDataHandler>.Instance.GameUserData.userId;
        SingletonData<DatabaseManager>.Instance.Drop();
        UserDataHandler users = DataHandler<UserDataHandler>.Instance;
        users.Register(null, true);
        RunUntil(() => users.FinishLogin);
        Assert.True(users.FinishLogin);
    }

    private void Tap(string path)
    {
        _out.WriteLine("tap " + path + ": " + HostView.Tap(path));
        Run(2);
    }

    private static string Top()
    {
        return "#" + (GRoot.inst.numChildren - 1);
    }

    private void Dump(string what)
    {
        _out.WriteLine("==== " + what + " (" + GRoot.inst.numChildren + ")");
        _out.WriteLine(HostView.Dump());
    }

    [Fact]
    public void Explore()
    {
        Login();
        new CowboyWindow().Show();
        Run(60);
        Tap(Top() + "/#0/cowboyListNode/pieceList/#0");
        Run(30);
        Dump("piece window");
        Tap(Top() + "/#0/mainNode/hireBtn");
        Run(100);
        Dump("composed");
    }
}
