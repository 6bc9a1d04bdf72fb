/*
 * Keeps the client's cache of Manto configs, per-Manto state and mileage rewards, and sends the
 * Manto socket requests for unlock, activate, collect, unlock speed-up, ad unlock and mileage
 * claims. OnLoadConfig must run before OnLoadUserData, because the user-data pass builds one
 * MantoData for each config key and then builds an id-sorted list that the page views and
 * SetLastActivateMantoData rely on. SetCacheData merges server pushes into those same objects,
 * re-sorts the list and posts reload notifications. Each Web method checks the local state, starts
 * a request and returns at once. Its handler applies "changeObject" through ModuleManager and
 * posts a result notification.
 */
using System.Collections.Generic;
using Core.ExtendMethod;
using DataModule;
using GameHTTP;
using GameLib.NotificationCenter;
using LibBase;
using LibHTTP;
using UBUIFramework;
using UnityEngine;
using Random = UnityEngine.Random;

public sealed class MantoDataHandler : DataHandler<MantoDataHandler>
{
    /// <summary>
    /// Module name shared by every request this handler starts. Each action constant below is
    /// paired with it in WebSocketRequest.CreateRequest.
    /// </summary>
    public const string WebSocketModuleManto = "Manto";
    public const string WebSocketActionUnlock = "unlockManto";          //解锁
    public const string WebSocketActionActivate = "activateManto";      //激活
    public const string WebSocketActionCollect = "collect";             //采集
    public const string WebSocketActionSpeedUpMantoUnlockByType = "speedUpMantoUnlockByType";    //解锁加速
    public const string WebSocketActionFinishUnlockMantoAd = "finishUnlockMantoAd";                //解锁广告看完了
    public const string WebSocketActionGetMileageReward = "getMileageReward";   //获取里程碑 奖励
    public const float CollectDelay = 1.5f;             //采集延迟
    public static float CollectInterval = 3.5f;          //全部采集间隔
    public const int mantoBgMaxId = 26;						// Manto背景最大Id

    /// <summary>
    /// Static Manto definitions keyed by the integer form of the "config" keys. They are rebuilt on
    /// each config load.
    /// </summary>
    private Dictionary<int, MantoConfig> _mantoConfigs;
    /// <summary>
    /// Live per-Manto state. OnLoadUserData fills it with one entry for each config key, so lookups
    /// by any configured id find an object.
    /// </summary>
    private ExtendDictionary<int, MantoData> _mantoDatas;
    /// <summary>
    /// Mileage reward definitions keyed by Manto id, taken from the "mileageRewards" section.
    /// </summary>
    private Dictionary<int, MantoMileageRewardConfig> _mileageRewardConfigs;

    private MantoMileageRewardData _mileageRewardData;
    //use for page
    private List<MantoData> _mantoDataList = new List<MantoData>();
    /// <summary>
    /// Buffer that the LockingMantoDatas getter clears and refills on every read.
    /// </summary>
    private List<MantoData> _lockingMantoDatas = new List<MantoData>();     //准备解锁的Manto
    /// <summary>
    /// Buffer that the UnlockingMantoDatas getter clears and refills on every read.
    /// </summary>
    private List<MantoData> _unlockingMantoDatas = new List<MantoData>();   //正在解锁中的Manto
    /// <summary>
    /// Buffer that ActivatedMantoDatas refills on every read. A list a caller holds changes when
    /// the property is read again.
    /// </summary>
    private List<MantoData> _activatedMantoDatas = new List<MantoData>();

    //use for unlock ,can be return button
    private List<MantoConfig> _unlockMantoConfigs = new List<MantoConfig>();
    
    /// <summary>
    /// Scratch list for getFreeManto. It holds the Manto ids that foremen currently occupy.
    /// </summary>
    private List<int> _freeMantoMantoIds = new List<int>();
	/// <summary>
	/// Request payload for the pending collect. WebCollectHandler reads it back to know which
	/// Mantos and lines to reset, so it must stay unchanged until the response arrives. The
	/// collecting flag guards this.
	/// </summary>
	private List<object> _collectMantos = new List<object>();

