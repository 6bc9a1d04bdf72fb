using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;
using System.Threading;
using GameHTTP;
using GameLib.NotificationCenter;
using UnityEngine;
using Xunit;
using GameServerStandIn;

/// <summary>
/// The client's network rules, through WebSocketManager against the game server's stand-in,
/// started here on a free loopback port. Replies are handled on the engine's frame loop, so each
/// test lets frames pass until what it waits for has happened.
/// </summary>
[Collection("EngineHost")]
public class NetworkTests : IDisposable
{
    private readonly GameServer _server;
    private readonly WebSocketManager _manager;
    private readonly List<ServerErrorCode> _popups = new List<ServerErrorCode>();
    private readonly List<ErrorPopupType> _popupTypes = new List<ErrorPopupType>();
    private readonly List<OnRestart> _restarts = new List<OnRestart>();
    private readonly List<WebSocketMessage> _pushes = new List<WebSocketMessage>();
    private int _userId;

    public NetworkTests()
    {
        _server = GameServer.Start("http://127.0.0.1:0");
        CommonConfig.ServerUrl = _server.SocketUrl;
        _manager = SingletonData<WebSocketManager>.Instance;
        _manager.Clean();
        _manager.GetUserIdEvent += UserId;
        _manager.ResponseErrorEvent += ResponseError;
        _manager.DispatchMessageEvent += Dispatch;
    }

    public void Dispose()
    {
        _manager.GetUserIdEvent -= UserId;
        _manager.ResponseErrorEvent -= ResponseError;
        _manager.DispatchMessageEvent -= Dispatch;
        _manager.Clean();
        _server.Dispose();
    }

    private int UserId()
    {
        return _userId;
    }

    private void ResponseError(string title, ServerErrorCode errorCode, ErrorPopupType popupType, bool useFloatConfirm, OnRestart action)
    {
        _popups.Add(errorCode);
        _popupTypes.Add(popupType);
        _restarts.Add(action);
    }

    private void Dispatch(WebSocketMessage message)
    {
        _pushes.Add(message);
    }

    private static void RunUntil(Func<bool> done, int frames = 3000)
    {
        for (int i = 0; i < frames && !done(); i++)
        {
            EngineHost.Step();
            Thread.Sleep(2);
        }
    }

    private static HTTPMessage Send(HTTPRequest request)
    {
        HTTPMessage reply = null;
        request.OnResponse += (r, message) => { reply = message; };
        request.RequestStart();
        RunUntil(() => reply != null);
        Assert.NotNull(reply);
        return reply;
    }

    /// <summary>Registers a player and ties the connection to it with the token the reply gives.</summary>
    private Dictionary<string, object> Register(string name)
    {
        HTTPRequest request = new HTTPRequest("User", "register", null);
        request.SetParams("name", name);
        HTTPMessage reply = Send(request);
        Assert.Equal(ServerErrorCode.NO_ERROR, reply.ErrorCode);
        Dictionary<string, object> data = reply.Data.toDictionary();
        _userId = data.dictionaryValue("userData").intValue("userId");
        _manager.CheckToken(data.stringValue("socketToken"));
        return data;
    }

    [Fact]
    public void RequestGetsItsReplyAndWhatItChangedComesBackAtLogin()
    {
        Register("Ann");

        WebSocketRequest rename = WebSocketRequest.CreateRequest("User", "rename", null);
        rename.SetParams("name", "Bob");
        HTTPMessage renamed = Send(rename);
        Assert.Equal(ServerErrorCode.NO_ERROR, renamed.ErrorCode);
        Assert.Equal("User", renamed.Module);
        Assert.Equal("rename", renamed.Action);
        Assert.Equal("Bob", renamed.Data.toDictionary().dictionaryValue("changeObject").dictionaryValue("user").stringValue("name"));

        HTTPRequest login = new HTTPRequest("User", "login", null);
        login.SetParams("userId", _userId.ToString());
        HTTPMessage loggedIn = Send(login);
        Assert.Equal(ServerErrorCode.NO_ERROR, loggedIn.ErrorCode);
        Assert.Equal("Bob", loggedIn.Data.toDictionary().dictionaryValue("userData").dictionaryValue("user").stringValue("name"));
        Assert.Empty(_popups);
    }

