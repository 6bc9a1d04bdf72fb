using System;
using System.Collections.Concurrent;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

namespace GameHTTP
{
    /// <summary>
    /// Fetches a JSON text from a web address (GET) and hands it to the callback on the game's
    /// main thread, in the frame after it arrived; a failed fetch hands on an empty string.
    /// </summary>
    public static class WWWGetJsonTextHelper
    {
        private static HttpClient _client;
        private static ConcurrentQueue<Action> _done;

        public static void LoadJsonText(string url, Action<object> callback)
        {
            if (_client == null)
            {
                _client = new HttpClient();
                _client.Timeout = TimeSpan.FromSeconds(15);
                _done = new ConcurrentQueue<Action>();
                EngineHost.onFrame += Update;
            }

            Task.Run(async () =>
            {
                string text = string.Empty;
                try
                {
                    text = await _client.GetStringAsync(url);
                }
                catch (Exception e)
                {
                    Debug.LogWarning("LoadJsonText " + url + " failed: " + e.Message);
                }
                _done.Enqueue(() =>
                {
                    if (callback != null)
                    {
                        callback(text);
                    }
                });
            });
        }

        private static void Update()
        {
            Action action;
            while (_done.TryDequeue(out action))
            {
                action();
            }
        }
    }
}
