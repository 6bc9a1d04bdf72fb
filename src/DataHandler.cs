/*
 * Generic base for per-module data handlers. Each closed type T gets one static instance, built
 * through OnInit. A handler first loads a read-only config, which is parsed as JSON unless
 * isProtobuf is set. It then loads, edits and persists a user-data dictionary stored under
 * _tableName. LoadUserData reads _config, so the config must be loaded first if its initData is to
 * seed a first-run table. GetUserDataByDeserialize and SetUserDataBySerialize route storage by
 * _dataSaveType to a database manager, an in-memory module store, or Unity PlayerPrefs as JSON.
 */
using UnityEngine;
using System.Collections.Generic;

public enum DataSaveType
{
    DB, 			// 数据库方式
    Memory,
    PlayerPref
}


public abstract class DataHandler<T> : IDataHandler where T : new()
{
    /// <summary>
    /// Static fields exist once per closed generic type, so each T holds its own instance; new T()
    /// runs the constructor below, which calls OnInit.
    /// </summary>
    private static T _instance = new T();
    public static T Instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// Storage backend used by both serialization helpers; it stays Memory unless OnInit changes
    /// it.
    /// </summary>
    protected DataSaveType _dataSaveType = DataSaveType.Memory;
    /// <summary>
    /// Path passed to the file loader by LoadConfig(); null makes loading finish at once with no
    /// config.
    /// </summary>
    protected string _configRelativeURL;
    /// <summary>
    /// Key the user data is stored under; when null, LoadUserData keeps an empty dictionary and
    /// SetUserData and DelUserData do nothing.
    /// </summary>
    protected string _tableName;
    protected Dictionary<string, object> _userData;

    /// <summary>
    /// When true, OnLoadConfig skips JSON parsing and leaves decoding of the asset to the subclass.
    /// </summary>
    public bool isProtobuf = false;
    /// <summary>
    /// Parsed config, null until a JSON config loads; its optional initData entry seeds user data.
    /// </summary>
    protected Dictionary<string, object> _config = null;

    public Dictionary<string, object> userData
    {
        get
        {
            return _userData;
        }
    }

    public bool configLoaded { get; set; }

    public bool loadAsync { get; set; }

    /// <summary>
    /// OnInit runs here, after subclass field initializers but before any subclass constructor
    /// body, so fields it sets, such as _tableName, are ready when Instance is first read.
    /// </summary>
    protected DataHandler()
    {
        loadAsync = true;
        OnInit();
    }

    protected abstract void OnInit();

    public virtual void DropDB()
    {
    }

    public virtual void ChangeLanguage()
    {
    }

    #region 配置数据

    public void LoadConfig()
    {
        Debug.Log("init "+typeof(T));
        // Reset before loading so code polling configLoaded sees false until OnLoadConfig runs,
        // which with async loading is only once the callback fires.
        configLoaded = false;
        LoadConfig(_configRelativeURL);
    }

