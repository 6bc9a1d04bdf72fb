// Stand-in for the Facebook SDK for Unity (namespace Facebook.Unity). No one signs in here: a log-in
// reports that the person cancelled, so the game goes on as a guest; a share and an app request
// (invite) report that they were sent; a Graph API query fails, as there is no session. As with the
// SDK, the answers come later: on the engine stand-in's next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET, DELETE }

    public interface IResult
    {
        string Error { get; }
        IDictionary<string, object> ResultDictionary { get; }
        string RawResult { get; }
        bool Cancelled { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    public interface IShareResult : IResult
    {
        string PostId { get; }
    }

    public interface IGraphResult : IResult
    {
    }

    public interface IAppRequestResult : IResult
    {
        string RequestID { get; }
        IEnumerable<string> To { get; }
    }

    class Result : ILoginResult, IShareResult, IAppRequestResult, IGraphResult
    {
        public string Error { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; }
        public string RawResult { get; set; }
        public bool Cancelled { get; set; }
        public string PostId { get; set; }
        public string RequestID { get; set; }
        public IEnumerable<string> To { get; set; }

        public Result(Dictionary<string, object> dict)
        {
            ResultDictionary = dict;
            RawResult = Newtonsoft.Json.JsonConvert.SerializeObject(dict);
            object cancelled;
            Cancelled = dict.TryGetValue("cancelled", out cancelled) && true.Equals(cancelled);
        }
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; private set; }

        public IEnumerable<string> Permissions { get; private set; }
    }

    public static class FB
    {
        static int requestCounter;

        public static bool IsInitialized { get; private set; }

        /// <summary>Nobody is ever signed in.</summary>
        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            EngineHost.Later(() =>
            {
                IsInitialized = true;
                if (onInitComplete != null) onInitComplete();
            });
        }

        /// <summary>
        /// Sends nothing, unlike the SDK, which logs an app activation event.
        /// </summary>
        public static void ActivateApp() { }

        public static void LogOut() { }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            // Reports a cancelled log-in without showing any dialog, unlike the SDK, which asks
            // the person to sign in; no access token is ever set.
            if (callback != null) EngineHost.Later(() => callback(new Result(new Dictionary<string, object> { { "cancelled", true } })));
        }

        /// <summary>Every Graph API query needs a signed-in person's token, and nobody signs in here.</summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null)
        {
            Result result = new Result(new Dictionary<string, object>());
            result.Error = "No access token: nobody is logged in";
            if (callback != null) EngineHost.Later(() => callback(result));
        }

        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            // No share dialog opens, unlike the SDK; the result always reports a post.
            if (callback != null) EngineHost.Later(() => callback(new Result(new Dictionary<string, object> { { "posted", true } })));
        }

        public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
        {
            requestCounter++;
            // The request id is a local counter starting at 1, not one issued by Facebook, and no
            // invite dialog opens.
            string requestId = requestCounter.ToString();
            List<string> toList = to != null ? new List<string>(to) : new List<string>();
            Result result = new Result(new Dictionary<string, object> { { "request", requestId }, { "to", string.Join(",", toList) } });
            result.RequestID = requestId;
            result.To = toList;
            if (callback != null) EngineHost.Later(() => callback(result));
        }
    }
}