    [Fact]
    public void WebSocketRequestWaitsForTheTokenAndAsksForIt()
    {
        int asked = 0;
        Action ask = () => { asked++; };
        _manager.GetTokenEvent += ask;
        try
        {
            HTTPMessage reply = null;
            WebSocketRequest request = WebSocketRequest.CreateRequest("User", "getOfflineReward", (r, m) => { reply = m; });
            request.RequestStart();
            RunUntil(() => asked > 0);
            RunUntil(() => false, 10);
            Assert.Equal(1, asked);
            Assert.Null(reply);
            Assert.Equal(0, _server.Received("User", "getOfflineReward"));

            Register("Cy");
            RunUntil(() => reply != null);
            Assert.Equal(ServerErrorCode.NO_ERROR, reply.ErrorCode);
            Assert.Equal(1, _server.Received("User", "getOfflineReward"));
        }
        finally
        {
            _manager.GetTokenEvent -= ask;
        }
    }

    [Fact]
    public void ErrorCodeReachesTheHandlerAtOnceWithItsPopup()
    {
        HTTPRequest login = new HTTPRequest("User", "login", null);
        login.SetParams("userId", "42");
        login.PopupType = ErrorPopupType.Confirm;
        HTTPMessage reply = Send(login);

        Assert.Equal(ServerErrorCode.NOT_FOUND_USER, reply.ErrorCode);
        Assert.Equal(1, _server.Received("User", "login"));
        Assert.Equal(new[] { ServerErrorCode.NOT_FOUND_USER }, _popups);
        Assert.Equal(new[] { ErrorPopupType.Confirm }, _popupTypes);
    }

    [Fact]
    public void NoReplyInTimeIsSentOnceMoreWithTheSameKeyAndCarriedOutOnce()
    {
        Register("Dee");
        _server.Hold = true;
        int calls = 0;
        HTTPMessage reply = null;
        WebSocketRequest request = WebSocketRequest.CreateRequest("User", "rename", (r, m) => { calls++; reply = m; });
        request.SetParams("name", "Eve");
        request.TimeOut = 1f;
        request.RequestStart();
        RunUntil(() => _server.Received("User", "rename") == 1);
        _server.Hold = false;
        RunUntil(() => reply != null);

        Assert.Equal(ServerErrorCode.NO_ERROR, reply.ErrorCode);
        Assert.Equal(2, _server.Received("User", "rename"));
        RunUntil(() => false, 60);
        Assert.Equal(1, calls);
        Assert.Empty(_popups);
    }

    [Fact]
    public void LostConnectionEndsInOvertimeAfterTheRetryAndOffersRestart()
    {
        Register("Fay");
        _server.Hold = true;
        HTTPMessage reply = null;
        WebSocketRequest request = WebSocketRequest.CreateRequest("Trade", "refreshTrade", (r, m) => { reply = m; });
        request.RequestStart();
        RunUntil(() => _server.Received("Trade", "refreshTrade") == 1);
        _server.Dispose();
        RunUntil(() => reply != null);

        Assert.Equal(ServerErrorCode.REQUEST_OVERTIME, reply.ErrorCode);
        Assert.Equal(new[] { ServerErrorCode.REQUEST_OVERTIME }, _popups);
        Assert.Equal(new[] { ErrorPopupType.Restart }, _popupTypes);
        Assert.NotNull(_restarts[0]);
    }

    [Fact]
    public void PushedMessageIsHandedOnOnce()
    {
        Register("Gus");
        RunUntil(() => false, 10);
        string answer = _server.Push(_userId, "MailMessage", "pushMail", new JsonObject { ["mailId"] = 7 });
        RunUntil(() => _pushes.Count > 0);
        _server.PushAgain(_userId, answer);
        RunUntil(() => false, 30);

        WebSocketMessage push = Assert.Single(_pushes);
        Assert.Equal(answer, push.Answer);
        Assert.Equal("MailMessage", push.Module);
        Assert.Equal("pushMail", push.Action);
        Assert.Equal(7, push.Data.toDictionary().intValue("mailId"));
    }

    [Fact]
    public void CleanEndsWaitingRequestsWithCleanOnReload()
    {
        Register("Hal");
        _server.Hold = true;
        HTTPMessage reply = null;
        WebSocketRequest request = WebSocketRequest.CreateRequest("Trade", "refreshTrade", (r, m) => { reply = m; });
        request.RequestStart();
        RunUntil(() => _server.Received("Trade", "refreshTrade") == 1);
        _manager.Clean();

        Assert.NotNull(reply);
        Assert.Equal(ServerErrorCode.REQUEST_CLEAN_ONRELOAD, reply.ErrorCode);
        Assert.Empty(_popups);
    }

