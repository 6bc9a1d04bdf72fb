/*
 * Tests the client's request path through the WebSocketManager singleton against a game server
 * started fresh for each test. The constructor points CommonConfig.ServerUrl at that server,
 * clears the manager and routes its user-id, error and push events into this instance, so the
 * tests can assert on what the manager reported. Dispose undoes the same steps in reverse.
 * Register has to run before a WebSocketRequest can be answered, because the socket token from its
 * reply is what releases waiting requests.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using GameHTTP;
using Xunit;
using GameServerStandIn;
using static GuestLogin;

/// <summary>
/// The client's network rules, through WebSocketManager against the game server's stand-in,
/// started here on a free loopback port. Replies are handled on the engine's frame loop, so each
/// test lets frames pass until what it waits for has happened.
/// </summary>
[Collection("EngineHost")]
public class NetworkTests : IDisposable
{
    /// <summary>
    /// Owned by this test instance and disposed in Dispose; one test disposes it early to cut the
    /// connection.
    /// </summary>
    private readonly GameServer _server;
    private readonly WebSocketManager _manager;
    /// <summary>
    /// These four lists record what the manager reported through its events; an empty _popups means
    /// no error popup was raised.
    /// </summary>
    private readonly List<ServerErrorCode> _popups = new List<ServerErrorCode>();
    private readonly List<ErrorPopupType> _popupTypes = new List<ErrorPopupType>();
    private readonly List<OnRestart> _restarts = new List<OnRestart>();
    private readonly List<WebSocketMessage> _pushes = new List<WebSocketMessage>();
    /// <summary>
    /// Stays 0 until Register sets it. A second Register overwrites it, so later requests go out as
    /// the newer player.
    /// </summary>
    private int _userId;

    public NetworkTests()
    {
        // Port 0 lets the system choose a port; SocketUrl carries the chosen one, and it must be
        // in CommonConfig before the manager connects.
        _server = GameServer.Start("http://127.0.0.1:0");
        CommonConfig.ServerUrl = _server.SocketUrl;
        _manager = SingletonData<WebSocketManager>.Instance;
        // The manager is a singleton shared by every test in the collection, so leftovers from an
        // earlier test are cleared before the handlers are attached.
        _manager.Clean();
        _manager.GetUserIdEvent += UserId;
        _manager.ResponseErrorEvent += ResponseError;
        _manager.DispatchMessageEvent += Dispatch;
    }

    public void Dispose()
    {
        // Unhooking keeps the shared manager from filling this finished instance's lists in later
        // tests.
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

    /// <summary>
    /// Only the code, the popup type and the restart action are kept; the title and useFloatConfirm
    /// are ignored.
    /// </summary>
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

    private static HTTPMessage Send(HTTPRequest request)
    {
        HTTPMessage reply = null;
        // The handler is attached before RequestStart so that even a fast reply is caught; the
        // frames are then pumped until it arrives, and the assert fails the test if the wait ends
        // without one.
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
        // The socket token from the register reply releases WebSocketRequests; until then they are
        // held, as the token test shows.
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
        // The reply's changeObject carries the changed user, so the new name can be read without a
        // second request.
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
            // A fixed run of frames shows that the token is asked for only once and that the held
            // request has still not reached the server.
            RunUntil(() => false, 10);
            Assert.Equal(1, asked);
            Assert.Null(reply);
            Assert.Equal(0, _server.Received("User", "getOfflineReward"));

            // Registering supplies the token, and the held request then goes out without being
            // started again.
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
        // No player 42 exists, so the server answers NOT_FOUND_USER. The request is not retried,
        // and the popup uses the Confirm type set on the request.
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
        // Holding User.rename withholds the reply, so the 5-second timeout expires and the request
        // is sent again with the same key. When the hold is released, the server has received it
        // twice but the callback runs once; the 60 extra frames check that no late duplicate
        // arrives.
        _server.Hold = "User.rename";
        int calls = 0;
        HTTPMessage reply = null;
        WebSocketRequest request = WebSocketRequest.CreateRequest("User", "rename", (r, m) => { calls++; reply = m; });
        request.SetParams("name", "Eve");
        request.TimeOut = 5f;
        request.RequestStart();
        RunUntil(() => _server.Received("User", "rename") == 1);
        _server.Hold = null;
        RunUntil(() => reply != null);

        Assert.Equal(ServerErrorCode.NO_ERROR, reply.ErrorCode);
        Assert.Equal(2, _server.Received("User", "rename"));
        RunUntil(() => false, 60);
        Assert.Equal(1, calls);
        Assert.Empty(_popups);
    }

    [Fact]
    public void SameKeyFromAnotherPlayerIsCarriedOutForHim()
    {
        Register("Ida");
        WebSocketRequest rename = WebSocketRequest.CreateRequest("User", "rename", null);
        rename.SetParams("name", "Joe");
        Send(rename);
        Register("Kit");
        HTTPMessage reply = null;
        rename.OnResponse += (r, m) => { reply = m; };
        // The reused request still carries Ida's key but now travels on Kit's token. The login as
        // Kit shows that the rename was applied for him rather than dropped as a repeat.
        _manager.AddRequest(rename); // Ida's key, as a second device sends it in the same millisecond
        RunUntil(() => reply != null);

        HTTPRequest login = new HTTPRequest("User", "login", null);
        login.SetParams("userId", _userId.ToString());
        Assert.Equal("Joe", Send(login).Data.toDictionary().dictionaryValue("userData").dictionaryValue("user").stringValue("name"));
    }

    [Fact]
    public void LostConnectionEndsInOvertimeAfterTheRetryAndOffersRestart()
    {
        Register("Fay");
        _server.Hold = "User.rename";
        HTTPMessage reply = null;
        WebSocketRequest request = WebSocketRequest.CreateRequest("User", "rename", (r, m) => { reply = m; });
        request.RequestStart();
        RunUntil(() => _server.Received("User", "rename") == 1);
        // With the reply held and the server gone, the retry also fails, and the request ends in
        // REQUEST_OVERTIME with a Restart popup and a restart action.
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
        // Push returns the answer id; sending the same id again through PushAgain must not reach
        // Dispatch a second time.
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
        _server.Hold = "User.rename";
        HTTPMessage reply = null;
        WebSocketRequest request = WebSocketRequest.CreateRequest("User", "rename", (r, m) => { reply = m; });
        request.RequestStart();
        RunUntil(() => _server.Received("User", "rename") == 1);
        // Clean finishes the held request before it returns: the reply is checked without running
        // any frames, and no popup is raised.
        _manager.Clean();

        Assert.NotNull(reply);
        Assert.Equal(ServerErrorCode.REQUEST_CLEAN_ONRELOAD, reply.ErrorCode);
        Assert.Empty(_popups);
    }
}