    protected void LoadConfig(string configRelativeURL)
    {
        // With no config path, loading finishes immediately so configLoaded still becomes true.
        if (configRelativeURL == null)
        {
            OnLoadConfig(null);
            return;
        }

        if(loadAsync)
        {
            // OnLoadConfig runs later from this callback; a missing asset or text is passed on as
            // null so the load still completes.
            SingletonData<FileUtils>.Instance.LoadFromFileAsync<TextAsset>(configRelativeURL,(obj)=>{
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
    /// The base marks the config as loaded even for a null asset; overrides call it first to keep
    /// that.
    /// </summary>
    protected virtual void OnLoadConfig(TextAsset textAsset)
    {
        configLoaded = true;
        if (!isProtobuf && textAsset != null) //是否为protobuf
        {
            _config = JsonParse.DeserializeObject<Dictionary<string, object>>(textAsset.text);
        }
    }

    #endregion


    #region 用户数据


    public virtual void LoadUserData()
    {
        // Starts from an empty dictionary so a handler with no _tableName still has non-null user
        // data.
        _userData = new Dictionary<string, object>();

        if (_tableName != null)
        {
            // Null here means nothing usable is stored yet, which triggers first-run seeding and a
            // save.
            _userData = GetUserDataByDeserialize(_tableName);
            if (_userData == null)
            {
                _userData = new Dictionary<string, object>();
                // Copies any non-empty initData entries into the dictionary that toDictionary
                // returns for _userData.
                if (_config != null && _config.ContainsKey("initData"))   //兼容之前的版本
                {
                    object configUserData = DictionaryConvert.objectValue(_config, "initData", null);

                    Dictionary<string, object> userDict = _userData.toDictionary();
                    Dictionary<string, object> configUserDict = configUserData.toDictionary();

                    if (configUserDict != null && configUserDict.Count > 0)
                    {
                        userDict.addEntriesFromDictionary(configUserDict);
                    }
                }
                // Persists the new table so the next load finds stored data instead of seeding
                // again.
                SaveUserData();
            }
        }

        // A "main" entry for which toDictionary returns null is replaced with an empty dictionary,
        // so later code can treat it as one.
        if (_userData.TryGetValue("main", out object mainObj))
        {
            Dictionary<string, object> mainDict = mainObj.toDictionary();
            if (mainDict == null)
            {
                _userData["main"] = new Dictionary<string, object>();
            }
        }

        OnLoadUserData();
    }

    protected virtual void OnLoadUserData() { }

    /// <summary>
    /// Returns null for a missing key or null value, otherwise the value's ToString(), so a stored
    /// 5 gives "5".
    /// </summary>
    public string GetUserDataString(string key)
    {
        object obj = GetUserData(key);
        if (obj == null)
        {
            return null;
        }
        return obj.ToString();
    }

    public object GetUserData(string key)
    {
        Dictionary<string, object> userDict = _userData.toDictionary();
        if (userDict == null)
        {
            return null;
        }

        if (userDict.TryGetValue(key, out object obj) == false)
        {
            return null;
        }

        return obj;

    }

    /// <summary>
    /// Saves by default; passing saveData false lets several keys be set before one SaveUserData
    /// call.
    /// </summary>
    public void SetUserData(string key, object value, bool saveData = true)
    {
        Dictionary<string, object> userDict = _userData.toDictionary();
        if (userDict == null)
        {
            return;
        }

        if (_tableName == null)
        {
            return;
        }

        userDict[key] = value;

        if (saveData)
        {
            SaveUserData();
        }
    }

    public virtual void SetCacheData(object userData) { }

    public virtual void SetSyncData(object userData)
    {
        SetCacheData(userData);
    }

    public virtual void SetRedisData(object data) { }

    public void DelUserData(string key)
    {
        Dictionary<string, object> userDict = _userData.toDictionary();
        if (userDict == null)
        {
            return;
        }

        if (_tableName == null)
        {
            return;
        }

        // Saves only when a key was actually removed, so deleting an absent key triggers no write.
        if (userDict.ContainsKey(key))
        {
            userDict.Remove(key);
            SaveUserData();
        }

    }
    //清退缓存
    public virtual void CleanCacheData() { }
    //户端服恢复时调用重载数据
    public void ReloadUserData()
    {
        // Caches are cleared first so OnLoadUserData and OnReloadUserData rebuild them from the
        // reloaded data.
        CleanCacheData();
        LoadUserData();

        OnReloadUserData();
    }

    protected virtual void OnReloadUserData() { }

    public void SaveUserData()
    {
        SetUserDataBySerialize(_tableName, _userData);
    }

    public virtual void CleanUserData()
    {
        if (_tableName != null)
        {
            // When initData exists, storage receives initData while _userData is left empty;
            // InitUserData then reads it back through LoadUserData.
            _userData = new Dictionary<string, object>();

            if (_config != null && _config.TryGetValue("initData", out object userData))
            {
                SetUserDataBySerialize(_tableName, userData);
            }
            else
            {
                _userData = new Dictionary<string, object>();
                SetUserDataBySerialize(_tableName, _userData);
            }
        }
    }

    public virtual void InitUserData()
    {
        CleanUserData();
        LoadUserData();
    }

    public virtual void ImportUserData(Dictionary<string, object> userData)
    {
        // Storing first and then reloading makes _userData whatever the backend reads back, and
        // reruns the "main" check and OnLoadUserData.
        _userData = userData;

        SaveUserData();
        LoadUserData();
    }

    #endregion


    #region 内部实现

    /// <summary>
    /// Uses exactly one backend, chosen by _dataSaveType; a value matching none of the three
    /// returns null.
    /// </summary>
    private Dictionary<string, object> GetUserDataByDeserialize(string tableName)
    {
        if (_dataSaveType == DataSaveType.DB)
        {
            return SingletonData<DatabaseManager>.Instance.GetValueByDeserialize<Dictionary<string, object>>(tableName);
        }

        if (_dataSaveType == DataSaveType.Memory)
        {
            return ConfigHandler<ModuleManager>.Instance.GetValueByDeserialize(tableName);
        }

        if (_dataSaveType == DataSaveType.PlayerPref)
        {
            // A missing, empty or unparsable PlayerPrefs value returns null, so LoadUserData
            // reseeds; a parse failure logs the table name and raw JSON.
            if (PlayerPrefs.HasKey(tableName) == false)
            {
                return null;
            }
            string json = PlayerPrefs.GetString(tableName);
            if (json == null || json == string.Empty)
            {
                return null;
            }
            Dictionary<string, object> dict = null;
            try
            {
                dict = JsonParse.DeserializeObject<Dictionary<string, object>>(json);
            }
            catch
            {
                Debug.LogError("tableName " + tableName + " json: " + json);
                dict = null;
            }
            return dict;
        }

        return null;
    }

    private void SetUserDataBySerialize(string tableName, object userData)
    {
        if (_dataSaveType == DataSaveType.DB)
        {
            SingletonData<DatabaseManager>.Instance.SetValueBySerialize(tableName, userData);
        }
        else if (_dataSaveType == DataSaveType.Memory)
        {
            ConfigHandler<ModuleManager>.Instance.SetValueBySerialize(tableName, userData);
        }
        else if (_dataSaveType == DataSaveType.PlayerPref)
        {
            // PlayerPrefs holds the dictionary as a JSON string, and PlayerPrefs.Save writes it to
            // disk right away.
            string json = JsonParse.SerializeObject(userData);
            PlayerPrefs.SetString(tableName, json);
            PlayerPrefs.Save();
        }
    }

    #endregion

}