    /// <summary>
    /// The files under persistentDataPath that a test changes, written back as they were (or
    /// deleted if there were none) when disposed.
    /// </summary>
    private sealed class SavedFiles : IDisposable
    {
        private readonly Dictionary<string, byte[]> _files = new Dictionary<string, byte[]>();

        public SavedFiles(params string[] names)
        {
            foreach (string name in names)
            {
                string path = Path.Combine(Application.persistentDataPath, name);
                _files[path] = File.Exists(path) ? File.ReadAllBytes(path) : null;
            }
        }

        public void Dispose()
        {
            foreach (KeyValuePair<string, byte[]> file in _files)
            {
                if (file.Value == null)
                {
                    File.Delete(file.Key);
                }
                else
                {
                    File.WriteAllBytes(file.Key, file.Value);
                }
            }
        }
    }

    [Fact]
    public void RegisterThenLoginComeBackToUserDataHandler()
    {
        // What the loading screen reads before a login: module.json (here the modules the login's
        // end reloads) and the configs of the handlers it names, which the files put in place of
        // the shipped ones.
        Dictionary<string, string> files = new Dictionary<string, string>
        {
            { "module.json", "{\"handler\": [\"UserDataHandler\", \"ShopDataHandler\"], \"config\": {\"client\": [], \"import\": [\"user\", \"vip\", \"alliance\"], \"sync\": []}}" },
            { "shopProduct.json", "{\"config\": {}}" },
        };
        string databasePath = Path.Combine(Application.persistentDataPath, "GameDatabase.json");
        Dictionary<string, object> database = File.Exists(databasePath)
            ? JsonParse.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(databasePath)) : null;
        ModuleManager modules = ConfigHandler<ModuleManager>.Instance;
        UserDataHandler users = DataHandler<UserDataHandler>.Instance;
        List<string> names = new List<string>(files.Keys) { "GameDatabase.json" };
        using (new SavedFiles(names.ToArray()))
        {
            try
            {
                foreach (KeyValuePair<string, string> file in files)
                {
                    File.WriteAllText(Path.Combine(Application.persistentDataPath, file.Key), file.Value);
                }
                modules.LoadConfig();
                foreach (IConfigHandler handler in modules.configHandlers.Values)
                {
                    handler.LoadConfig();
                }
                // A device with no account: the login's own reload finds no user id.
                SingletonData<DatabaseManager>.Instance.Drop();
                users.ReloadUserData();
                Assert.True(users.IsNullData);

                users.WebRegister(new Dictionary<string, object> { { "userName", "Ivy" } });
                RunUntil(() => users.FinishLogin);
                int userId = users.GameUserData.userId;
                Assert.NotEqual(0, userId);
                Assert.Equal("Ivy", users.GameUserData.userName);
                // The register's handler ran to its end: it handed the socket its token.
                users.WebGetOfflineReward();
                RunUntil(() => _server.Received("User", "getOfflineReward") == 1);
                Assert.Equal(1, _server.Received("User", "getOfflineReward"));

                object loginData = null;
                NotificationCenter.Default.Register(UserDataNotification.UserLoginSuccessful, this, (message) => { loginData = message.UserInfo; });
                try
                {
                    users.WebLogin(new Dictionary<string, object> { { "userId", userId } });
                    RunUntil(() => loginData != null);
                }
                finally
                {
                    NotificationCenter.Default.RemoveRegister(UserDataNotification.UserLoginSuccessful, this, null);
                }
                Assert.NotNull(loginData);
                Dictionary<string, object> user = loginData.toDictionary().dictionaryValue("userData").dictionaryValue("user");
                Assert.Equal(userId, user.intValue("userId"));
                Assert.Equal("Ivy", user.stringValue("name"));
            }
            finally
            {
                // The local store as it was, and the handlers reloaded from it as at a start.
                SingletonData<DatabaseManager>.Instance.Drop();
                if (database != null)
                {
                    foreach (KeyValuePair<string, object> table in database)
                    {
                        SingletonData<DatabaseManager>.Instance.SetValueBySerialize(table.Key, JsonParse.DeserializeObject<object>(table.Value.ToString()));
                    }
                }
                modules.ReloadGameData();
            }
        }
    }
}
