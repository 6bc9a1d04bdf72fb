using System;
using System.Collections.Generic;
using System.IO;
using FairyGUI;
using UnityEngine;

/// <summary>
/// Keeps the UI packages and avatar pictures in use. Packages are counted: the first
/// AddPackage of a name adds it to FairyGUI and the RemovePackage that brings its count back to
/// zero removes it, so screens that share a package can each add and remove it.
/// </summary>
public sealed class CacheManager : SingletonData<CacheManager>
{
    private static readonly Dictionary<string, int> _packageCounts = new Dictionary<string, int>();

    private static readonly Dictionary<string, GameCache.AvatarTextureCacheObject> _avatarTextures = new Dictionary<string, GameCache.AvatarTextureCacheObject>();

    /// <summary>
    /// Adds the package (read from its views under UI/&lt;name&gt;) and then calls the callback,
    /// which gets no asset since the views are read at once.
    /// </summary>
    public static void AddPackage(string name, Action<UnityEngine.Object> callback = null)
    {
        int count;
        _packageCounts.TryGetValue(name, out count);
        if (count == 0)
        {
            UIPackage.AddPackage(name);
        }
        _packageCounts[name] = count + 1;

        if (callback != null)
        {
            callback(null);
        }
    }

    /// <summary>
    /// A name that was never added (or is already removed) is ignored.
    /// </summary>
    public static void RemovePackage(string name)
    {
        int count;
        if (!_packageCounts.TryGetValue(name, out count))
        {
            return;
        }
        if (count <= 1)
        {
            _packageCounts.Remove(name);
            UIPackage.RemovePackage(name);
            return;
        }
        _packageCounts[name] = count - 1;
    }

    /// <summary>
    /// Drops every package still added, so that each is read again, with the strings of the
    /// new language, the next time a screen adds it.
    /// </summary>
    public void CleanLanguageCaches()
    {
        foreach (string name in new List<string>(_packageCounts.Keys))
        {
            UIPackage.RemovePackage(name);
        }
        _packageCounts.Clear();
    }

    /// <summary>
    /// The cached picture of the address, read the first time from the local file it names
    /// ("file://…" or a plain path). A missing file is cached with no texture.
    /// </summary>
    public static GameCache.AvatarTextureCacheObject AddAvatarTexture(string url)
    {
        GameCache.AvatarTextureCacheObject cacheObject;
        if (_avatarTextures.TryGetValue(url, out cacheObject) && cacheObject.Texture != null)
        {
            return cacheObject;
        }
        cacheObject = new GameCache.AvatarTextureCacheObject();

        string path = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
        if (File.Exists(path))
        {
            var texture = new Texture2D(2, 2);
            if (texture.LoadImage(File.ReadAllBytes(path)))
            {
                cacheObject.Texture = texture;
            }
        }
        _avatarTextures[url] = cacheObject;
        return cacheObject;
    }
}
