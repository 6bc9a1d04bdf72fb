/*
 * Runs every request over one socket connection from a single per-frame loop. AddRequest puts
 * requests in _queue; on each frame Update checks whether the Connection opened or failed, drains
 * its received frames into HandleFrame, notices a closed socket, reconnects when there is work or
 * a token, moves queued requests to _sent through SendQueued, and ends overdue ones in
 * CheckTimeOut. Every ending goes through Fail or a reply handler and then Finished, which clears
 * the indicator only if the handler did not queue the request again. The private Connection talks
 * to Update only through its volatile State and the Frames queue. OnInit must have run before
 * AddRequest, since the lists are created there.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using GameLib.NotificationCenter;
using UnityEngine;

namespace GameHTTP
{
    /// <summary>
    /// Keeps the one web socket to CommonConfig.ServerUrl and carries every request over it.
    ///
    /// Frames to the server: a request {"key": md5key, "params": {...}}; the player's token
    /// {"token": ...}; {"ping": 1}; and {"ack": answer} for each pushed message. Frames from the
    /// server: a reply carries the key of its request; a pushed message carries an "answer" id;
    /// {"establish": true|false} answers the token, {"pong": 1} the ping, and {"forceOffline":
    /// true} says the account logged in elsewhere.
    ///
    /// The socket's own threads only fill a queue; everything else (sending, replies, handlers,
    /// notifications, timeouts) runs on the game's main thread, once a frame, from the engine's
    /// frame loop. Requests wait in order; while a request that waits for its response is on the
    /// wire no other request goes out. WebSocket requests also wait until the server has taken
    /// the player's token. A request with no reply after its TimeOut, or on the wire when the
    /// connection is lost or cannot be made, ends with REQUEST_OVERTIME, and HTTPRequest's
    /// retry and restart rules take it from there.
    /// </summary>
    public sealed class WebSocketManager : SingletonData<WebSocketManager>
    {
        /// <summary>After a lost connection of a logged-in player, seconds until it is made again.</summary>
        private const float ReconnectDelay = 3f;
        /// <summary>Failed connection attempts in a row before ConnectFailEvent.</summary>
        private const int ConnectTryCount = 3;
        /// <summary>Seconds HeartBeat waits for the server's answer before it drops the connection.</summary>
        private const float PingTimeOut = 15f;

        /// <summary>
        /// GetUserId returns 0 without a handler; with several handlers the last one's value is
        /// returned.
        /// </summary>
        public event Func<int> GetUserIdEvent;
        /// <summary>
        /// Raised by SendQueued when a WebSocket request waits and no token is known; _tokenAsked
        /// limits it to once until Opened, an "establish" frame or Clean resets that flag.
        /// </summary>
        public event Action GetTokenEvent;
        /// <summary>
        /// Raised only through WebSocketResponseError; nothing in this class raises it itself.
        /// </summary>
        public event Action<string, ServerErrorCode, ErrorPopupType, bool, OnRestart> ResponseErrorEvent;
        public event Action NewAppVersionEvent;
        public event Action<int> MaintanceEvent;
        /// <summary>
        /// Raised on every ConnectTryCount-th failed attempt in a row; the count then restarts.
        /// </summary>
        public event Action ConnectFailEvent;
        public event Action ForceOfflineEvent;
        /// <summary>
        /// Only for pushed messages whose FirstHandOn() returns true; the ack is sent either way.
        /// </summary>
        public event Action<WebSocketMessage> DispatchMessageEvent;

        /// <summary>
        /// Requests not yet on the wire, in the order added. A request sits in at most one of
        /// _queue and _sent.
        /// </summary>
        private List<HTTPRequest> _queue;
        /// <summary>
        /// Requests on the wire, matched to replies by Md5key.
        /// </summary>
        private List<HTTPRequest> _sent;
        /// <summary>
        /// Time each request was first added, kept across re-adds until Finished, so a retry does
        /// not restart the Chrysanthemum delay.
        /// </summary>
        private Dictionary<HTTPRequest, float> _addTime;
        private Connection _connection;
        /// <summary>
        /// Null when no token is known; cleared by Clean, a rejected token and forceOffline.
        /// </summary>
        private string _token;
        private bool _established;
        private bool _tokenAsked;
        /// <summary>
        /// Update makes no connection before this Time.time; 0 allows it at once.
        /// </summary>
        private float _reconnectTime;
        private int _connectFails;
        /// <summary>
        /// Time.time the ping was sent; -1 while no ping is outstanding.
        /// </summary>
        private float _pingTime;

        protected override void OnInit()
        {
            _queue = new List<HTTPRequest>();
            _sent = new List<HTTPRequest>();
            _addTime = new Dictionary<HTTPRequest, float>();
            _pingTime = -1f;
            EngineHost.onFrame += Update;
        }

        /* Queue */
        public void AddRequest(HTTPRequest request)
        {
            // Re-adding a request that is on the wire, as a handler's retry does, moves it back to
            // the queue; the Contains check keeps one entry.
            _sent.Remove(request);
            if (!_queue.Contains(request))
            {
                _queue.Add(request);
            }
            // The timeout clock starts at queueing and restarts at sending. With TimeOut 10, added
            // at 0 and sent at 4, it fails at 14.
            request.SendTime = Time.time;
            if (!_addTime.ContainsKey(request))
            {
                _addTime[request] = Time.time;
            }
            if (request.IndicatorType == ActivityIndicatorType.Always)
            {
                ShowIndicator(request);
            }
        }

        /// <summary>
        /// Drops the connection, the token and every request still waiting; each of those ends with
        /// REQUEST_CLEAN_ONRELOAD.
        /// </summary>
        public void Clean()
        {
            CloseConnection();
            _token = null;
            _established = false;
            _tokenAsked = false;
            _connectFails = 0;
            _reconnectTime = 0f;
            _pingTime = -1f;

            // Both lists are copied and cleared before any request fails, so a handler that adds
            // one back lands in the emptied queue, not the list being walked.
            List<HTTPRequest> requests = new List<HTTPRequest>(_sent);
            requests.AddRange(_queue);
            _sent.Clear();
            _queue.Clear();
            foreach (HTTPRequest request in requests)
            {
                Fail(request, ServerErrorCode.REQUEST_CLEAN_ONRELOAD);
            }
        }

        /// <summary>
        /// The player's token from register or login: the connection is tied to the player with
        /// it, and the WebSocket requests go out once the server has taken it.
        /// </summary>
        public void CheckToken(string token)
        {
            if (string.IsNullOrEmpty(token))
            {
                return;
            }
            // The same token already taken changes nothing; a new token, or one not yet taken,
            // marks the link not established until the server answers.
            if (token == _token && _established)
            {
                return;
            }
            _token = token;
            _established = false;
            // When the socket is not open yet, Opened sends the token.
            if (_connection != null && _connection.IsOpen)
            {
                SendToken();
            }
        }

        public int GetUserId()
        {
            if (GetUserIdEvent == null)
            {
                return 0;
            }
            return GetUserIdEvent();
        }

        /// <summary>
        /// After the game comes back: makes the connection again if it is gone, or checks that it
        /// still answers (no answer within TimeOut drops it).
        /// </summary>
        public void HeartBeat()
        {
            // With no connection, the reconnect delay is dropped; a known token connects now, and
            // otherwise Update connects as soon as a request is queued.
            if (_connection == null)
            {
                _reconnectTime = 0f;
                if (_token != null)
                {
                    Connect();
                }
                return;
            }
            // Only one ping is out at a time; Update drops the connection when no pong arrives
            // within PingTimeOut.
            if (_connection.IsOpen && _pingTime < 0f)
            {
                _pingTime = Time.time;
                _connection.Send("{\"ping\":1}");
            }
        }

        public void WebSocketResponseError(string title, ServerErrorCode errorCode, ErrorPopupType popupType,
            bool useFloatConfirm, OnRestart action)
        {
            if (ResponseErrorEvent != null)
            {
                ResponseErrorEvent(title, errorCode, popupType, useFloatConfirm, action);
            }
        }

        public void WebSocketNewAppVersion()
        {
            if (NewAppVersionEvent != null)
            {
                NewAppVersionEvent();
            }
        }

        public void WebSocketMaintance(int restoreTime)
        {
            if (MaintanceEvent != null)
            {
                MaintanceEvent(restoreTime);
            }
        }

        /// <summary>
        /// Drops the connection now and makes it again after ReconnectDelay; requests on the wire
        /// end with REQUEST_OVERTIME (and are retried by their own rules).
        /// </summary>
        public void WebSocketDelayReconnect()
        {
            Connection connection = _connection;
            if (connection == null)
            {
                return;
            }
            // _connection is cleared before Close, so Update never treats this socket's closed
            // state as a fresh loss.
            _connection = null;
            connection.Close();
            // Only requests on the wire fail; queued ones stay and go out on the next connection.
            ConnectionLost();
            _reconnectTime = Time.time + ReconnectDelay;
        }

        /* Frame loop (main thread) */
        private void Update()
        {
            // A local copy is kept because HandleFrame can close or replace _connection; the loops
            // below stop once it no longer matches.
            Connection connection = _connection;
            if (connection != null)
            {
                int state = connection.State;
                // OpenHandled makes the open-or-failed result handled exactly once; IsOpen stays
                // false until then, so no request goes out before Opened has sent the token.
                if (state != Connection.Connecting && !connection.OpenHandled)
                {
                    connection.OpenHandled = true;
                    if (state == Connection.Failed)
                    {
                        _connection = null;
                        ConnectFailed();
                        return;
                    }
                    Opened();
                }

                string text;
                // Frames are drained before a closed state is acted on, so replies that came in
                // before the close still reach their requests.
                while (_connection == connection && connection.Frames.TryDequeue(out text))
                {
                    HandleFrame(text);
                }

                if (_connection == connection && state == Connection.Closed)
                {
                    _connection = null;
                    ConnectionLost();
                }
            }

            // Without queued requests or a token the game stays disconnected.
            if (_connection == null && (_queue.Count > 0 || _token != null) && Time.time >= _reconnectTime)
            {
                Connect();
            }

            if (_connection != null && _connection.IsOpen)
            {
                SendQueued();
                if (_pingTime >= 0f && Time.time - _pingTime >= PingTimeOut)
                {
                    // The lost connection is dropped, and the delay reset makes the next frame's
                    // Update reconnect at once.
                    WebSocketDelayReconnect();
                    _reconnectTime = 0f;
                }
            }

            // Runs without a connection too, so queued requests still time out and show their
            // indicator.
            CheckTimeOut();
        }

        private void Connect()
        {
            // Connecting starts on a worker thread at once; Update picks up its result.
            _connection = new Connection(CommonConfig.ServerUrl);
        }

        private void CloseConnection()
        {
            if (_connection != null)
            {
                _connection.Close();
                _connection = null;
            }
        }

        private void Opened()
        {
            _connectFails = 0;
            _pingTime = -1f;
            // Reset so GetTokenEvent can be raised again on this connection.
            _tokenAsked = false;
            if (_token != null)
            {
                SendToken();
            }
            NotificationCenter.Default.Post(WebSocketNotification.Opened, this, null);
        }

        private void SendToken()
        {
            Dictionary<string, object> frame = new Dictionary<string, object>();
            frame["token"] = _token;
            _connection.Send(JsonParse.SerializeObject(frame));
        }

        private void ConnectFailed()
        {
            _connectFails++;
            // Queued requests fail here; HTTPRequest's rules may put some back in the queue.
            FailAll(_queue, ServerErrorCode.REQUEST_OVERTIME);
            // The delay is set only when nothing was queued again; otherwise the earlier
            // _reconnectTime stands, and if it has passed, Update tries again next frame.
            if (_queue.Count == 0)
            {
                _reconnectTime = Time.time + ReconnectDelay;
            }
            // With ConnectTryCount 3, failures one and two raise nothing, the third raises
            // ConnectFailEvent, and counting starts over.
            if (_connectFails >= ConnectTryCount)
            {
                _connectFails = 0;
                if (ConnectFailEvent != null)
                {
                    ConnectFailEvent();
                }
            }
        }

        private void ConnectionLost()
        {
            _established = false;
            _pingTime = -1f;
            FailAll(_sent, ServerErrorCode.REQUEST_OVERTIME);
        }

        private void FailAll(List<HTTPRequest> list, ServerErrorCode errorCode)
        {
            // Copy and clear first, so requests that a handler re-adds are not failed again in
            // this pass.
            List<HTTPRequest> requests = new List<HTTPRequest>(list);
            list.Clear();
            foreach (HTTPRequest request in requests)
            {
                Fail(request, errorCode);
            }
        }

        private void SendQueued()
        {
            // A request on the wire that waits for its reply blocks everything behind it.
            foreach (HTTPRequest request in _sent)
            {
                if (request.WaitResponse)
                {
                    return;
                }
            }

            List<HTTPRequest> requests = new List<HTTPRequest>(_queue);
            foreach (HTTPRequest request in requests)
            {
                // Such a request is skipped while the token is not taken, so later HTTP requests
                // in the queue can go ahead of it.
                if (request.Type == ProtocolType.WebSocket && !_established)
                {
                    if (!_tokenAsked && _token == null)
                    {
                        _tokenAsked = true;
                        if (GetTokenEvent != null)
                        {
                            GetTokenEvent();
                        }
                    }
                    continue;
                }

                _queue.Remove(request);
                _sent.Add(request);
                request.SendTime = Time.time;
                request.Status = HTTPRequestStatus.Sent;
                // Md5key and Message are put in without escaping, so Message must already be JSON
                // object text.
                _connection.Send("{\"key\":\"" + request.Md5key + "\",\"params\":" + request.Message + "}");
                // After a request that waits, nothing more goes out until its reply or timeout.
                if (request.WaitResponse)
                {
                    return;
                }
            }
        }

        private void CheckTimeOut()
        {
            List<HTTPRequest> requests = new List<HTTPRequest>(_queue);
            requests.AddRange(_sent);
            foreach (HTTPRequest request in requests)
            {
                if (request.IndicatorType == ActivityIndicatorType.Chrysanthemum && !request.ShowActivityIndicator
                    && Time.time - _addTime[request] >= request.IndicatorDelay)
                {
                    ShowIndicator(request);
                }

                // Requests that do not wait for a response never time out here.
                if (request.WaitResponse && Time.time - request.SendTime >= request.TimeOut)
                {
                    _queue.Remove(request);
                    _sent.Remove(request);
                    Fail(request, ServerErrorCode.REQUEST_OVERTIME);
                }
            }
        }

        /* Frames from the server */
        private void HandleFrame(string text)
        {
            // A frame that parses to null is dropped.
            Dictionary<string, object> frame = JsonParse.DeserializeObject<Dictionary<string, object>>(text);
            if (frame == null)
            {
                return;
            }

            // Keys are tested in this order, so a frame with "key" is treated as a reply whatever
            // else it holds.
            if (frame.ContainsKey("key"))
            {
                string key = frame.stringValue("key");
                HTTPRequest request = _sent.Find(r => r.Md5key == key);
                // A reply to a request that already timed out or was cleaned is ignored.
                if (request == null)
                {
                    return;
                }
                // Removed before the handler runs, so the handler can queue it again.
                _sent.Remove(request);
                WebSocketMessage message = new WebSocketMessage(frame);
                if (message.ErrorCode == ServerErrorCode.NO_ERROR)
                {
                    request.RequestSuccess(message);
                    Finished(request);
                    WebSocketRequest webSocketRequest = request as WebSocketRequest;
                    // Only a successful WebSocketRequest that its handler did not queue again is
                    // recycled; error replies are never recycled.
                    if (webSocketRequest != null && !_queue.Contains(request))
                    {
                        webSocketRequest.Recycle();
                    }
                }
                else
                {
                    request.RequestError(message);
                    Finished(request);
                }
            }
            else if (frame.ContainsKey("answer"))
            {
                WebSocketMessage message = new WebSocketMessage(frame);
                Dictionary<string, object> ack = new Dictionary<string, object>();
                ack["ack"] = message.Answer;
                // The ack goes out for every pushed message, before and whether or not it is
                // dispatched.
                _connection.Send(JsonParse.SerializeObject(ack));
                if (message.FirstHandOn() && DispatchMessageEvent != null)
                {
                    DispatchMessageEvent(message);
                }
            }
            else if (frame.ContainsKey("establish"))
            {
                _established = frame.boolValue("establish");
                _tokenAsked = false;
                if (_established)
                {
                    NotificationCenter.Default.Post(WebSocketNotification.Establish, this, null);
                }
                else
                {
                    // A rejected token is forgotten, so the next waiting WebSocket request raises
                    // GetTokenEvent again.
                    _token = null;
                }
            }
            else if (frame.ContainsKey("pong"))
            {
                _pingTime = -1f;
            }
            else if (frame.ContainsKey("forceOffline"))
            {
                CloseConnection();
                _token = null;
                _established = false;
                // Only requests on the wire end; queued ones stay, and WebSocket ones wait for a
                // new token.
                FailAll(_sent, ServerErrorCode.REQUEST_CLEAN_ONRELOAD);
                if (ForceOfflineEvent != null)
                {
                    ForceOfflineEvent();
                }
            }
        }

        /* End of a request */
        private void Fail(HTTPRequest request, ServerErrorCode errorCode)
        {
            // A reply dictionary holding the error code under "ret" plus the request's module and
            // action, handed to RequestError.
            Dictionary<string, object> reply = new Dictionary<string, object>();
            reply["ret"] = (int)errorCode;
            reply["mod"] = request.module;
            reply["act"] = request.action;
            request.RequestError(new WebSocketMessage(reply));
            Finished(request);
        }

        /// <summary>
        /// A request that its handler or its retry rule did not put back in the queue is done: its
        /// activity indicator goes.
        /// </summary>
        private void Finished(HTTPRequest request)
        {
            // A request back in either list is being retried, so its add time and indicator stay.
            if (_queue.Contains(request) || _sent.Contains(request))
            {
                return;
            }
            _addTime.Remove(request);
            if (request.ShowActivityIndicator)
            {
                request.ShowActivityIndicator = false;
                // Each request posts one true and one matching false, so listeners can count
                // pending indicators.
                NotificationCenter.Default.Post(WebSocketNotification.NetworkLoading, this, false);
            }
        }

        private void ShowIndicator(HTTPRequest request)
        {
            if (request.ShowActivityIndicator)
            {
                return;
            }
            request.ShowActivityIndicator = true;
            NotificationCenter.Default.Post(WebSocketNotification.NetworkLoading, this, true);
        }

        /// <summary>
        /// One web socket. Its threads connect, send what Send queued, and put each text frame that
        /// arrives in Frames; State tells the main thread how far it got.
        /// </summary>
        private sealed class Connection
        {
            /// <summary>
            /// State only moves Connecting to Open to Closed, or Connecting to Failed.
            /// </summary>
            public const int Connecting = 0;
            public const int Open = 1;
            public const int Failed = 2;
            public const int Closed = 3;

            public readonly ConcurrentQueue<string> Frames = new ConcurrentQueue<string>();
            /// <summary>
            /// Read and written only on the main thread, by Update.
            /// </summary>
            public bool OpenHandled;

            /// <summary>
            /// Volatile because the worker thread writes it while the main thread reads it.
            /// </summary>
            private volatile int _state = Connecting;
            private readonly ClientWebSocket _socket = new ClientWebSocket();
            private readonly CancellationTokenSource _cancel = new CancellationTokenSource();
            /// <summary>
            /// Unbounded, so Send never blocks the main thread; texts wait here until SendLoop
            /// writes them.
            /// </summary>
            private readonly Channel<string> _outgoing = Channel.CreateUnbounded<string>();

            public Connection(string url)
            {
                Task.Run(() => Run(url));
            }

            public int State
            {
                get { return _state; }
            }

            public bool IsOpen
            {
                get { return _state == Open && OpenHandled; }
            }

            public void Send(string text)
            {
                // After Close has completed the writer, texts are dropped.
                _outgoing.Writer.TryWrite(text);
            }

            public void Close()
            {
                // Cancelling ends a pending connect, receive or send; a connect cut short ends in
                // Failed.
                _cancel.Cancel();
                _outgoing.Writer.TryComplete();
                _socket.Abort();
            }

            private async Task Run(string url)
            {
                try
                {
                    await _socket.ConnectAsync(new Uri(url), _cancel.Token);
                }
                catch (Exception)
                {
                    _socket.Dispose();
                    _state = Failed;
                    return;
                }
                _state = Open;

                Task sending = SendLoop();
                // Longer messages arrive in several reads and are joined in text until
                // EndOfMessage: a 20000-byte one takes reads of 8192, 8192 and 3616.
                byte[] buffer = new byte[8192];
                MemoryStream text = new MemoryStream();
                try
                {
                    while (true)
                    {
                        WebSocketReceiveResult result = await _socket.ReceiveAsync(new ArraySegment<byte>(buffer), _cancel.Token);
                        // Only Close ends the loop; any other message, binary included, is decoded
                        // as UTF-8 text.
                        if (result.MessageType == WebSocketMessageType.Close)
                        {
                            break;
                        }
                        text.Write(buffer, 0, result.Count);
                        if (result.EndOfMessage)
                        {
                            Frames.Enqueue(Encoding.UTF8.GetString(text.ToArray()));
                            text.SetLength(0);
                        }
                    }
                }
                catch (Exception)
                {
                }
                // Closed is set first, then sending is stopped and awaited before the socket is
                // disposed.
                _state = Closed;
                _cancel.Cancel();
                _outgoing.Writer.TryComplete();
                try
                {
                    await sending;
                }
                catch (Exception)
                {
                }
                _socket.Dispose();
            }

            private async Task SendLoop()
            {
                try
                {
                    // Ends once the writer is completed and drained; cancellation throws instead.
                    while (await _outgoing.Reader.WaitToReadAsync(_cancel.Token))
                    {
                        string text;
                        while (_outgoing.Reader.TryRead(out text))
                        {
                            byte[] bytes = Encoding.UTF8.GetBytes(text);
                            await _socket.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, _cancel.Token);
                        }
                    }
                }
                catch (Exception)
                {
                    // A failed send aborts the socket, which ends the receive loop in Run and so
                    // moves State to Closed.
                    _socket.Abort();
                }
            }
        }
    }
}
