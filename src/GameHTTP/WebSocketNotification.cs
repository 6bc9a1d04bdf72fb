/*
 * String keys used to name network notifications: loading, opened and established.
 */
using UnityEngine;

namespace GameHTTP
{
    public class WebSocketNotification
    {
        public const string NetworkLoading  = "NetworkLoading";
        public const string Opened          = "Opened";
        public const string Establish       = "Establish";
    }
}
