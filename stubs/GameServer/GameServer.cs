// The game server's stand-in. The game's real server is not rebuilt: this small ASP.NET Core
// program takes the client's web socket at /ws on a loopback address and answers each request
// with ret 0 and the data that the client's handler of that action reads, made from the
// request's own params and a small in-memory player record per user id (Players, Actions). It
// computes no game rules. Each answer is logged to the console (mod.act and its ret).
//
// Frames (see src/GameHTTP/WebSocketManager.cs): a request {"key": md5key, "params": {...}} gets
// {"key", "ret", "errMsg", "mod", "act", "data", "restoreTime"}; a request sent again with the
// same key by the same player (the client's retry; before a token, on the same connection) gets
// the same reply without being carried out twice. {"token"}
// ties the connection to the player ({"establish": true|false}), and a player's connection made
// elsewhere later is told {"forceOffline": true}. {"ping"} gets {"pong"}. A pushed message
// {"answer", "mod", "act", "data", "ret"} is sent again at each token until the client's {"ack"}:
// the queued ones at the token, except alliance messages, which the client reloads into its own
// alliance and so takes only once it has fetched that (Alliance.getInfo of the player's alliance).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace GameServerStandIn
{
    public sealed class GameServer : IDisposable
    {
        private readonly WebApplication _app;
        private readonly object _lock = new object();
        private readonly Players _players = new Players();
        private readonly List<Session> _sessions = new List<Session>();
        private readonly Dictionary<Tuple<object, string>, string> _replies = new Dictionary<Tuple<object, string>, string>();
        private readonly Dictionary<string, int> _received = new Dictionary<string, int>();
        private readonly Dictionary<int, List<JsonObject>> _pushes = new Dictionary<int, List<JsonObject>>();
        private readonly Dictionary<string, JsonObject> _pushLog = new Dictionary<string, JsonObject>();
        private int _pushCount;
        private bool _stopped;

        /// <summary>
        /// For tests: requests of this mod.act (e.g. User.rename) are taken (and counted) but not
        /// answered; the game's own timed requests still are.
        /// </summary>
        public volatile string Hold;

        /// <summary>The web socket's address, e.g. ws://127.0.0.1:5180/ws.</summary>
        public string SocketUrl { get; private set; }

        private GameServer(WebApplication app)
        {
            _app = app;
        }

        /// <summary>
        /// Starts the server at url (http://127.0.0.1:0 takes a free loopback port) and returns it
        /// running.
        /// </summary>
        public static GameServer Start(string url = "http://127.0.0.1:0")
        {
            WebApplicationBuilder builder = WebApplication.CreateBuilder(new WebApplicationOptions
            {
                ContentRootPath = AppContext.BaseDirectory,
            });
            builder.Logging.ClearProviders();
            builder.WebHost.UseUrls(url);
            WebApplication app = builder.Build();
            GameServer server = new GameServer(app);
            app.UseWebSockets();
            app.Map("/ws", server.Accept);
            app.StartAsync().GetAwaiter().GetResult();
            string address = app.Urls.First();
            server.SocketUrl = "ws" + address.Substring(address.IndexOf(':')) + "/ws";
            return server;
        }

        public void WaitForShutdown()
        {
            _app.WaitForShutdown();
        }

        public void Dispose()
        {
            if (_stopped)
            {
                return;
            }
            _stopped = true;
            DropConnections();
            _app.StopAsync().GetAwaiter().GetResult();
            ((IDisposable)_app).Dispose();
        }

        /// <summary>How many requests of mod.act came in, resends counted.</summary>
        public int Received(string mod, string act)
        {
            lock (_lock)
            {
                int count;
                _received.TryGetValue(mod + "." + act, out count);
                return count;
            }
        }

        /// <summary>Closes every client connection at once, as a lost network would.</summary>
        public void DropConnections()
        {
            List<Session> sessions;
            lock (_lock)
            {
                sessions = new List<Session>(_sessions);
            }
            foreach (Session session in sessions)
            {
                try
                {
                    session.Stop.Cancel();
                }
                catch (ObjectDisposedException)
                {
                    // The connection ended on its own meanwhile.
                }
            }
        }

        /// <summary>
        /// Pushes a message to a player: sent now if the player is connected, and again at each of
        /// the player's tokens until acknowledged. Returns its answer id.
        /// </summary>
        public string Push(int userId, string mod, string act, JsonNode data)
        {
            JsonObject push;
            lock (_lock)
            {
                _pushCount++;
                push = new JsonObject
                {
                    ["answer"] = "push-" + _pushCount,
                    ["ret"] = 0,
                    ["mod"] = mod,
                    ["act"] = act,
                    ["data"] = data,
                };
                List<JsonObject> pending;
                if (!_pushes.TryGetValue(userId, out pending))
                {
                    pending = new List<JsonObject>();
                    _pushes[userId] = pending;
                }
                pending.Add(push);
                _pushLog[push["answer"].GetValue<string>()] = push;
            }
            SendPush(userId, push);
            return push["answer"].GetValue<string>();
        }

        /// <summary>
        /// Sends a pushed message once more, as a server does whose ack went missing (the ack
        /// may have come meanwhile).
        /// </summary>
        public void PushAgain(int userId, string answer)
        {
            JsonObject push;
            lock (_lock)
            {
                _pushLog.TryGetValue(answer, out push);
            }
            if (push != null)
            {
                SendPush(userId, push);
            }
        }

        private void SendPush(int userId, JsonObject push)
        {
            Session session;
            lock (_lock)
            {
                session = _sessions.Find(s => s.UserId == userId);
            }
            if (session != null)
            {
                session.Send(push.ToJsonString());
            }
        }

        private async Task Accept(HttpContext context)
        {
            if (!context.WebSockets.IsWebSocketRequest)
            {
                context.Response.StatusCode = 400;
                return;
            }
            WebSocket socket = await context.WebSockets.AcceptWebSocketAsync();
            Session session = new Session(socket);
            lock (_lock)
            {
                _sessions.Add(session);
            }
            byte[] buffer = new byte[8192];
            List<byte> text = new List<byte>();
            try
            {
                while (true)
                {
                    WebSocketReceiveResult result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), session.Stop.Token);
                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        await socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, null, CancellationToken.None);
                        break;
                    }
                    text.AddRange(new ArraySegment<byte>(buffer, 0, result.Count));
                    if (result.EndOfMessage)
                    {
                        HandleFrame(session, Encoding.UTF8.GetString(text.ToArray()));
                        text.Clear();
                    }
                }
            }
            catch (Exception)
            {
            }
            lock (_lock)
            {
                _sessions.Remove(session);
            }
            session.Stop.Dispose();
        }

        private void HandleFrame(Session session, string text)
        {
            JsonObject frame = JsonNode.Parse(text) as JsonObject;
            if (frame == null)
            {
                return;
            }
            if (frame.ContainsKey("key"))
            {
                JsonObject parameters = frame["params"] as JsonObject;
                string reply = Answer(session, frame["key"].GetValue<string>(), parameters);
                if (reply != null)
                {
                    session.Send(reply);
                    if (session.Held.Count > 0 && FetchesOwnAlliance(session.UserId, parameters))
                    {
                        foreach (JsonObject push in session.Held)
                        {
                            session.Send(push.ToJsonString());
                        }
                        session.Held.Clear();
                    }
                }
            }
            else if (frame.ContainsKey("token"))
            {
                TakeToken(session, frame["token"].GetValue<string>());
            }
            else if (frame.ContainsKey("ping"))
            {
                session.Send("{\"pong\":1}");
            }
            else if (frame.ContainsKey("ack"))
            {
                string answer = frame["ack"].GetValue<string>();
                lock (_lock)
                {
                    List<JsonObject> pending;
                    if (_pushes.TryGetValue(session.UserId, out pending))
                    {
                        pending.RemoveAll(p => p["answer"].GetValue<string>() == answer);
                    }
                }
            }
        }

        private string Answer(Session session, string key, JsonObject parameters)
        {
            string mod = Actions.Text(parameters["mod"]);
            string act = Actions.Text(parameters["act"]);
            lock (_lock)
            {
                string name = mod + "." + act;
                int count;
                _received.TryGetValue(name, out count);
                _received[name] = count + 1;
                if (Hold == name)
                {
                    return null;
                }

                string reply;
                Tuple<object, string> stored = Tuple.Create(session.UserId != 0 ? (object)session.UserId : session, key);
                if (_replies.TryGetValue(stored, out reply))
                {
                    return reply;
                }

                ServerErrorCode ret;
                JsonNode data = Actions.Handle(_players, session.UserId, mod, act, parameters, out ret);
                Actions.AfterAnswer(_players, session.UserId, name, ret, data);
                JsonObject message = new JsonObject
                {
                    ["key"] = key,
                    ["ret"] = (int)ret,
                    ["errMsg"] = ret == ServerErrorCode.NO_ERROR ? string.Empty : ret.ToString(),
                    ["mod"] = mod,
                    ["act"] = act,
                    ["data"] = data,
                    ["restoreTime"] = 0,
                };
                reply = message.ToJsonString();
                _replies[stored] = reply;
                Console.WriteLine("game server stand-in: " + name + " answered " + ret);
                // What the action pushes to players (the other side of a request, a mail).
                foreach (Tuple<int, string, string, JsonNode> push in _players.Outbox)
                {
                    Push(push.Item1, push.Item2, push.Item3, push.Item4);
                }
                _players.Outbox.Clear();
                return reply;
            }
        }

        private bool FetchesOwnAlliance(int userId, JsonObject parameters)
        {
            if (Actions.Text(parameters["mod"]) != "Alliance" || Actions.Text(parameters["act"]) != "getInfo")
            {
                return false;
            }
            lock (_lock)
            {
                JsonObject record = _players.Record(userId);
                int allianceId = record == null ? 0 : Actions.Number(record["alliance"]?["allianceId"]);
                return allianceId != 0 && allianceId == Actions.Number(parameters["allianceId"]);
            }
        }

        private void TakeToken(Session session, string token)
        {
            int userId;
            List<Session> others = new List<Session>();
            List<JsonObject> pending = new List<JsonObject>();
            lock (_lock)
            {
                userId = _players.UserOfToken(token);
                if (userId != 0)
                {
                    others = _sessions.FindAll(s => s != session && s.UserId == userId);
                    foreach (Session other in others)
                    {
                        other.UserId = 0;
                    }
                    session.UserId = userId;
                    List<JsonObject> list;
                    if (_pushes.TryGetValue(userId, out list))
                    {
                        pending.AddRange(list);
                    }
                }
            }
            foreach (Session other in others)
            {
                other.Send("{\"forceOffline\":true}");
            }
            session.Send(userId != 0 ? "{\"establish\":true}" : "{\"establish\":false}");
            session.Held.Clear();
            foreach (JsonObject push in pending)
            {
                if (push["mod"].GetValue<string>() == "AllianceMessage")
                {
                    session.Held.Add(push);
                }
                else
                {
                    session.Send(push.ToJsonString());
                }
            }
        }

        /// <summary>One client connection; frames to it go out one at a time.</summary>
        private sealed class Session
        {
            public readonly WebSocket Socket;
            public readonly CancellationTokenSource Stop = new CancellationTokenSource();
            public int UserId;
            /// <summary>Queued alliance messages, sent once the client has fetched its alliance.</summary>
            public readonly List<JsonObject> Held = new List<JsonObject>();
            private readonly SemaphoreSlim _sending = new SemaphoreSlim(1, 1);

            public Session(WebSocket socket)
            {
                Socket = socket;
            }

            public void Send(string text)
            {
                byte[] bytes = Encoding.UTF8.GetBytes(text);
                _sending.Wait();
                try
                {
                    Socket.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, CancellationToken.None)
                        .GetAwaiter().GetResult();
                }
                catch (Exception)
                {
                }
                finally
                {
                    _sending.Release();
                }
            }
        }
    }
}
