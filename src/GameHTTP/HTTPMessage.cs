/*
 * Wraps one decoded server response, a string-keyed dictionary, and exposes its fields as typed
 * properties. The dictionary constructor passes it to Init, which keeps the dictionary itself and
 * copies out the keys "ret", "errMsg", "mod", "act", "data" and "restoreTime". The parameterless
 * constructor runs no Init, so every property keeps its default value until a subclass fills it.
 * Of all the copied fields, only Module and Action can be changed after construction.
 */
using System.Collections.Generic;

namespace GameHTTP
{
    public class HTTPMessage
    {
        protected Dictionary<string, object> _httpMessage;
        protected ServerErrorCode _errorCode;
        protected string _errorMsg;
        protected string _module;
        protected string _action;
        protected object _data;
        protected int _restoreTime;

        public HTTPMessage()
        {
        }

        /// <summary>
        /// Init is virtual and is called from this constructor, so an override runs before the
        /// derived class's own constructor body.
        /// </summary>
        public HTTPMessage(Dictionary<string, object> message)
        {
            Init(message);
        }

        public Dictionary<string, object> HttpMessage
        {
            get { return _httpMessage; }
        }

        public ServerErrorCode ErrorCode
        {
            get { return _errorCode; }
        }

        public string ErrorMsg
        {
            get { return _errorMsg; }
        }

        public string Module
        {
            get
            {
                return _module;
            }
            set
            {
                _module = value;
            }
        }

        public string Action
        {
            get
            {
                return _action;
            }
            set
            {
                _action = value;
            }
        }

        public object Data
        {
            get { return _data; }
        }

        public int RestoreTime
        {
            get { return _restoreTime; }
        }

        protected virtual void Init(Dictionary<string, object> message)
        {
            _httpMessage = message;
            // The integer under "ret" becomes ServerErrorCode, and callers treat 0 as success. For
            // example, "ret": 0 gives ErrorCode 0, which the purchase validation handlers take as
            // "request accepted".
            _errorCode = (ServerErrorCode)_httpMessage.intValue("ret");
            _errorMsg = _httpMessage.stringValue("errMsg");
            _module = _httpMessage.stringValue("mod");
            _action = _httpMessage.stringValue("act");
            _data = _httpMessage.objectValue("data");
            _restoreTime = _httpMessage.intValue("restoreTime");
        }
    }
}
