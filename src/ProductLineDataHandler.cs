/*
 * Keeps product line config and two parallel sets of per-instance product line state, a main set
 * and a display set, both built from the same user data entries. Config loading fills line configs
 * by id and a list of offline ore sections sorted by level. User data loading, and later cache or
 * sync updates, rebuild both sets keyed by instance id, along with array snapshots used for scans.
 * A decoration change notification updates the ore speed rate on the affected manto's lines in
 * both snapshots. Sync updates also clear the PVE handler's cached product lines so they are
 * rebuilt from the new data.
 */
using System;
using System.Collections.Generic;
using GameHTTP;
using GameLib;
using GameLib.NotificationCenter;


internal sealed class ProductLineDataHandler : DataHandler<ProductLineDataHandler>
{
    public const string WebSocketModuleProductLine = "ProductLine";

    /// <summary>
    /// When true at config load, the loaded animation count map is replaced by a fixed map where
    /// keys "1" to "6" each map to 3.
    /// </summary>
    public bool IsUseTestAnimationConfig;

    /// <summary>
    /// Line config keyed by the integer form of each key under "config".
    /// </summary>
    private Dictionary<int, ProductLineConfig> _productLineConfigs;
    /// <summary>
    /// Main product line state per instance id, read by GetCacheData and the type query.
    /// </summary>
    private Dictionary<int, ProductLineData>   _productLineDatas;
    /// <summary>
    /// A second object per instance id, built from the same raw data with the extra true flag and
    /// used for manto animation updates.
    /// </summary>
    private Dictionary<int, ProductLineData>   _displayLineDatas;
    /// <summary>
    /// Array snapshots of the two dictionaries that only change where getValues is called again, so
    /// they must be rebuilt after entries are added.
    /// </summary>
    private ProductLineData[]                        _productLineDataValues;
    private ProductLineData[]                        _displayLineDataValues;

    public Dictionary<string, object> cowboyProductAnimationCountConfig;

    /// <summary>
    /// Offline ore sections, kept in ascending level order by the sort at config load.
    /// </summary>
    private List<OfflineOreSectionConfig> _offlineOreSectionConfigs;

    public ProductLineDataHandler()
    {
    }

    public List<OfflineOreSectionLevelConfig> CurrentOfflineOreSectionConfigs
    {
        // Picks the section with the highest level not above the user level, which depends on the
        // ascending sort. Example: with levels 1, 10 and 20 and a user level of 15, the level 10
        // section is used. If the user level is below every section, nothing matches and the last,
        // highest-level section is used.
        get
        {
            var userLevel = DataHandler<UserDataHandler>.Instance.GameUserData.userLevel;
            OfflineOreSectionConfig currentConfig = null;
            foreach (var sectionConfig in _offlineOreSectionConfigs)
            {
                if (sectionConfig.level > userLevel)
                    break;
                currentConfig = sectionConfig;
            }
            if (currentConfig == null)
                currentConfig = _offlineOreSectionConfigs[_offlineOreSectionConfigs.Count - 1];
            return currentConfig.sections;
        }
    }

    /// <summary>
    /// Drops the decoration change registration made in OnInit, which used this instance as the
    /// owner.
    /// </summary>
    ~ProductLineDataHandler()
    {
        NotificationCenter.Default.RemoveRegister("MantoChangeDecoration", this);
    }

    protected override void OnInit()
    {
        // Collections are created here so the config and user data loads can clear and refill
        // them.
        _productLineConfigs = new Dictionary<int, ProductLineConfig>();
        _productLineDatas   = new Dictionary<int, ProductLineData>();
        _displayLineDatas   = new Dictionary<int, ProductLineData>();
        _offlineOreSectionConfigs = new List<OfflineOreSectionConfig>();

        _configRelativeURL = "productLine.json";
        _tableName         = "productLine";
        
        // Applies the new decoration to both snapshots, so main and display lines of that manto
        // end up with the same rate.
        NotificationCenter.Default.Register("MantoChangeDecoration", this, msg =>
        {
            var mantoData = msg.UserInfo as MantoData;
            UpdateProductLineSpeedRate(_productLineDataValues, mantoData);
            UpdateProductLineSpeedRate(_displayLineDataValues, mantoData);
        });
    }

    protected override void OnLoadConfig(UnityEngine.TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);

