using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Reads the game's files by their path relative to the data folders: a file downloaded into
/// persistentDataPath wins over the one shipped in StreamingAssets, and anything else is looked
/// up in Resources by its path without the extension.
/// </summary>
public sealed class FileUtils : SingletonData<FileUtils>
{
    /// <summary>
    /// The full path of a shipped or downloaded file, e.g. "AllianceIcon3.png" becomes
    /// "&lt;persistentDataPath&gt;/AllianceIcon3.png" when downloaded, else
    /// "&lt;streamingAssetsPath&gt;/AllianceIcon3.png". An empty name gives an empty path.
    /// </summary>
    public string GetFullPath(string relativeURL)
    {
        if (string.IsNullOrEmpty(relativeURL))
        {
            return string.Empty;
        }

        string downloaded = Path.Combine(Application.persistentDataPath, relativeURL);
        if (File.Exists(downloaded))
        {
            return downloaded;
        }

        return Path.Combine(Application.streamingAssetsPath, relativeURL);
    }

    /// <summary>
    /// A text asset is read from the file at GetFullPath when there is one; every other type, and
    /// a file that is in neither folder, comes from Resources. Returns null when nothing is found.
    /// </summary>
    public T LoadFromFile<T>(string relativeURL) where T : UnityEngine.Object
    {
        if (string.IsNullOrEmpty(relativeURL))
        {
            return null;
        }

        if (typeof(T) == typeof(TextAsset))
        {
            string fullPath = GetFullPath(relativeURL);
            if (File.Exists(fullPath))
            {
                return new TextAsset(File.ReadAllBytes(fullPath)) as T;
            }
        }

        string resourcePath = relativeURL;
        string extension = Path.GetExtension(resourcePath);
        if (!string.IsNullOrEmpty(extension))
        {
            resourcePath = resourcePath.Substring(0, resourcePath.Length - extension.Length);
        }
        return Resources.Load<T>(resourcePath);
    }

    /// <summary>
    /// Loads like LoadFromFile and hands the result (null when missing) to the callback, which
    /// runs before this method returns.
    /// </summary>
    public void LoadFromFileAsync<T>(string relativeURL, Action<T> callback) where T : UnityEngine.Object
    {
        T asset = LoadFromFile<T>(relativeURL);
        if (callback != null)
        {
            callback(asset);
        }
    }
}