    /// <summary>
    /// True from a successful collect send until WebCollectHandler runs. While it is set,
    /// WebCollect returns without doing anything.
    /// </summary>
    public bool collecting { private set; get; }
    /// <summary>
    /// The activated Manto with the highest id, as found by SetLastActivateMantoData. If no Manto
    /// is active it keeps its previous value.
    /// </summary>
    public MantoData LastActivateMantoData { get; private set; }

    public ExtendDictionary<int, MantoData> MantoDatas
    {
        get { return _mantoDatas; }
    }

    public Dictionary<int, MantoConfig> MantoConfigs
    {
        get { return _mantoConfigs; }
    }

    public MantoMileageRewardData MileageRewardData
    {
        get { return _mileageRewardData; }
    }

    public Dictionary<int, MantoMileageRewardConfig> MileageRewardConfigs
    {
        get { return _mileageRewardConfigs; }
    }

    /// <summary>
    /// The id-sorted list. It is replaced, not updated in place, on user-data load and on
    /// SetCacheData, so callers should re-read it after reloads.
    /// </summary>
    public List<MantoData> ShowMantoDatas
    {
        get { return _mantoDataList; }
    }

    /// <summary>
    /// Counts by scanning every cached Manto on each access, so repeated reads in a loop cost a
    /// full pass each time.
    /// </summary>
    public int LockedMantoCount
    {
        get
        {
            var count = 0;
            foreach (var data in _mantoDatas.ToValues)
            {
                if (data.Status == MantoStatus.Locked)
                    count++;
            }

            return count;
        }
    }

    public int ActivateMantoCount
    {
        get
        {
            var count = 0;
            foreach (var data in _mantoDatas.ToValues)
            {
                if (data.Status == MantoStatus.Activate)
                    count++;
            }

            return count;
        }
    }

    /// <summary>
    /// Filters in dictionary enumeration order, not id order, and reuses one shared list.
    /// </summary>
    public List<MantoData> ActivatedMantoDatas
    {
        get
        {
            _activatedMantoDatas.Clear();
            foreach (var data in _mantoDatas.ToValues)
            {
                if (data.Status == MantoStatus.Activate)
                    _activatedMantoDatas.Add(data);
            }

            return _activatedMantoDatas;
        }
    }

    public List<MantoData> UnlockingMantoDatas
    {
        get
        {
            _unlockingMantoDatas.Clear();
            foreach (var data in _mantoDatas.ToValues)
            {
                if (data.Status == MantoStatus.Unlocking)
                    _unlockingMantoDatas.Add(data);
            }

            return _unlockingMantoDatas;
        }
    }

    public List<MantoData> LockingMantoDatas
    {
        get
        {
            _lockingMantoDatas.Clear();
            foreach (var data in _mantoDatas.ToValues)
            {
                if (data.Status == MantoStatus.Locked)
                    _lockingMantoDatas.Add(data);
            }

            return _lockingMantoDatas;
        }
    }

    public MantoDataHandler()
    {
        
    }

	/// <summary>
	/// Only allocates the containers and sets the config file name and table name. The data itself
	/// is filled by the load overrides.
	/// </summary>
	protected override void OnInit()
    {
        _mantoConfigs = new System.Collections.Generic.Dictionary<int, MantoConfig>();
        _mantoDatas = new ExtendDictionary<int, MantoData>();
        _mileageRewardConfigs =
            new System.Collections.Generic.Dictionary<int, MantoMileageRewardConfig>();

        _configRelativeURL = "manto.json";
        _tableName = "manto";
        
    }

