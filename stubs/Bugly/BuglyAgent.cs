// Stand-in for the Bugly crash-reporting SDK for Unity (BuglyAgent, LogSeverity). Nothing is sent:
// the calls only write to the engine stand-in's log.
using System;
using UnityEngine;

public enum LogSeverity { LogError, LogInfo }

public static class BuglyAgent
{
    static bool debugMode;

    public static void ConfigDebugMode(bool enable)
    {
        debugMode = enable;
    }

    public static void ConfigDefault(string channel, string version, string user, long delay)
    {
        Debug.Log(string.Format("Bugly: channel {0}, version {1}", channel, version));
    }

    /// <summary>
    /// The app id is ignored here and only a line is logged, whereas the real SDK starts crash
    /// reporting with that id.
    /// </summary>
    public static void InitWithAppId(string appId)
    {
        Debug.Log("Bugly: init");
    }

    public static void EnableExceptionHandler() { }

    public static void SetUserId(string userId)
    {
        Debug.Log("Bugly: user " + userId);
    }

    public static void PrintLog(LogSeverity level, string format, params object[] args)
    {
        string message = args == null || args.Length == 0 ? format : string.Format(format, args);
        if (level == LogSeverity.LogError) Debug.LogWarning("Bugly: " + message);
        else if (debugMode) Debug.Log("Bugly: " + message);
    }

    public static void PrintLogFormat(LogSeverity level, string format, params object[] args)
    {
        PrintLog(level, format, args);
    }
}
