using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using FairyGUI;
using GameHTTP;
using GameLib.NotificationCenter;
using GameServerStandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// A test's players: a game server stand-in of its own, the common packages and the configs that
/// module.json names loaded as the loading screen loads them, and guests registered as the guest button registers
/// them, each login ending with the player's data in every handler. The local store, and the
/// player it names, are as they were when disposed. Register() again on the same server gives a second player (the
/// device forgets the first); LogIn(id) brings back an earlier one. Its static helpers run the frame loop
/// and tap as the host does.
/// </summary>
internal sealed class GuestLogin : IDisposable
{
    private readonly string _database = Path.Combine(Application.persistentDataPath, "GameDatabase.json");
    private readonly byte[] _saved;
    private readonly WebSocketManager _manager = SingletonData<WebSocketManager>.Instance;
    private readonly Func<int> _userId = () => DataHandler<UserDataHandler>.Instance.GameUserData.userId;
    private readonly Action<WebSocketMessage> _dispatch = message => DataHandler<MessageDataHandler>.Instance.ReceiveMessage(message);
    public readonly GameServer Server;
    private int _loginEnds;

    /// <summary>The packages that the home scene adds (EducationController), which its windows use.</summary>
    private static readonly string[] HomePackages = { "EducationUI", "EducationAllianceUI", "OreIconUI", "BattlePrepareCellUI" };
    private readonly bool _home;

    /// <summary>register false: no guest yet, for a test of the login itself; home: the home scene's packages too.</summary>
    public GuestLogin(bool register = true, bool home = false)
    {
        _home = home;
        _saved = File.Exists(_database) ? File.ReadAllBytes(_database) : null;
        // As the loading screen: the binders and settings, the common packages, the configs.
        SingletonData<SettingManager>.Instance.Awake();
        SingletonData<SettingManager>.Instance.AddCommonPackage();
        Array.ForEach(home ? HomePackages : new string[0], name => CacheManager.AddPackage(name));
        Server = GameServer.Start("http://127.0.0.1:0");
        ForgetPushes();
        CommonConfig.ServerUrl = Server.SocketUrl;
        _manager.Clean();
        _manager.GetUserIdEvent += _userId;
        _manager.DispatchMessageEvent += _dispatch;
        NotificationCenter.Default.Register(App.UserLoginEnd, this, message => _loginEnds++);
        ModuleManager modules = ConfigHandler<ModuleManager>.Instance;
        modules.LoadConfig();
        foreach (IConfigHandler handler in modules.configHandlers.Values)
        {
            handler.LoadConfig();
        }
        if (register)
        {
            Register();
        }
    }

    public int UserId
    {
        get { return _userId(); }
    }

    /// <summary>A new guest on this server, logged in.</summary>
    public int Register()
    {
        UserDataHandler users = DataHandler<UserDataHandler>.Instance;
        int ends = _loginEnds;
        _manager.Clean();
        SingletonData<DatabaseManager>.Instance.Drop();
        users.LoginStart();
        users.Register(null, true);
        RunUntil(() => _loginEnds > ends);
        Assert.True(_loginEnds > ends, "the guest's login did not end");
        return users.GameUserData.userId;
    }

    /// <summary>The player userId, logged in again on this device.</summary>
    public void LogIn(int userId)
    {
        UserDataHandler users = DataHandler<UserDataHandler>.Instance;
        int ends = _loginEnds;
        _manager.Clean();
        SingletonData<DatabaseManager>.Instance.Drop();
        SingletonData<DatabaseManager>.Instance.SetValueBySerialize("userId", userId);
        users.LoginStart();
        RunUntil(() => _loginEnds > ends);
        Assert.Equal(userId, users.GameUserData.userId);
    }

    /// <summary>Runs frames until done (an answer, a pushed message) or the frames run out.</summary>
    public static void RunUntil(Func<bool> done, int frames = 3000)
    {
        for (int i = 0; i < frames && !done(); i++)
        {
            EngineHost.Step();
            Thread.Sleep(2);
        }
    }

