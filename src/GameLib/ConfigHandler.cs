using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Generic singleton base for handlers that hold config only (no per-player data); T is the
/// concrete subclass, and its single instance is built when the static field initializes, which
/// runs the constructor and OnInit. Loads _configRelativeURL the way DataHandler does.
/// </summary>
public abstract class ConfigHandler<T> : IConfigHandler where T : new()
{
    private static T _instance = new T();
    public static T Instance
    {
        get
        {
            return _instance;
        }
    }

    protected string _configRelativeURL;

    public bool isProtobuf = false;
    protected Dictionary<string, object> _config = null;

    public bool configLoaded { get; set; }

    public bool loadAsync { get; set; }

    /// <summary>
    /// loadAsync is set before OnInit so a subclass can override it there.
    /// </summary>
    protected ConfigHandler()
    {
        loadAsync = true;
        OnInit();
    }

    protected abstract void OnInit();

    public virtual void ChangeLanguage()
    {
    }

    public void LoadConfig()
    {
        Debug.Log("init " + typeof(T));
        configLoaded = false;
        LoadConfig(_configRelativeURL);
    }

    protected void LoadConfig(string configRelativeURL)
    {
        // A null path still calls OnLoadConfig(null), so configLoaded becomes true even with no
        // config file.
        if (configRelativeURL == null)
        {
            OnLoadConfig(null);
            return;
        }

        if (loadAsync)
        {
            // The config is parsed in the callback, so callers check configLoaded rather than
            // assume it is ready when LoadConfig returns.
            SingletonData<FileUtils>.Instance.LoadFromFileAsync<TextAsset>(configRelativeURL, (obj) => {
                if (obj == null || obj.text == null)
                {
                    OnLoadConfig(null);
                    return;
                }
                OnLoadConfig(obj);
            });
        }
        else
        {
            TextAsset textAsset = SingletonData<FileUtils>.Instance.LoadFromFile<TextAsset>(configRelativeURL);
            if (textAsset == null || textAsset.text == null)
            {
                OnLoadConfig(null);
                return;
            }

            OnLoadConfig(textAsset);
        }
    }

    /// <summary>
    /// Sets configLoaded even when textAsset is null; JSON parsing is skipped for protobuf
    /// handlers, which leave _config null.
    /// </summary>
    protected virtual void OnLoadConfig(TextAsset textAsset)
    {
        configLoaded = true;
        if (!isProtobuf && textAsset != null)
        {
            _config = JsonParse.DeserializeObject<Dictionary<string, object>>(textAsset.text);
        }
    }
}
