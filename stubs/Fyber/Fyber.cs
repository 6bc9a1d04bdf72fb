// Stand-in for the Fyber ads SDK for Unity (namespace FyberPlugin). No ad is fetched or shown: a
// request reports a rewarded video available, and starting it reports it watched to the end
// (status OK, CLOSE_FINISHED). As with the SDK, the callbacks come later: on the engine stand-in's
// next frames.
using System;
using UnityEngine;

namespace FyberPlugin
{
    public enum AdFormat { REWARDED_VIDEO }

    public enum AdStatus { OK }

    public class RequestError
    {
        public string Description { get; private set; }
    }

    public class AdResult
    {
        public AdFormat AdFormat { get; private set; }
        public AdStatus Status { get; private set; }
        public string Message { get; private set; }

        public AdResult(AdFormat format, AdStatus status, string message)
        {
            AdFormat = format;
            Status = status;
            Message = message;
        }
    }

    public class Ad
    {
        public AdFormat AdFormat { get; private set; }

        internal Ad(AdFormat format)
        {
            AdFormat = format;
        }

        /// <summary>Shows nothing and reports the video started, then watched.</summary>
        public void Start()
        {
            EngineHost.Later(() =>
            {
                FyberCallback.RaiseAdStarted(this);
                EngineHost.Later(() => FyberCallback.RaiseAdFinished(new AdResult(AdFormat, AdStatus.OK, "CLOSE_FINISHED")));
            });
        }
    }

    public static class FyberCallback
    {
        public static event Action<string> NativeError;
        public static event Action<Ad> AdAvailable;
        public static event Action<AdFormat> AdNotAvailable;
        public static event Action<RequestError> RequestFail;
        public static event Action<Ad> AdStarted;
        public static event Action<AdResult> AdFinished;

        internal static void RaiseAdAvailable(Ad ad) { if (AdAvailable != null) AdAvailable(ad); }
        internal static void RaiseAdStarted(Ad ad) { if (AdStarted != null) AdStarted(ad); }
        internal static void RaiseAdFinished(AdResult result) { if (AdFinished != null) AdFinished(result); }
    }

    public class Fyber
    {
        Fyber() { }

        public static Fyber With(string appId)
        {
            return new Fyber();
        }

        public Fyber WithSecurityToken(string token)
        {
            return this;
        }

        public Fyber Start()
        {
            return this;
        }
    }

    public class RewardedVideoRequester
    {
        public static RewardedVideoRequester Create()
        {
            return new RewardedVideoRequester();
        }

        public RewardedVideoRequester NotifyUserOnCompletion(bool notify)
        {
            return this;
        }

        public void Request()
        {
            EngineHost.Later(() => FyberCallback.RaiseAdAvailable(new Ad(AdFormat.REWARDED_VIDEO)));
        }
    }
}
