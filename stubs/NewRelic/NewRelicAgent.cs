// Stand-in for the New Relic agent for Unity (NewRelicAgent and its request Timer). Nothing is sent:
// the notices only write to the engine stand-in's log.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Measures a request from its creation until Stop.</summary>
public class Timer
{
    readonly DateTime start = DateTime.UtcNow;
    DateTime? end;

    public void Stop()
    {
        if (end == null) end = DateTime.UtcNow;
    }

    public double Milliseconds
    {
        get { return ((end ?? DateTime.UtcNow) - start).TotalMilliseconds; }
    }
}

public static class NewRelicAgent
{
    public enum NetworkFailureCode { TimedOut = -1001 }

    public static void NoticeNetworkRequest(string url, string httpMethod, Timer timer, Dictionary<string, object> requestHeaders, int httpStatusCode, int bytesSent, int bytesReceived, byte[] responseBody, Dictionary<string, object> responseHeaders)
    {
        Debug.Log(string.Format("NewRelic: {0} {1} {2} in {3:0} ms", httpMethod, url, httpStatusCode, timer.Milliseconds));
    }

    public static void NoticeNetworkFailure(string url, string httpMethod, Timer timer, NetworkFailureCode failure, string message)
    {
        Debug.Log(string.Format("NewRelic: {0} {1} failed ({2}) after {3:0} ms: {4}", httpMethod, url, failure, timer.Milliseconds, message));
    }
}