        cowboyProductAnimationCountConfig = _config.dictionaryValue<string, object>(
            "cowboyProductAnimationCount", null);

        // The override replaces the value read just above, so the flag has to be set before config
        // loads.
        if (IsUseTestAnimationConfig)
        {
            cowboyProductAnimationCountConfig = new Dictionary<string, object>()
            {
                {"1", 3},
                {"2", 3},
                {"3", 3},
                {"4", 3},
                {"5", 3},
                {"6", 3}
            };
        }
        _productLineConfigs.Clear();
        var configs = _config.dictionaryValue<string, object>("config", null);

        // Each config is added before ReloadConfig fills it. Dictionary.Add throws if two keys
        // convert to the same integer.
        foreach (var kw in configs)
        {
            var config = new ProductLineConfig();
            _productLineConfigs.Add(kw.Key.toInt(), config);

            config.ReloadConfig(kw.Value.toDictionary(null));
        }

        _offlineOreSectionConfigs.Clear();
        var offlineOreSections = _config.dictionaryValue<string, object>("offlineOreSections", null);

        foreach (var sectionPair in offlineOreSections)
        {
            var sectionData = sectionPair.Value.toDictionary(null);
            var sectionConfig = new OfflineOreSectionConfig();
            sectionConfig.ReloadConfig(sectionData);
            _offlineOreSectionConfigs.Add(sectionConfig);
        }
        // CurrentOfflineOreSectionConfigs relies on this order to stop at the first section above
        // the user level.
        _offlineOreSectionConfigs.Sort((x, y) => x.level.CompareTo(y.level));
    }

    protected override void OnLoadUserData()
    {
        _productLineDatas.Clear();
        _displayLineDatas.Clear();

        var products = _userData.dictionaryValue<string, object>("main", null);
        // A missing "main" entry is created and stored back, so later cache updates write into the
        // same dictionary.
        if (products == null)
        {
            products = new Dictionary<string, object>();
            _userData["main"] = products;
        }

        foreach (var kw in products)
        {
            var key = kw.Key;
            var productLineData = new ProductLineData();
            _productLineDatas.Add(kw.Key.toInt(), productLineData);
            
            productLineData.ReloadData(kw.Value.toDictionary(null));
            
            // A separate object from the same raw entry, reloaded with the extra true flag for the
            // display set.
            productLineData = new ProductLineData();
            _displayLineDatas.Add(kw.Key.toInt(), productLineData);
            productLineData.ReloadData(kw.Value.toDictionary(null), true);
        }
        // Snapshots are taken after every entry is added. Scans and the decoration handler iterate
        // these arrays.
        _productLineDataValues = _productLineDatas.getValues();
        _displayLineDataValues = _displayLineDatas.getValues();

    }
    
    #region UserData
    public ProductLineConfig GetConfigData(int lineId)
    {
        return _productLineConfigs.objectValue<int, ProductLineConfig>(lineId, null);
    }

    public ProductLineData GetCacheData(int instanceId)
    {
        return _productLineDatas.objectValue<int, ProductLineData>(instanceId, null);
    }

    public List<ProductLineData> GetProductLineDataByType(ProductLineType type)
    {
        // Builds a new list on each call from the main dictionary, filtered by line type.
        var lineDatas = _productLineDatas.getValuesList<int, ProductLineData>().FindAll((x) =>
        {
            return x.Type == type;
        }); 
        return lineDatas;
    }

    public ProductLineData GetDisplayData(int instanceId)
    {
        return _displayLineDatas.objectValue<int, ProductLineData>(instanceId, null);
    }

    public List<ProductLineData> GetProductLineData(int mantoId, int lineId = 0)
    {
        return GetProductLineDataFrom(_productLineDataValues, mantoId, lineId);
    }

    public List<ProductLineData> GetDisplayProductLineData(int mantoId, int lineId = 0)
    {
        return GetProductLineDataFrom(_displayLineDataValues, mantoId, lineId);
    }

    /// <summary>
    /// A lineId of 0 matches any line, and other values match only ConfigId. Lines without config,
    /// or not Effecting, are skipped. Example: manto 3 has lines with ConfigId 5 and 7, so lineId 0
    /// returns both and lineId 5 returns one.
    /// </summary>
    public List<ProductLineData> GetProductLineDataFrom(ProductLineData[] productLineDataValues, int mantoId, int lineId = 0)
    {
        var productLines = new List<ProductLineData>();
        foreach (var productLineData in productLineDataValues)
        {
            if (productLineData.Config == null)
                continue; 
            if (!productLineData.Effecting)
                continue;
            if (productLineData.MantoId == mantoId)
            {
                if (productLineData.ConfigId == lineId || lineId == 0)
                    productLines.Add(productLineData);
            }
        }
        return productLines;
    }
    #endregion

    /// <summary>
    /// 更新产品线效率
    /// </summary>
    public void UpdateProductLineSpeedRate(ProductLineData[] productLineDataValues, MantoData mantoData)
    {
        var decoration = DataHandler<DecorationDataHandler>.Instance.GetCacheData(mantoData.decorationId);

        foreach (var productLineData in productLineDataValues)
        {
            if (productLineData.Config == null)
                continue;
            if (productLineData.MantoId != mantoData.id)
                continue;
            // A missing decoration sets matching lines back to a rate of 1.0 instead of keeping
            // the previous rate.
            productLineData.DecorationOreSpeedRate = decoration == null ? 1.0f : decoration.DecorationConfig.OreSpeedRate;
        }
    }
    
    public override void SetCacheData(object userData)
    {
        UpdateCacheData(userData);
    }
    

    public override void SetSyncData(object userData)
    {
        // Same merge as SetCacheData, then the PVE product line cache is cleared so the next PVE
        // count query rebuilds it from this data.
        UpdateCacheData(userData);

        DataHandler<PveDataHandler>.Instance.CleanProductLineDatas();
    }

    private void UpdateCacheData(object userData)
    {
        var userDataDict = userData.toDictionary(null);
        // An empty payload returns before anything is saved.
        if (userDataDict.isEmpty())
        {
            return;
        }

        object val;
        if (userDataDict.TryGetValue("maxId", out val))
        {
            _userData["maxId"] = val;
        }
        var mainData = userDataDict.dictionaryValue<string, object>("main", null);
        var products = _userData.dictionaryValue<string, object>("main", null);
        if (products == null)
        {
            products = new Dictionary<string, object>();
            _userData["main"] = products;
        }

        // Only instance ids present in the payload are touched. Entries not listed are kept, and
        // none are removed.
        if (!mainData.isEmpty())
        {
            foreach (var kvp in mainData)
            {
                var instanceId = kvp.Key.toInt();

                var rawData     = kvp.Value.toDictionary(null);
                // Existing objects are reloaded in place, so references held elsewhere see the new
                // values. Unknown instance ids get new objects.
                var productData = GetCacheData(instanceId);
                if (productData == null)
                {
                    productData = new ProductLineData();
                    _productLineDatas.Add(instanceId, productData);
                }
                productData.ReloadData(rawData);

                // Writes the reloaded object's Data back under the same string key, keeping the
                // saved user data in step with the cache.
                products[kvp.Key] = productData.Data;
                
                var displayData = GetDisplayData(instanceId);
                if (displayData == null)
                {
                    displayData = new ProductLineData();
                    _displayLineDatas.Add(instanceId, displayData);
                }
                displayData.ReloadData(rawData, true);
                // Lines without config skip the animation update and the per-entry notification.
                if (displayData.Config == null)
                    continue;
                var mantoData = DataHandler<MantoDataHandler>.Instance.GetCacheData(displayData.MantoId);
                if (mantoData != null)
                {
                    // Non-effecting lines are removed from the manto's animation data for their
                    // ObjectKey. Effecting lines get animation data created for them and their
                    // product reloaded.
                    if (!displayData.Effecting)
                    {
                        mantoData.getAnimationData(displayData.ObjectKey).RemoveProductLineData(displayData,false);
                    }
                    else
                    {
                        mantoData.CreateAnimationData(displayData).ReloadProduct();
                    }
                }

                NotificationCenter.Default.Post("ProductLineDataReload", null, productData, false);
            }
            // Snapshots are rebuilt after the loop so newly added instance ids appear in scans,
            // and the list notification is posted once after that.
            _productLineDataValues = _productLineDatas.getValues();
            _displayLineDataValues = _displayLineDatas.getValues();
            NotificationCenter.Default.Post("ProductLineDataReloadList", null,null, false);
        }
        
        // Saves whenever the payload is non-empty, even when it had no "main" entries.
        SaveUserData();
    }
}
