using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The build's settings: where the game server is, the web pages the game opens, and the device
/// facts gathered at start. The server address comes from the environment variable
/// GAME_SERVER_URL when set, else from StreamingAssets/ServerConfig.json ({"ServerUrl": …}); the
/// web addresses are pages of that same host.
/// </summary>
public static class CommonConfig
{
    private const string ServerUrlEnvironmentKey = "GAME_SERVER_URL";
    private const string ServerConfigFileName = "ServerConfig.json";
    private const string DefaultServerUrl = "ws://127.0.0.1:5180/ws";

    public static string ServerUrl;

    /// <summary>
    /// Lets data handlers run timers; when false TimerManager ignores every call.
    /// </summary>
    public static bool DataHandlerCanUseTimer = true;

    public static string Device = "ANDROID";

    /// <summary>
    /// Hours from UTC of the device's time zone.
    /// </summary>
    public static int TimeZone = 0;

    /// <summary>
    /// JSON list of the device's region codes.
    /// </summary>
    public static string MobileRegionJson = "[]";

    public static bool TestShowUI = false;
    public static bool canShowFPS = false;
    public static bool supportAutoLine = false;
    public static bool supportTestTool = false;

    static CommonConfig()
    {
        InitServerUrl();
    }

    public static bool IsProduction()
    {
        return false;
    }

    /// <summary>
    /// (Re)reads the server address: the environment variable wins over the file, and the file
    /// over the built-in local address.
    /// </summary>
    public static void InitServerUrl()
    {
        string url = Environment.GetEnvironmentVariable(ServerUrlEnvironmentKey);
        if (string.IsNullOrEmpty(url))
        {
            url = ReadServerConfigUrl();
        }
        ServerUrl = string.IsNullOrEmpty(url) ? DefaultServerUrl : url;
    }

    /// <summary>
    /// The server's web root: ws://host:port/ws gives http://host:port/.
    /// </summary>
    private static string WebRootUrl
    {
        get
        {
            Uri uri;
            if (!Uri.TryCreate(ServerUrl, UriKind.Absolute, out uri))
            {
                uri = new Uri(DefaultServerUrl);
            }
            string scheme = uri.Scheme == "wss" || uri.Scheme == "https" ? "https" : "http";
            return string.Format("{0}://{1}:{2}/", scheme, uri.Host, uri.Port);
        }
    }

    public static string AvatarUrl { get { return WebRootUrl + "avatar/"; } }
    public static string GetIPInfoURL { get { return WebRootUrl + "ipinfo"; } }
    public static string ShareDownloadUrl { get { return WebRootUrl + "download"; } }
    public static string GameAutoSubUrl { get { return WebRootUrl + "subscription"; } }
    public static string GameFacebookWebUrl { get { return WebRootUrl + "facebook"; } }
    public static string GameInstagramWebUrl { get { return WebRootUrl + "instagram"; } }
    public static string GamePrivacyPolicyUrl { get { return WebRootUrl + "privacy"; } }
    public static string GameTermsOfUseUrl { get { return WebRootUrl + "terms"; } }

    public static string GetAppUrl()
    {
        return WebRootUrl + "app";
    }

    public static string GetReviewUrl()
    {
        return WebRootUrl + "review";
    }

    public static string GetChannel()
    {
        return Device.ToLowerInvariant();
    }

    private static string ReadServerConfigUrl()
    {
        try
        {
            string path = Path.Combine(Application.streamingAssetsPath, ServerConfigFileName);
            if (!File.Exists(path))
            {
                return null;
            }
            Dictionary<string, object> config = JsonParse.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(path));
            return config.stringValue("ServerUrl");
        }
        catch (Exception e)
        {
            Debug.LogWarning("ServerConfig.json: " + e.Message);
            return null;
        }
    }
}