    public static void Run(int frames)
    {
        RunUntil(() => false, frames);
    }

    /// <summary>The host's path of obj: names from GRoot, #index where a name is not unique.</summary>
    public static string PathOf(GObject obj)
    {
        List<string> path = new List<string>();
        for (GObject o = obj; o.parent != null; o = o.parent)
        {
            GComponent parent = o.parent;
            int index = parent.GetChildIndex(o);
            bool unique = !string.IsNullOrEmpty(o.name);
            for (int i = 0; unique && i < parent.numChildren; i++)
            {
                unique = i == index || parent.GetChildAt(i).name != o.name;
            }
            path.Insert(0, unique ? o.name : "#" + index);
        }
        return string.Join("/", path);
    }

    /// <summary>A tap on obj as the host's tap command makes it (refused while it or a parent is hidden or untouchable), then frames.</summary>
    public static void Tap(GObject obj, int frames = 2)
    {
        Assert.True(HostView.Tap(PathOf(obj)), PathOf(obj) + " cannot be tapped");
        Run(frames);
    }

    /// <summary>The top window of type T, waited for.</summary>
    public static T Shown<T>() where T : Window
    {
        RunUntil(() => GRoot.inst.GetChildren().OfType<T>().Any());
        T window = GRoot.inst.GetChildren().OfType<T>().LastOrDefault();
        Assert.True(window != null, typeof(T).Name + " is not shown");
        return window;
    }

    /// <summary>How many of an object the player holds, as the game's views read it.</summary>
    public static long Count(string key)
    {
        return ((IObjectCount)ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(key).Inst).count;
    }

    /// <summary>Every window closed, as at a start.</summary>
    public static void CloseWindows()
    {
        SingletonData<PopupManager>.Instance.HideAllWindow();
        Run(5);
    }

    /// <summary>Does send, then runs frames until the server has taken its mod.act and the answer is handled.</summary>
    public void Send(string mod, string act, Action send)
    {
        int before = Server.Received(mod, act);
        send();
        RunUntil(() => Server.Received(mod, act) > before);
        Assert.True(Server.Received(mod, act) > before, mod + "." + act + " was not sent");
        RunUntil(() => false, 20);
    }

    /// <summary>
    /// Each server numbers its pushes from 1: the client's record of the pushes handed on, and the
    /// mails they brought, are this server's only.
    /// </summary>
    internal static void ForgetPushes()
    {
        // And the popups they queued for the home (a new mail's), which a test's home would show.
        SingletonData<PopupManager>.Instance.clearOption();
        WebSocketMessage.Clear();
        DataHandler<MessageDataHandler>.Instance.CleanCacheData();
        DataHandler<EmailDataHandler>.Instance.getEmailDatas().Clear();
    }

    public void Dispose()
    {
        CloseWindows();
        _manager.GetUserIdEvent -= _userId;
        _manager.DispatchMessageEvent -= _dispatch;
        NotificationCenter.Default.RemoveRegister(App.UserLoginEnd, this, null);
        _manager.Clean();
        Server.Dispose();
        SingletonData<SettingManager>.Instance.RemoveCommonPackage();
        Array.ForEach(_home ? HomePackages : new string[0], CacheManager.RemovePackage);
        ForgetPushes();
        RestoreStore(_saved);
    }

    /// <summary>The store as saved (null: none), and the player that it names (none, or the host's) read again as at a start.</summary>
    internal static void RestoreStore(byte[] saved)
    {
        SingletonData<DatabaseManager>.Instance.Drop();
        if (saved != null)
        {
            foreach (var table in JsonParse.DeserializeObject<Dictionary<string, object>>(System.Text.Encoding.UTF8.GetString(saved))
                ?? new Dictionary<string, object>())
            {
                if (table.Value != null)
                {
                    SingletonData<DatabaseManager>.Instance.SetValueBySerialize(table.Key, JsonParse.DeserializeObject<object>(table.Value.ToString()));
                }
            }
        }
        DataHandler<UserDataHandler>.Instance.ReloadUserData();
    }
}
