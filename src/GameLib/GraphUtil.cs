using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads the social platform's graph answers: the picture address of a user, and the picture
/// itself.
/// </summary>
public static class GraphUtil
{
    /// <summary>
    /// The url under picture.data of a user record; null when it is not there.
    /// </summary>
    public static string DeserializePictureURL(object userData)
    {
        Dictionary<string, object> user = ObjectConvert.toDictionary(userData);
        return user.dictionaryValue("picture").dictionaryValue("data").stringValue("url");
    }

    /// <summary>
    /// The platform's picture server is not reachable from here, so every load fails and the
    /// callback gets null.
    /// </summary>
    public static void LoadImgFromURL(string url, Action<Texture> callback)
    {
        Debug.Log("GraphUtil.LoadImgFromURL not loaded: " + url);
        if (callback != null)
        {
            callback(null);
        }
    }
}
