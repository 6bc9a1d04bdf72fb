using System.Collections.Generic;
using UnityEngine;

namespace GameHTTP
{
    /// <summary>
    /// A request of a logged-in player: it goes out over the web socket once the connection
    /// carries the player's token. CreateRequest takes a request back from the pool of those that
    /// ended in success in an earlier frame (their handlers and notifications have run by then),
    /// and sets it up as new; Clear empties that pool.
    /// </summary>
    public class WebSocketRequest : HTTPRequest
    {
        private static List<WebSocketRequest> _pool = new List<WebSocketRequest>();

        private int _recycledFrame;

        public WebSocketRequest(string module, string action, OnResponse callback)
            : base(module, action, callback)
        {
        }

        protected override void OnInit()
        {
            base.OnInit();
            _type = ProtocolType.WebSocket;
        }

        public static WebSocketRequest CreateRequest(string module, string action, OnResponse callback)
        {
            for (int i = 0; i < _pool.Count; i++)
            {
                WebSocketRequest request = _pool[i];
                if (request._recycledFrame < Time.frameCount)
                {
                    _pool.RemoveAt(i);
                    request.Reuse(module, action, callback);
                    return request;
                }
            }
            return new WebSocketRequest(module, action, callback);
        }

        public static void Clear()
        {
            _pool.Clear();
        }

        /// <summary>
        /// Called by the manager once the request's success reply has been handled.
        /// </summary>
        internal void Recycle()
        {
            if (_pool.Contains(this))
            {
                return;
            }
            _recycledFrame = Time.frameCount;
            _pool.Add(this);
        }

        private void Reuse(string module, string action, OnResponse callback)
        {
            this.module = module;
            this.action = action;
            ClearCallback();
            if (callback != null)
            {
                OnResponse += callback;
            }

            url = CommonConfig.ServerUrl;
            IndicatorType = ActivityIndicatorType.Always;
            IndicatorDelay = 0.5f;
            PopupType = ErrorPopupType.Restart;
            SendTime = 0f;
            ShowActivityIndicator = false;
            WaitResponse = true;
            RetryCount = 1;
            RestartCount = 1;
            TimeOut = 15f;
            UseFloatConfirm = false;
            SetUserIdAsParam = false;
            userData = null;
            _currentRetryCount = 0;
            _currentRestartCount = 0;
            _status = HTTPRequestStatus.Start;

            InitCommonParams();
        }
    }
}
