/*
 * Builds a request for a module and action, turns its parameter dictionary into a JSON message
 * with an MD5 key, and hands itself to the WebSocketManager singleton for sending. The manager
 * later calls RequestSuccess or RequestError. Errors lead to a limited retry on timeout, or to a
 * version, maintenance or error window, and the message then goes to OnResponse subscribers.
 * Status changes start a Timer on Sent and report it to NewRelicAgent on Success or Fail. Restarts
 * come back through the OnRestart delegate given to the error window. Callers should set params
 * before RequestStart, which builds the message.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;

namespace GameHTTP
{
    /* HTTP request */
    public class HTTPRequest
    {
        /* Callback */
        public event OnResponse        OnResponse;

        /* Identity */
        public string                  module;
        public string                  action;
        /// <summary>
        /// Within this class the url is read only when reporting to NewRelicAgent.
        /// </summary>
        public string                  url                    = CommonConfig.ServerUrl;
        public ActivityIndicatorType   IndicatorType          = ActivityIndicatorType.Always;
        public float                   IndicatorDelay         = 0.5f;
        /// <summary>
        /// Passed to the error window; RequestRestart switches it to Reload once restarts reach
        /// RestartCount.
        /// </summary>
        public ErrorPopupType          PopupType              = ErrorPopupType.Restart;

        /* Setting */
        public float                   SendTime;
        public bool                    ShowActivityIndicator;
        public bool                    WaitResponse           = true;
        /// <summary>
        /// Caps timeout retries per start: with 1, the first REQUEST_OVERTIME resends once and the
        /// second shows the error window.
        /// </summary>
        public int                     RetryCount             = 1;
        /// <summary>
        /// With the default 1, the first restart already makes _currentRestartCount 1, which is at
        /// least 1, so that restart switches to the Reload popup.
        /// </summary>
        public int                     RestartCount           = 1;
        public float                   TimeOut                = 15f;
        public bool                    UseFloatConfirm;
        public bool                    SetUserIdAsParam;
        protected int                  _currentRetryCount;
        protected int                  _currentRestartCount;

        /* Status */
        protected ProtocolType         _type;
        protected HTTPRequestStatus    _status;

        /* Params */
        private Dictionary<string, object> _params;
        /// <summary>
        /// Both stay null until ConstructRequestTime runs inside RequestStart.
        /// </summary>
        private string                     _md5key;
        private string                     _message;

        /* Optional */
        public object                       userData;
        private Timer                       _startTimer;

        /* Initial */
        public HTTPRequest(string module, string action, OnResponse callback)
        {
            this.module = module;
            this.action = action;
			
            // A null callback is skipped, leaving the request with no subscriber until one is
            // added.
            if(callback != null) {
                OnResponse += callback;
            }
			
            // OnInit is virtual and runs from the base constructor, so an override runs before the
            // derived constructor's body and its field initializers are the only derived state set
            // by then.
            OnInit();
        }
		
        public HTTPRequest()
        {
            OnInit();
        }

        ~HTTPRequest()
        {
            OnResponse = null;
        }

        /* Constructor */
        protected virtual void OnInit()
        {
            _params = new Dictionary<string, object>();
			
            this.InitCommonParams();
			
            _type = ProtocolType.HTTP;
        }
		
        /* Common params */
        protected void InitCommonParams()
        {
            // The Clear drops anything already in the dictionary, so this must run before any
            // SetParams call.
            _params.Clear();
			
            string appVer = Application.version;
            _params.Add("appVer", appVer);
			
            _params.Add("system", CommonConfig.Device);
        }

        /* Clear callback */
        protected void ClearCallback()
        {
            OnResponse = null;
        }
		
        public string       Md5key {
            get {
                return _md5key;
            }
        }

        public string       Message {
            get {
                return _message;
            }
        }

        /* Type get */
        public ProtocolType Type {
            get {
                return _type;
            }
        }

        /* Property */
        public HTTPRequestStatus Status {
            get {
                return _status;
            }

            set {
                // Setting the same status again does nothing, so a repeated Sent does not replace
                // the running timer.
                if(_status == value) {
                    return;
                }

                // evaluate state
                _status = value;

                if(_status == HTTPRequestStatus.Sent) {
                    // A new timer is made each time the status becomes Sent, so after a retry only
                    // the latest send is timed.
                    _startTimer = new Timer();
                }

                if(_status == HTTPRequestStatus.Success || _status == HTTPRequestStatus.Fail) {
                    if(_startTimer != null) {
                        _startTimer.Stop();
                        // Status code 200 and one byte each way are reported for both Success and
                        // Fail.
                        NewRelicAgent.NoticeNetworkRequest(
                            url: url,
                            httpMethod: "POST",
                            timer: _startTimer,
                            requestHeaders: null,
                            httpStatusCode: 200,
                            bytesSent: 1,
                            bytesReceived: 1,
                            responseBody: null,
                            responseHeaders: null);
                    }
                }
            }
        }

        /* Params */
        public Dictionary<string, object> Params {
            get {
                return _params;
            }
        }

        /* Set params */
        public void SetParams(string key, object value)
        {
            // A null key or value is ignored, so this cannot store null or remove a param.
            if(key == null || value == null) {
                return;
            }

            _params[key] = value;
        }

        /* Construct */
        private void ConstructRequest()
        {
            // These overwrite any "mod" or "act" the caller set through SetParams.
            _params["mod"] = module;
            _params["act"] = action;
            if(SetUserIdAsParam) {
                int userId = SingletonData<WebSocketManager>.Instance.GetUserId();
                // The user id is added only when it is positive, so a zero id leaves the param
                // out.
                if(userId > 0) {
                    _params["userId"] = userId;
                }
            }

            ConstructRequestTime();
        }

        private void ConstructRequestTime()
        {
            // The timestamp string must parse as a double, or Double.Parse throws before the
            // message is built.
            double requestTime = System.Double.Parse(Common.DateTimeToGreenwichTimestamp(DateTime.UtcNow, NTPManger.UnixDateTime));
            _params["requestTime"] = requestTime;
            // The JSON and its hash are made after requestTime is stored, so the MD5 covers the
            // time stamp. Params changed after this point are not in _message.
            _message = JsonParse.SerializeObject(_params);
            _md5key = StringConvert.MD5(_message);
        }

        /* RequestStart */
        public void RequestStart()
        {
            ConstructRequest();

            // start new request
            _currentRetryCount = 0;
            Status = HTTPRequestStatus.Start;

            // add to manager
            SingletonData<WebSocketManager>.Instance.AddRequest(this);
        }

        /* RequestSuccess */
        public virtual void RequestSuccess(HTTPMessage message)
        {
            Status = HTTPRequestStatus.Success;
            HandleResponse(message);
        }

        /* RequestError */
        public virtual void RequestError(HTTPMessage message)
        {
            Status = HTTPRequestStatus.Fail;

            // Only timeouts that have a running timer are reported to NewRelicAgent as failures.
            if(_startTimer != null && message.ErrorCode == ServerErrorCode.REQUEST_OVERTIME) {
                NewRelicAgent.NetworkFailureCode errorCode = NewRelicAgent.NetworkFailureCode.TimedOut;
                NewRelicAgent.NoticeNetworkFailure(url: url, httpMethod: "POST", timer: _startTimer, failure: errorCode, message: message.ErrorCode.ToString());
            }

            HandleError(message);
        }

        /* HandleResponse */
        public virtual void HandleResponse(HTTPMessage message)
        {
            if(OnResponse != null) {
                OnResponse(this, message);
            }
        }

        private void RequestTry()
        {
            // The guard stops resends once RetryCount is reached, which HandleError also checks
            // before calling.
            if(_currentRetryCount >= RetryCount) {
                return;
            }

            _currentRetryCount++;
            Status = HTTPRequestStatus.Retry;

            // add to manager
            SingletonData<WebSocketManager>.Instance.AddRequest(this);
        }

        private void RequestRestart(ServerErrorCode errorCode)
        {
            // A restart after a timeout keeps the old requestTime, message and key; other errors
            // get a fresh time and hash.
            if(errorCode != ServerErrorCode.REQUEST_OVERTIME) {
                ConstructRequestTime();
            }

            _currentRestartCount += 1;

            // final
            if(_currentRestartCount >= RestartCount) {
                PopupType = ErrorPopupType.Reload;
                IndicatorType = ActivityIndicatorType.Always;
            }

            // Each restart gets a full set of RetryCount retries before the error window shows
            // again.
            _currentRetryCount = 0;
            Status = HTTPRequestStatus.Start;

            // add to manager
            SingletonData<WebSocketManager>.Instance.AddRequest(this);
        }

        /* HandleError */
        private void HandleError(HTTPMessage message)
        {
            ServerErrorCode errorCode = message.ErrorCode;

            // These codes skip retries and go straight to the subscribers after any window is
            // shown.
            if(errorCode == ServerErrorCode.REQUEST_CLEAN_ONRELOAD) {
                // 清假的RequestCache
                HandleResponse(message);
                return;
            }
            
            if(errorCode == ServerErrorCode.ERROR_APP_VERSION) {
                // 用戶端版本過舊
                ShowNewAppVersionWindow();
                HandleResponse(message);
                return;
            }

            if(errorCode == ServerErrorCode.SERVER_MAINTENANCE) {
                // 伺服器維護中
                ShowMaintanceWindow(message.RestoreTime);
                HandleResponse(message);
                return;
            }
            
            bool isRequestOvertime = errorCode == ServerErrorCode.REQUEST_OVERTIME;
            bool canTryAgain = _currentRetryCount < RetryCount;

            // Only a timeout with retries left is resent quietly; every other error, and a timeout
            // with no retries left, shows the window and notifies subscribers.
            if(isRequestOvertime && canTryAgain) {
                RequestTry();
            } else {
                ShowErrorWindow(message.ErrorCode, PopupType);
                HandleResponse(message);
            }
        }

        public void ShowErrorWindow(ServerErrorCode errorCode, ErrorPopupType popupType)
        {
            // In production the window gets an empty text; other builds show the module and
            // action.
            string msg = string.Empty;

            if(!CommonConfig.IsProduction()) {
                msg = String.Format("error:[{0}.{1}]", module, action);
            }

            // RequestRestart is handed over as the OnRestart callback, which is how a restart from
            // the popup reaches this request.
            SingletonData<WebSocketManager>.Instance.WebSocketResponseError(
                msg,
                errorCode,
                popupType,
                UseFloatConfirm,
                new OnRestart(RequestRestart));
        }

        public void ShowNewAppVersionWindow()
        {
            SingletonData<WebSocketManager>.Instance.WebSocketNewAppVersion();
        }

        public void ShowMaintanceWindow(int restoreTime)
        {
            SingletonData<WebSocketManager>.Instance.WebSocketMaintance(restoreTime);
        }
    }
}
