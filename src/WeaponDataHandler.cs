/*
 * Holds weapon definitions parsed from protobuf bytes and the player's weapon instances keyed by
 * instance id. From these and the equipment growth tables it computes upgrade previews and battle
 * attributes. OnLoadConfig indexes configs. OnLoadUserData and SetCacheData build or refresh
 * instances through LoadCacheData, then rebuild _weaponInstanceDataList, which the sorting and
 * filtering queries read. WebUpgradeLevel and WebUpgradeStar send socket requests whose handlers
 * apply server changes and post result notifications. Several methods return reused fields, so a
 * later call overwrites or clears what an earlier caller received.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameHTTP;
using GameLib.NotificationCenter;

/// <summary>
/// Weapon data handler.
/// </summary>
internal sealed class WeaponDataHandler : DataHandler<WeaponDataHandler>
{
	#region defines

	/// <summary>
	/// Module and action names sent with the socket requests below.
	/// </summary>
	public const string WebSocketModuleWeapon = "Weapon";
	public const string WebSocketActionUpgradeLevel = "upgradeLevel";
	public const string WebSocketActionUpgradeGrade = "upgradeGrade";

	#endregion  // defines

	#region fields

	private WeaponConfigRoot							_configRoot;
	/// <summary>
	/// Maps config id to WeaponConfig, filled from the parsed root in OnLoadConfig.
	/// </summary>
	private Dictionary<int, WeaponConfig>				_weaponDatas;
	/// <summary>
	/// Maps instance id to WeaponData. _weaponInstanceDataList is a snapshot of these values and
	/// must be rebuilt after any add or remove.
	/// </summary>
	private Dictionary<int, WeaponData>					_weaponInstanceDatas;
	private List<WeaponData>							_weaponInstanceDataList;

	/// <summary>
	/// Reused result object: each WeaponUpgradeInfo call reloads and returns this same instance.
	/// </summary>
	private EquipmentUpgradeInfoData                    _equipmentUpgradeInfo = new EquipmentUpgradeInfoData();
	/// <summary>
	/// Reused result dictionary for GetBattleAttributes, cleared at the start of every call.
	/// </summary>
	private Dictionary<string, object>                  _battleAttributes = new Dictionary<string, object>();

    /// <summary>
    /// Scratch buffers for GetNotInThisBattleDataList. The list returned by one call is cleared by
    /// the next call.
    /// </summary>
    private List<int>                                   _getNotInThisBattleDataIds = new List<int>();
    private List<WeaponData>                            _getNotInThisBattleDatas = new List<WeaponData>();

    #endregion

    #region properties

    #endregion  // properties

    #region frame event

    protected override void OnInit()
	{
		_weaponDatas = new Dictionary<int, WeaponConfig>();
		_weaponInstanceDatas = new Dictionary<int, WeaponData>();

		isProtobuf = true;
		_configRelativeURL = "weapon.bytes";
		_tableName = "weapon";
	}

	protected override void OnLoadConfig(TextAsset textAsset)
	{
		base.OnLoadConfig(textAsset);

		_configRoot = WeaponConfigRoot.Parser.ParseFrom(textAsset.bytes);

		_weaponDatas.Clear();
        // Each config's ReloadData runs before it is indexed. Assigning by key overwrites instead
        // of throwing on a repeated key.
        foreach (KeyValuePair<int, WeaponConfig> kvp in _configRoot.Config)
        {
            kvp.Value.ReloadData();
			_weaponDatas[kvp.Key] = kvp.Value;
		}
	}

	protected override void OnLoadUserData()
	{
		// Clearing first drops any instance absent from the new "main" section. LoadCacheData then
		// creates each entry anew.
		_weaponInstanceDatas.Clear();
		Dictionary<string, object> maps =  DictionaryConvert.dictionaryValue<string, object>(_userData, "main");
		foreach(KeyValuePair<string, object> kvp in maps)
		{
			LoadCacheData(kvp);
		}

		_weaponInstanceDataList = DictionaryConvert.getValuesList<int, WeaponData>(_weaponInstanceDatas);
    }

	#endregion  // frame event

	#region public methods

    /// <summary>
    /// 获取武器属性
    /// </summary>
    /// <returns>The attribute value.</returns>
    /// <param name="weaponId">Weapon identifier.</param>
    /// <param name="defaultGrade">传入实例的defaultGrade.</param>
    /// <param name="grade">Grade.</param>
    /// <param name="level">Level.</param>
    /// <param name="type">Type.伤害和血量类型</param>
    /// <param name="valueType">add 增加，multiply增幅</param>
    public float GetAttributeValue(int weaponId, int defaultGrade, int grade, int level, string type, string valueType)
    {
        // The per-weapon rate is the Damage field when type is "damage"; any other type reads
        // Health.
        WeaponRateAttributeConfig rateAttributeConfig = MapFieldConvert.objectValue<int, WeaponRateAttributeConfig>(_configRoot.RateAttributeConfig, weaponId, null);

        float rate = 0;
        if(type == "damage")
            rate = rateAttributeConfig.Damage;
        else
            rate = rateAttributeConfig.Health;

        // The born-grade table is keyed by the instance's default grade. A valueType of "add"
        // reads its Add values, and anything else reads Multiple.
        WeaponBornGradeAttributeConfig gradeAttributeConfig = MapFieldConvert.objectValue<int, WeaponBornGradeAttributeConfig>(_configRoot.BornGradeAttributeConfig, defaultGrade, null);
        EquipmentBaseValue gradeConfigValue;
        if(valueType == "add")
            gradeConfigValue = gradeAttributeConfig.Add;
        else
            gradeConfigValue = gradeAttributeConfig.Multiple;

        float gradeValue = 0;
        if(type == "damage")
            gradeValue = gradeConfigValue.Damage;
        else
            gradeValue = gradeConfigValue.Health;

        // Two-level lookup: the base attribute table by current grade, then by level.
        WeaponBaseAttributeLevelConfig baseLevelConfig = MapFieldConvert.objectValue<int, WeaponBaseAttributeLevelConfig>(
          MapFieldConvert.objectValue<int, WeaponBaseAttributeGradeConfig>(_configRoot.BaseAttributeConfig.Grades, grade, null).Levels, level, null);
          
		EquipmentBaseValue baseConfigObject;
		if (valueType == "add")
			baseConfigObject = baseLevelConfig.Add;
		else
			baseConfigObject = baseLevelConfig.Multiple;

		float baseValue = 0;
        if(type == "damage")
            baseValue = baseConfigObject.Damage;
        else
            baseValue = baseConfigObject.Health;

        // Product of three factors. For example, base value 100, born-grade value 1.5 and rate 0.8
        // give 100 * 1.5 * 0.8 = 120.
        return baseValue * gradeValue * rate;
    }

	/// <summary>
	/// Loads the cache data.
	/// </summary>
	/// <returns>The cache data.</returns>
	/// <param name="kvp">Kvp.</param>
	private WeaponData LoadCacheData(KeyValuePair<string, object> kvp)
	{
		// An existing instance object is reused and reloaded, so references held elsewhere see the
		// new data. A new WeaponData is created only when the lookup returns null.
		int instanceId = ObjectConvert.toInt(kvp.Key);
		WeaponData data = GetCacheData(instanceId);
		if(data == null)
		{
			data = new WeaponData();
			_weaponInstanceDatas[instanceId] = data;
		}

		data.ReloadData(ObjectConvert.toDictionary(kvp.Value));

		return data;
	}

	/// <summary>
	/// Gets the config data.
	/// </summary>
	/// <returns>The config data.</returns>
	/// <param name="weaponId">Weapon identifier.</param>
    public WeaponConfig GetConfigData(int weaponId)
	{
		return DictionaryConvert.objectValue<int, WeaponConfig>(_weaponDatas, weaponId);
	}

	/// <summary>
	/// Excludes weapons held by a foreman id other than the given one when the battle prepare
	/// handler reports that foreman as in battle.
	/// </summary>
	public WeaponData[] GetNotInBattleTeamDatasSort(int foremanInstanceId)
    {
        List<WeaponData> datas = _weaponInstanceDataList.FindAll(obj =>
        {
            if(foremanInstanceId != obj.ForemanInstanceId && DataHandler<BattlePrepareDataHandler>.Instance.CheckContainsForemanInBattle(obj.ForemanInstanceId))
                return false;
            return true;
        });
        datas.Sort((x, y) =>
        {
            // The given foreman's weapons come first, because true compares above false and the
            // result is negated. Then come higher grade, higher level and lower config id. For
            // example, two grade-3 weapons at levels 5 and 7 order the level-7 one first.
            int result = (x.ForemanInstanceId == foremanInstanceId).CompareTo(y.ForemanInstanceId == foremanInstanceId);
            if (result != 0)
                return -result;

            result = x.Grade.CompareTo(y.Grade);
            if (result != 0)
                return -result;

            result = x.Level.CompareTo(y.Level);
            if (result != 0)
                return -result;

            return x.ConfigId.CompareTo(y.ConfigId);
        });
        return datas.ToArray();
    }
    public WeaponData[] GetNotEquippedDatas(int id)
    {
        // Keeps only weapons with ForemanInstanceId 0, minus the one with instance id id. They are
        // sorted by grade descending, level descending, then config id ascending.
        List<WeaponData> datas = _weaponInstanceDataList.FindAll(x => x.ForemanInstanceId == 0 && x.Id != id);
        datas.Sort((x, y) =>
        {
            int result = x.Grade.CompareTo(y.Grade);
            if (result != 0)
                return -result;

            result = x.Level.CompareTo(y.Level);
            if (result != 0)
                return -result;

            return x.ConfigId.CompareTo(y.ConfigId);
        });
        return datas.ToArray();
    }
    public WeaponData[] GetInstanceDatasSort()
    {
        // Sorts the shared list in place, so later readers of _weaponInstanceDataList see this
        // order too.
        _weaponInstanceDataList.Sort((x, y) =>
        {
            int result = x.Grade.CompareTo(y.Grade);
            if (result != 0)
				return -result;

			result = x.Level.CompareTo(y.Level);
			if (result != 0)
				return -result;
            
            return x.ConfigId.CompareTo(y.ConfigId);
        });
        return _weaponInstanceDataList.ToArray();
    }
    public int GetGaradeSkill(int weaponId, int grade)
    {
        // Skill level comes from the weapon's grade attribute table, first by weapon id, then by
        // grade.
        WeaponAttributeConfig attributeConfig = MapFieldConvert.objectValue<int, WeaponAttributeConfig>(_configRoot.GradeAttributeConfig, weaponId, null);
		WeaponGradeAttributeConfig gradeConfig = MapFieldConvert.objectValue<int, WeaponGradeAttributeConfig>(attributeConfig.Grades, grade, null);
        
        return gradeConfig.SkillLevel;
    }

	/// <summary>
	/// Gets the cache data.
	/// </summary>
	/// <returns>The cache data.</returns>
	/// <param name="instanceId">Instance identifier.</param>
	public WeaponData GetCacheData(int instanceId)
	{
		return DictionaryConvert.objectValue<int, WeaponData>(_weaponInstanceDatas, instanceId);
	}

	public int getCurrentWeaponCount()
	{
		return _weaponInstanceDatas.Count;
	}

	/// <summary>
	/// Removes the cache data.
	/// </summary>
	/// <param name="instanceId">Instance identifier.</param>
	private void RemoveCacheData(int instanceId)
	{
		_weaponInstanceDatas.Remove(instanceId);
	}

	/// <summary>
	/// 使用武器可提供的经验值
	/// </summary>
	/// <returns>The use equipment exp.</returns>
	/// <param name="list">List.</param>
	public int GetUseEquipmentExp(List<int> list)
	{
		// Sums the exp each consumed instance provides at its grade and level, read from the
		// equipment growth table. Ids whose lookup returns null add nothing.
		int exp = 0;
		foreach (var instanceId in list)
		{
			WeaponData weaponData = GetCacheData(instanceId);
            if (weaponData != null)
            {
                int config = ConfigHandler<EquipmentGrowthDataHandler>.Instance.GetProvideExpConfig(weaponData.Grade, weaponData.Level);
				exp += config ;
                
            }
                
		}

		return exp;
	}

	/// <summary>
	/// 武器升级加经验之后的结果;
	/// 
	/// 如果有多次经验可以触发升级，获取经验应该获得的最大值是[武器到满级需要的经验 + 消耗武器（保留最大等级）可提供的最大经验]
	/// </summary>
	/// <returns>The equipment upgrade info.</returns>
	/// <param name="equipentId">Weapon identifier 武器id. </param>
	/// <param name="list">使用的武器列表.</param>
	public EquipmentUpgradeInfoData WeaponUpgradeInfo(int equipentId, List<int> list)
	{
        WeaponData weaponData = GetCacheData(equipentId);
        // Returns null when the target instance lookup returns null.
        if (weaponData == null)
        {
            return null;
        }
        int addExp = GetUseEquipmentExp(list);

		int curExp = weaponData.Exp;
		int calExp = addExp;
		int grade = weaponData.Grade;
        int defaultGrade = weaponData.Config.DefaultGrade;
		int level = weaponData.Level;
		int maxLevel = weaponData.MaxLevel;
		// Simulates level-ups by spending exp against each level's threshold and carrying the
		// remainder. For example, curExp 20, addExp 150 and thresholds 100 then 200: 170 >= 100
		// raises the level with 70 carried, then 70 < 200 leaves curExp at 70.
		while (calExp > 0)
		{
			int upExp = ConfigHandler<EquipmentGrowthDataHandler>.Instance.GetUpgradeExpConfig(grade, level);
			// Grade never changes in this loop. Level is clamped to maxLevel, so once there, any
			// further threshold crossed only consumes exp.
			if (level == maxLevel && grade == ConfigHandler<EquipmentGrowthDataHandler>.Instance.MaxGrade)
			{
				// At the final level and grade, the remaining exp is discarded and curExp keeps
				// its value.
				calExp = 0;
			}
			else if (curExp + calExp >= upExp)
			{
				calExp = curExp + calExp - upExp;
				curExp = 0;

				level++;
				level = Mathf.Min(maxLevel, level);
			}
			else
			{
				curExp += calExp;
				calExp = 0;
			}
		}

		// The config id is passed as the weapon id argument, so the rate lookup is keyed by it.
		Dictionary<string, object> data = GetBattleAttributes (weaponData.ConfigId, defaultGrade, grade, level, weaponData.Config.Damage, weaponData.Config.Health);
		// The preview carries the simulated grade, level, leftover curExp and total addExp
		// alongside the attribute keys.
		data["grade"] = grade;
        data["level"] = level;
        data["curExp"] = curExp;
        data["addExp"] = addExp;

		if (_equipmentUpgradeInfo == null)
			_equipmentUpgradeInfo = new EquipmentUpgradeInfoData ();
		_equipmentUpgradeInfo.ReloadData(data);

		return _equipmentUpgradeInfo;
	}
    /// <summary>
    /// Writes "damage" when the damage value type is "add", otherwise "damageRate", and likewise
    /// "health" or "healthRate". Any non-"add" type counts as a rate. The returned dictionary is
    /// the shared field, cleared on the next call.
    /// </summary>
    public Dictionary<string, object> GetBattleAttributes(int equipmentId, int defaultGrade, int grade, int level, string damgeValueType, string healthValueType)
	{
		_battleAttributes.Clear ();
		if (damgeValueType == "add")
		{
			_battleAttributes ["damage"] = GetAttributeValue (equipmentId, defaultGrade, grade, level, "damage", damgeValueType);
		} else {
			_battleAttributes ["damageRate"] = GetAttributeValue (equipmentId, defaultGrade, grade, level, "damage", damgeValueType);
		}

		if (healthValueType == "add")
		{
			_battleAttributes ["health"] = GetAttributeValue (equipmentId, defaultGrade, grade, level, "health", healthValueType);
		} else {
			_battleAttributes ["healthRate"] = GetAttributeValue (equipmentId, defaultGrade, grade, level, "health", healthValueType);
		}

		return _battleAttributes;
	}

	/// <summary>
	/// 通过武器实例ID获得武器配置
	/// </summary>
	/// <returns>The config data by instance identifier.</returns>
	/// <param name="instanceId">Instance identifier.</param>
	public WeaponConfig GetConfigDataByInstanceId(int instanceId)
	{
		WeaponData data = GetCacheData(instanceId);
		return GetConfigData(data.ConfigId);
	}

	/// <summary>
	/// 出售武器
	/// </summary>
	/// <param name="instanceId">Instance identifier.</param>
	public void SellWeapon(int instanceId)
	{
		// Removes the instance from stored user data and from the cache, then rebuilds the list.
		// Nothing is sent to the server or saved here.
		DictionaryConvert.dictionaryValue<string, object>(_userData, "main")
			.Remove(ObjectConvert.toString(instanceId));

		_weaponInstanceDatas.Remove(instanceId);
        
		_weaponInstanceDataList = DictionaryConvert.getValuesList<int, WeaponData>(_weaponInstanceDatas);
	}

	public WeaponData[] GetNotInThisBattleDatas(List<int> battleList, int otherId = 0)
    {
        var datas = GetNotInThisBattleDataList(battleList, otherId);
        return datas.ToArray();
	}
    public List<WeaponData> GetNotInThisBattleDataList(List<int> battleList, int otherId = 0)
    {
        // Collects weapon ids equipped by the given foremen, skipping 0 and otherId, then returns
        // every instance whose id is not in that set.
        _getNotInThisBattleDataIds.Clear();
        _getNotInThisBattleDatas.Clear();

        foreach (var item in battleList)
        {
            ForemanData data = DataHandler<ForemanDataHandler>.Instance.GetCacheData(item);
            if (data != null && data.WeaponInstanceId != 0 && data.WeaponInstanceId != otherId)
                _getNotInThisBattleDataIds.Add(data.WeaponInstanceId);

        }
        _getNotInThisBattleDatas = _weaponInstanceDataList.FindAll(obj =>
        {
            return !_getNotInThisBattleDataIds.Contains(obj.Id);
        });
        _getNotInThisBattleDatas.Sort((x, y) =>
        {
            // otherId comes first (negated), then unequipped before equipped (not negated), then
            // grade descending, level descending and config id ascending. For example, with
            // otherId 12, weapon 12 leads even if equipped.
            int result = (x.Id == otherId ? 1 : 0).CompareTo(y.Id == otherId ? 1 : 0);
            if (result != 0)
                return -result;

            result = (x.ForemanInstanceId != 0 ? 1 : 0).CompareTo(y.ForemanInstanceId != 0 ? 1 : 0);
            if (result != 0)
                return result;

			result = x.Grade.CompareTo(y.Grade);
			if (result != 0)
				return -result;

			result = x.Level.CompareTo(y.Level);
			if (result != 0)
				return -result;
			
			return x.ConfigId.CompareTo(y.ConfigId);
        });
        return _getNotInThisBattleDatas;
    }

	/// <summary>
	/// Sets the cache data.
	/// </summary>
	/// <param name="userData">User data.</param>
	public override void SetCacheData(object userData)
	{
		Dictionary<string, object>  resultData = ObjectConvert.toDictionary(userData);
		if (DictionaryConvert.isEmpty(resultData))
			return;

		object maxId;
		// A maxId sent by the server replaces the stored value only when present.
		if (resultData.TryGetValue("maxId", out maxId))
		{
			_userData["maxId"] = maxId;
		}

		Dictionary<string, object> maps = DictionaryConvert.dictionaryValue<string, object>(resultData, "main");
		Dictionary<string, object> localMaps = DictionaryConvert.dictionaryValue<string, object>(_userData, "main");
		// Each changed instance is loaded or refreshed, written back under "main", and announced.
		// The list is rebuilt after saving so new instances show up in queries.
		foreach (KeyValuePair<string, object> kvp in maps)
		{
			WeaponData data = LoadCacheData(kvp);
			localMaps[kvp.Key] = data.Data;

			NotificationCenter.Default.Post("WeaponDataReloadNotification", null, data); 
		}

		SaveUserData();

		_weaponInstanceDataList = DictionaryConvert.getValuesList<int, WeaponData>(_weaponInstanceDatas);
		NotificationCenter.Default.Post("WeaponDataReloadListNotification");
	}

	/// <summary>
	/// Webs the upgrade level.
	/// </summary>
	/// <param name="instanceId">Instance identifier.</param>
	public ServerErrorCode WebUpgradeLevel(int instanceId, List<int> consumeWeapons)
	{
		// At max level the request is refused locally and nothing is sent. Otherwise the consumed
		// ids go out as a JSON array and are also kept on the request for the handler.
		WeaponData data = GetCacheData(instanceId);
		if (data.IsMaxLevel)
			return ServerErrorCode.WEAPON_IS_MAX_LEVEL;

		WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleWeapon, WebSocketActionUpgradeLevel, WebUpgradeLevelHandler);
		request.SetParams("weaponId", instanceId);
		request.SetParams("consumeWeapons", JsonParse.SerializeObject(consumeWeapons));
		request.userData = consumeWeapons;

		request.RequestStart();

		return ServerErrorCode.NO_ERROR;
	}
		
	/// <summary>
	/// Webs the upgrade level handler.
	/// </summary>
	/// <param name="request">Request.</param>
	/// <param name="response">Response.</param>
	private void WebUpgradeLevelHandler(HTTPRequest request, HTTPMessage response)
	{
		// Changes are applied only on NO_ERROR. The result notification is posted either way, with
		// the request and response.
		if (response.ErrorCode == ServerErrorCode.NO_ERROR)
		{
			Dictionary<string, object> data = ObjectConvert.toDictionary(response.Data);
			Dictionary<string, object> changeObject = DictionaryConvert.dictionaryValue<string, object>(data, "changeObject");
			// Server changes are applied first; consumed weapons are then removed from the stored
			// user data and the cache, and the list is rebuilt.
			ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);

			List<int> consumeWeapons = ObjectConvert.toList<int>(request.userData);
			foreach(var item in consumeWeapons)
			{
				DictionaryConvert.dictionaryValue<string, object>(_userData, "main")
					.Remove(ObjectConvert.toString(item));
				RemoveCacheData(item);
			}

			_weaponInstanceDataList = DictionaryConvert.getValuesList<int, WeaponData>(_weaponInstanceDatas);
		}

		NotificationCenter.Default.Post("WeaponUpgradeLevelResultNotification", request, response);
	}

	/// <summary>
	/// Webs the upgrade star.
	/// </summary>
	/// <param name="instanceId">Instance identifier.</param>
	public ServerErrorCode WebUpgradeStar(int instanceId)
	{
		// No local check is made; NO_ERROR is returned once the request starts, and the server's
		// result arrives through WebUpgradeStarHandler.
		WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleWeapon, WebSocketActionUpgradeGrade, WebUpgradeStarHandler);
		request.SetParams("weaponId", instanceId);
		request.RequestStart();

		return ServerErrorCode.NO_ERROR;
	}

	/// <summary>
	/// Webs the upgrade star handler.
	/// </summary>
	/// <param name="request">Request.</param>
	/// <param name="response">Response.</param>
	private void WebUpgradeStarHandler(HTTPRequest request, HTTPMessage response)
	{
		// Server changes are applied only on success, and the result notification is posted in
		// both cases.
		if (response.ErrorCode == ServerErrorCode.NO_ERROR)
		{
			Dictionary<string, object> data = ObjectConvert.toDictionary(response.Data);
			Dictionary<string, object> changeObject = DictionaryConvert.dictionaryValue<string, object>(data, "changeObject");
			ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);
		}

		NotificationCenter.Default.Post("WeaponUpgradeStarResultNotification", request, response);
	}

	#endregion  // public methods
}