    /// <summary>
    /// Rebuilds both config dictionaries from the loaded JSON. A repeated integer key would make
    /// Dictionary.Add throw.
    /// </summary>
    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);
        _mantoConfigs.Clear();
        var data = DictionaryConvert.dictionaryValue(_config, "config");
        foreach (var keyValuePair in data)
        {
            var key = keyValuePair.Key;
            var config = new MantoConfig();
            // The config is registered before ReloadConfig fills it. The dictionary holds the same
            // instance, so the later fill is visible through it.
            _mantoConfigs.Add(key.toInt(), config);
            config.ReloadConfig(keyValuePair.Value.toDictionary());
        }

        _mileageRewardConfigs.Clear();
        var rewards = DictionaryConvert.dictionaryValue(_config, "mileageRewards");
        foreach (var pair in rewards)
        {
            var config = new MantoMileageRewardConfig();
            // The Manto id comes from the JSON key, not from the body, and is set before
            // ReloadConfig.
            config.MantoId = pair.Key.toInt();
            config.ReloadConfig(pair.Value.toDictionary());
            _mileageRewardConfigs.Add(config.MantoId, config);
        }
    }

    /// <summary>
    /// Returns the raw "mileageRewards" section of the config, not the parsed
    /// MantoMileageRewardConfig objects.
    /// </summary>
    public Dictionary<string, object> GetMileageRewardsConfig()
    {
        return DictionaryConvert.dictionaryValue(_config, "mileageRewards");
    }

    /// <summary>
    /// Builds state from the config keys, so a Manto in the config but absent from the user's
    /// "main" data still gets an entry. User entries with no matching config key are ignored.
    /// </summary>
    protected override void OnLoadUserData()
    {
        _mantoDatas.Clear();
        var configs = DictionaryConvert.dictionaryValue(_config, "config");
        var datas = DictionaryConvert.dictionaryValue(_userData, "main");
        
        _mileageRewardData = new MantoMileageRewardData();
        // Claim data is initialised first, then overlaid with the saved "mileage" section.
        _mileageRewardData.InitClaimData();
        _mileageRewardData.ReloadData(DictionaryConvert.dictionaryValue(_userData, "mileage"));

        foreach (var config in configs)
        {
            var key = config.Key;
            var data = new MantoData();
            _mantoDatas.Add(key.toInt(), data);
            if (datas.TryGetValue(config.Key, out var value))
            {
                data.ReloadData(value.toDictionary());
            }
            else
            {
                // For a Manto with no saved data, the only field is its id. Every other field
                // keeps what ReloadData gives for a missing value.
                data.ReloadData(new Dictionary<string, object>() {{"id", key.toInt()}});
            }
        }

        // Sorting by id ascending lets SetLastActivateMantoData find the highest activated id by
        // scanning from the end.
        _mantoDataList = _mantoDatas.getValuesList();
        _mantoDataList.Sort((x, y) => x.id.CompareTo(y.id));

        SetLastActivateMantoData();
    }

    /// <summary>
    /// Returns the first Unlocked Manto in dictionary enumeration order, or null when none is
    /// Unlocked.
    /// </summary>
    public MantoData GetUnlockedMantoData()
    {
        MantoData retData = null;
        foreach (var data in MantoDatas.ToValues)
        {
            if (data.Status == MantoStatus.Unlocked)
            {
                retData = data;
                break;
            }
        }

        return retData;
    }
    
    /// <summary>
    /// Same as GetUnlockedMantoData but for the Locked status.
    /// </summary>
    public MantoData GetLockedMantoData()
    {
        MantoData retData = null;
        foreach (var data in MantoDatas.ToValues)
        {
            if (data.Status == MantoStatus.Locked)
            {
                retData = data;
                break;
            }
        }

        return retData;
    }
    
    /// <summary>
    /// Walks the id-sorted list backwards and stops at the first activated entry. For example, with
    /// Mantos 1 and 2 active and 3 locked, the result is Manto 2.
    /// </summary>
    public void SetLastActivateMantoData()
    {
        for (var index = _mantoDataList.Count - 1; index >= 0; index--)
        {
            var data = _mantoDataList[index];
            if (data.Status != MantoStatus.Activate)
                continue;
            LastActivateMantoData = data;
            break;
        }
    }

    /// <summary>
    /// 已经有解锁中的，则返回0，如果没有则返回第一个可以解锁
    /// </summary>
    /// <returns></returns>
    public int GetCanUnlockMantoId()
    {
        var retId = 0;
        // Only one unlock may run at a time, so any Manto already Unlocking makes the answer 0.
        if (UnlockingMantoDatas.Count > 0)
            return retId;
        foreach (var mantoData in _mantoDataList)
        {
            if (mantoData.Status != MantoStatus.Locked)
                continue;
            var carCheck = ConfigHandler<ObjectDataHandler>.Instance.CheckEnough(mantoData.config.UnlockCostId);
            if (carCheck == ServerErrorCode.NO_ERROR)
            {
                retId = mantoData.id;
            }

            // The loop stops after the first Locked Manto in id order whether or not it is
            // affordable. A cheaper, higher-id Manto is never returned.
            break;
        }

        return retId;
    }

    /// <summary>
    /// Matches UnlockUserLevel exactly, not "at or below", and reuses one shared list on every
    /// call.
    /// </summary>
    public List<MantoConfig> GetUnlockMantoConfigs(int userLevel)
    {
        _unlockMantoConfigs.Clear();
        foreach (var pair in _mantoConfigs)
        {
            var mantoConfig = pair.Value;
            if (mantoConfig.UnlockUserLevel != userLevel)
                continue;
            _unlockMantoConfigs.Add(mantoConfig);
        }

        return _unlockMantoConfigs;
    }

    public MantoMileageRewardConfig GetMantoMileageRewardConfig(int mantoId)
    {
        return DictionaryConvert.objectValue(_mileageRewardConfigs, mantoId);
    }

    /// <summary>
    /// Looks up the Manto's mileage config first. A null result short-circuits to null before the
    /// reward id is looked up.
    /// </summary>
    public MileageRewardConfig GetMileageRewardConfig(int mantoId, int mileageRewardId)
    {
        var config = GetMantoMileageRewardConfig(mantoId);
        if (config == null)
            return null;
        return config.GetRewardConfig(mileageRewardId);
    }

    public MantoConfig GetCacheConfig(int mantoId)
    {
        return DictionaryConvert.objectValue(_mantoConfigs, mantoId);
    }

	public MantoData GetCacheData (int mantoId)
	{
		return _mantoDatas.objectValue(mantoId);
	}

    /// <summary>
    /// Merges a server push into the existing MantoData objects so that references held elsewhere
    /// see the new values. An empty payload is ignored completely, and mileage is not reloaded
    /// either.
    /// </summary>
    public override void SetCacheData(object userData)
    {
        var dataDic = userData.toDictionary();
        if (dataDic.isEmpty())
            return;
        var datas = DictionaryConvert.dictionaryValue(dataDic, "main");
        // "configs" here is the "main" section of _userData, not config data. Each reloaded
        // entry's Data is written back into it before SaveUserData.
        var configs = DictionaryConvert.dictionaryValue(_userData, "main");
        if (!datas.isEmpty())
        {
            foreach (var data in datas)
            {
                var key = data.Key;
                var userDataInfo = data.Value.toDictionary();
                // Assumes every pushed key already has a cached entry from OnLoadUserData. Unlike
                // the material handler, no new entry is created here.
                var currentData = GetCacheData(key.toInt());

                // The decoration id is captured before and after the reload, so
                // "MantoChangeDecoration" fires only when it actually changes.
                var oldDecorationId = currentData.decorationId;
                currentData.ReloadData(userDataInfo);
                var newDecorationId = currentData.decorationId;
                configs[key] = currentData.Data;
                var notificationCenter = NotificationCenter.Default;
                notificationCenter.Post("SingleMantoDataReload", null, currentData);
                if (oldDecorationId != newDecorationId)
                {
                    notificationCenter.Post("MantoChangeDecoration", null, currentData);
                }
            }

            // The list is rebuilt and re-sorted because reloads can change the data the views read
            // from it.
            _mantoDataList = _mantoDatas.getValuesList();
            _mantoDataList.Sort((x, y) => x.id.CompareTo(y.id));
            
            //解锁倒计时时可能会改变 这里需要刷新一下
            SingletonData<NotificationManager>.Instance.ScheduleMantoUnlock();
        }

        // Mileage data is reloaded, saved and announced even when the push carries no "main"
        // entries.
        _mileageRewardData.ReloadData(DictionaryConvert.dictionaryValue(dataDic, "mileage"));
        SaveUserData();
        NotificationCenter.Default.Post("MantoDataReload");
        NotificationCenter.Default.Post("MantoMileageReload");
    }

    /// <summary>
    /// Returns an activated Manto with no foreman assigned. When no foreman is in any Manto, it
    /// returns the first activated one in enumeration order. It returns null when nothing is
    /// activated or every activated Manto is occupied.
    /// </summary>
    public MantoData getFreeManto()
    {
        if (ActivatedMantoDatas.Count == 0)
        {
            return null;
        }

        List<ForemanData> foremanDatas = DataHandler<ForemanDataHandler>.Instance.getInMantoForemans();
        _freeMantoMantoIds.Clear();
        foreach (ForemanData foreman in foremanDatas)
        {
            _freeMantoMantoIds.Add(foreman.MantoId);
        }

        //Check the store wether has forman.
        if (_freeMantoMantoIds.Count == 0)
        {
            return ActivatedMantoDatas.objectValue(0);
        }

        //Check wether has free manto.
        foreach (MantoData mantoData in ActivatedMantoDatas)
        {
            if (!_freeMantoMantoIds.Contains(mantoData.id))
            {
                return mantoData;
            }
        }

        return null;
    }

    #region web

	/// <summary>
	/// Checks the status, the level requirement and the resource before sending.
	/// </summary>
	public ServerErrorCode WebUnlock(int mantoId)
	{
        var mantoData = GetCacheData(mantoId);
		if (mantoData.Status != MantoStatus.Locked)
			return ServerErrorCode.UNLOCK_NOT_FINISH;

		if (!mantoData.canUnlockByUserLevel)
			return ServerErrorCode.UNLOCK_LEVEL_NOT_ENOUGH;

		double count = 0;
		int costId = mantoData.unlockCostId;
		// Only the first cost entry of the Manto's cost id is considered. Its count is checked as
		// "resourceGold". For example, a first cost of 500 checks for 500 resourceGold. When no
		// cost is found, the count stays 0.
		ObjectKeyCount firstCost = ConfigHandler<CostDataHandler>.Instance.GetFirstCost(costId);
		if (firstCost != null)
		{
			count = firstCost.Count.toDouble();
		}

		List<ObjectKeyCount> addObjects = new List<ObjectKeyCount>();
		ObjectKeyCount keyCount = new ObjectKeyCount("resourceGold", count.toLong());
		addObjects.Add(keyCount);
		ServerErrorCode enoughCode = ConfigHandler<ObjectDataHandler>.Instance.CheckEnough(addObjects);
		if (enoughCode != ServerErrorCode.NO_ERROR)
			return enoughCode;

		WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleManto, WebSocketActionUnlock, WebUnlockHandler);
		request.SetParams("mantoId", mantoId);
		request.RequestStart();
        // NO_ERROR only means the request was sent. The real outcome arrives in WebUnlockHandler
        // through "MantoUnlockResult".
        return ServerErrorCode.NO_ERROR;
	}

    /// <summary>
    /// 广告免费解锁
    /// </summary>
    /// <param name="mantoId"></param>
    /// <returns></returns>
    public ServerErrorCode AdWebUnlock(int mantoId)
    {
        // Same checks as WebUnlock except that no resource check is made. It sends the same unlock
        // action.
        var mantoData = GetCacheData(mantoId);
        if (mantoData.Status != MantoStatus.Locked)
            return ServerErrorCode.UNLOCK_NOT_FINISH;

        if (!mantoData.canUnlockByUserLevel)
            return ServerErrorCode.UNLOCK_LEVEL_NOT_ENOUGH;

        WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleManto, WebSocketActionUnlock, WebUnlockHandler);
        request.SetParams("mantoId", mantoId);
        request.RequestStart();
        return ServerErrorCode.NO_ERROR;
    }

    /// <summary>
    /// 后台协议处理
    /// 数据都是服务器处理
    /// </summary>
    /// <param name="request"></param>
    /// <param name="response"></param>
    private void WebUnlockHandler(GameHTTP.HTTPRequest request, GameHTTP.HTTPMessage response)
	{
		// On success, applies the object changes and the "redisData" section. The result
		// notification is posted on failure too, so listeners must check the response's error
		// code.
		if (response.ErrorCode == ServerErrorCode.NO_ERROR)
		{
			var jsonData = response.Data.toDictionary();
			var changeData = DictionaryConvert.dictionaryValue(jsonData, "changeObject");
			ConfigHandler<ModuleManager>.Instance.SetObjects(changeData);

			var redisData = DictionaryConvert.dictionaryValue(jsonData, "redisData");
			ConfigHandler<ModuleManager>.Instance.SetRedisData(redisData);
		}
        NotificationCenter.Default.Post("MantoUnlockResult", request, response);
	}
	
	/// <summary>
	/// Activation is allowed only from Unlocked.
	/// </summary>
	public ServerErrorCode WebActivate(int mantoId)
	{
		var mantoData = GetCacheData(mantoId);
		if (mantoData.Status != MantoStatus.Unlocked)
			return ServerErrorCode.UNLOCK_NOT_FINISH;

		WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleManto, WebSocketActionActivate, WebActivateHandler);
		request.SetParams("mantoId", mantoId);
		request.RequestStart();
        return ServerErrorCode.NO_ERROR;
	}

	private void WebActivateHandler(GameHTTP.HTTPRequest request, GameHTTP.HTTPMessage response)
	{
		if (response.ErrorCode == ServerErrorCode.NO_ERROR)
		{
			var jsonData = response.Data.toDictionary();
			var changeData = DictionaryConvert.dictionaryValue(jsonData, "changeObject");
			ConfigHandler<ModuleManager>.Instance.SetObjects(changeData);

			//Log
			var mantoId = DictionaryConvert.intValue(request.Params, "mantoId");
			// The statistics event reads the Manto id back from the request parameters, because
			// the response is not read for it.
			DataHandler<StatisticDataHandler>.Instance.LogActivateMantoEvent(mantoId);
		}

		// Runs whether or not the request succeeded, so LastActivateMantoData is recomputed from
		// the current cache in both cases.
		SetLastActivateMantoData();
		NotificationCenter.Default.Post("MantoActivateResult", request, response);
	}

	/// <summary>
	/// Gathers the uncollected output of every activated Manto into one silent request (no
	/// indicator, no popup, one retry).
	/// </summary>
	public void WebCollect()
	{
		if(collecting)
			return;

		_collectMantos.Clear();
		foreach (MantoData item in _mantoDatas.ToValues)
		{
            var mantoData = item;
			if (mantoData.Status != MantoStatus.Activate)
				continue;

			List<ProductLineData> lineDatas = mantoData.productLineDatas;
			List<ProductLineData> displayLineDatas = mantoData.displayProductLineDatas;
			if (lineDatas.Count == 0)
				continue;

			// Each Manto's line payload is rebuilt from scratch. mantoCollectData is assumed to
			// reference lineCollectData, since only mantoCollectData is added to the request.
			mantoData.lineCollectData.Clear();
			foreach (ProductLineData productLine in lineDatas)
			{
				//采集数量为产出线实际数量 - 显示数量
				ProductLineData displayLine = displayLineDatas.Find(x => x.Id == productLine.Id);
				// The amount collected is the actual count minus the displayed count. For example,
				// actual 10 and displayed 4 gives 6. A line with no display entry collects all 10.
				// Zero or negative results are skipped.
				long cnt = displayLine == null ? 0 : displayLine.ProductCount;
				long count = productLine.ProductCount - cnt;
				if (count <= 0)
					continue;

				//采集检查， 暂时服务器没有加 按原来的写
				var data = DataHandler<StorageDataHandler>.Instance.GetStorageData(productLine.ObjectData.Type);
				// A line is skipped when storage for its object type is already at or over its
				// limit, so full storages are never collected into.
				if (data.RealCurrent >= data.Limit)
					continue;
				
				// The count is written into the line's own payload dictionary, so that payload
				// object carries the amount into the request.
				productLine.productCollectData["count"] = count;
				mantoData.lineCollectData.Add(productLine.productCollectData);
			}

			// A Manto that ends up with no lines gets its collecting flag cleared. One with lines
			// is queued and is cleared later by the handler.
			if(mantoData.lineCollectData.Count > 0)
				_collectMantos.Add(mantoData.mantoCollectData);
			else
				mantoData.collecting = false;
		}

		// When nothing qualifies, no request is sent and collecting stays false.
		if (_collectMantos.Count == 0)
			return;

		WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleManto, WebSocketActionCollect, WebCollectHandler);
		request.SetParams("mantos", _collectMantos);
		request.IndicatorType = ActivityIndicatorType.None;
		request.PopupType = ErrorPopupType.None;
		request.RetryCount = 1;
		request.RequestStart();
		// The flag is set only after the request starts and is cleared by WebCollectHandler on
		// both success and failure.
		collecting = true;
	}

	/// <summary>
	/// On success it resets, for each collected line, its display count and storage countdown, then
	/// clears each Manto's collecting flag. On failure it shows a restart popup unless the error is
	/// REQUEST_CLEAN_ONRELOAD.
	/// </summary>
	private void WebCollectHandler(GameHTTP.HTTPRequest request, GameHTTP.HTTPMessage response)
	{
		if (response.ErrorCode == ServerErrorCode.NO_ERROR)
		{
			var jsonData = response.Data.toDictionary();
			var changeData = DictionaryConvert.dictionaryValue(jsonData, "changeObject");
			ConfigHandler<ModuleManager>.Instance.SetObjects(changeData);

            // The handler walks the payload it sent, not the response, to find which Mantos and
            // line instances were collected.
            foreach (var mantoObject in _collectMantos)
            {
                var mantoDic = mantoObject.toDictionary();

                var mantoId = DictionaryConvert.intValue(mantoDic, "mantoId");
                var lines = DictionaryConvert.listValue(mantoDic, "lines");
                if (lines == null)
                {
                    continue;
                }

                foreach (var per in lines)
                {
                    var lineDic = per.toDictionary();
                    var instanceId = DictionaryConvert.intValue(lineDic, "instanceId");

                    //计算出的产品线数量置位
                    var displayLine = DataHandler<ProductLineDataHandler>.Instance.GetDisplayData(instanceId);
                    if (displayLine != null)
                    {
                        displayLine.ClearCollectCount();

                        //存储数量倒计时
                        var storageData = DataHandler<StorageDataHandler>.Instance.GetStorageData(displayLine.ObjectData.Type);
                        // The storage entry for the line's object type drops its pending collect
                        // for this Manto id.
                        storageData.RemoveMantoCollect(mantoId);
                    }
                }

				//恢复采集状态
				MantoData mantoData = DataHandler<MantoDataHandler>.Instance.GetCacheData(mantoId);
				// Cleared only on the success path. After a failure, the per-Manto collecting
				// flags set in WebCollect are not reset here.
				mantoData.collecting = false;
			}
		}
		else
		{
			//自动加速等的时候由于Manto不会赋值，这里会是和有加速服务端不一样的值，会纠正时间 所以导致出错
			if (response.ErrorCode != ServerErrorCode.REQUEST_CLEAN_ONRELOAD)
			{
				request.ShowErrorWindow(response.ErrorCode, ErrorPopupType.Restart);
			}
		}
		// Always cleared, so a failed collect does not block later WebCollect calls.
		collecting = false;
		NotificationCenter.Default.Post("MantoCollectResult", request, response);
	}

    /// <summary>
    /// 解锁加速
    /// </summary>
    /// <param name="mantoId"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public ServerErrorCode WebSpeedUpMantoUnlockByType(int mantoId, string type)
    {
        var mantoData = GetCacheData(mantoId);
        // Speed-up is allowed only while the Manto is Unlocking.
        if (mantoData.Status != MantoStatus.Unlocking)
            return ServerErrorCode.UNLOCK_NOT_FINISH;
        
        // Only the "isUsingDollar" type is checked against a resource locally. Other type strings
        // go straight to the server.
        if (type == "isUsingDollar")
        {
            //检查金额是否足够
            bool check = DataHandler<ResourceDataHandler>.Instance.CheckEnough(2, mantoData.UnlockRemainingCostCount);
            if (!check)
                return ServerErrorCode.DOLLAR_NOT_ENOUGH;
        }

        WebSocketRequest request =
            WebSocketRequest.CreateRequest(WebSocketModuleManto, WebSocketActionSpeedUpMantoUnlockByType, WebSpeedUpMantoUnlockByTypeHandler);
        request.SetParams("mantoId", mantoId);
        request.SetParams("speedUpType", type);
        request.RequestStart();
        return ServerErrorCode.NO_ERROR;
    }

    private void WebSpeedUpMantoUnlockByTypeHandler(GameHTTP.HTTPRequest request, GameHTTP.HTTPMessage response)
    {
        // On success it applies both "changeObject" and "redisData", then always posts the result.
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            var jsonData = response.Data.toDictionary();
            var changeData = DictionaryConvert.dictionaryValue(jsonData, "changeObject");
            ConfigHandler<ModuleManager>.Instance.SetObjects(changeData);

            var redisData = DictionaryConvert.dictionaryValue(jsonData, "redisData");
            ConfigHandler<ModuleManager>.Instance.SetRedisData(redisData);
        }

        NotificationCenter.Default.Post("MantoSpeedUpMantoUnlockByTypeResult", request, response);
    }
    /// <summary>
    /// 解锁广告免费加速
    /// </summary>
    /// <param name="mantoId"></param>
    /// <returns></returns>
    public ServerErrorCode WebFinishUnlockMantoAd(int mantoId)
    {
        // Requires Locked, the same status as the normal unlock paths.
        var mantoData = GetCacheData(mantoId);
        if (mantoData.Status != MantoStatus.Locked)
            return ServerErrorCode.UNLOCK_NOT_FINISH;

        WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleManto, WebSocketActionFinishUnlockMantoAd, WebFinishUnlockMantoAdHandler);
        request.SetParams("mantoId", mantoId);
        request.RequestStart();
        return ServerErrorCode.NO_ERROR;
    }

    private void WebFinishUnlockMantoAdHandler(GameHTTP.HTTPRequest request, GameHTTP.HTTPMessage response)
    {
        // On failure it returns before posting, so listeners get "MantoFinishUnlockMantoAd" only
        // after a successful response.
        if (response.ErrorCode != ServerErrorCode.NO_ERROR)
            return;
        
        var jsonData = response.Data.toDictionary();
        var changeData = DictionaryConvert.dictionaryValue(jsonData, "changeObject");
        ConfigHandler<ModuleManager>.Instance.SetObjects(changeData);
        
        NotificationCenter.Default.Post("MantoFinishUnlockMantoAd", request, response);
    }

    /// <summary>
    /// 获取里程碑奖励
    /// </summary>
    /// <param name="mantoId"></param>
    /// <param name="claimId"></param>
    public ServerErrorCode WebGetMileageReward(int mantoId, int claimId)
    {
        // Nothing is validated locally. The Manto id and claim id go to the server unchecked, and
        // NO_ERROR only means the request was sent.
        WebSocketRequest request =
            WebSocketRequest.CreateRequest(WebSocketModuleManto, WebSocketActionGetMileageReward, WebGetMileageRewardHandler);
        request.SetParams("mantoId", mantoId);
        request.SetParams("claimId", claimId);
        request.RequestStart();
        return ServerErrorCode.NO_ERROR;
    }

    private void WebGetMileageRewardHandler(GameHTTP.HTTPRequest request, GameHTTP.HTTPMessage response)
    {
        // Only the object changes are applied here. Mileage state itself refreshes when the server
        // pushes data through SetCacheData.
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            var jsonData = response.Data.toDictionary();
            var changeData = DictionaryConvert.dictionaryValue(jsonData, "changeObject");
            ConfigHandler<ModuleManager>.Instance.SetObjects(changeData);
        }
        
        NotificationCenter.Default.Post("MantoGetMileageReward", request, response);
    }
    #endregion
}
