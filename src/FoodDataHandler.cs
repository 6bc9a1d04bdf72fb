/*
 * Keeps food definitions from a JSON config and the player's per-food records, and merges server
 * updates into both the stored user data and the cache. OnLoadConfig builds one FoodConfig per
 * config key. OnLoadUserData then creates a FoodData for every config key, fills it from the
 * user's "main" section or with just an id, and derives the full list and its "level"-type subset.
 * SetCacheData reloads changed entries in place, writes them back under "main", saves, and posts
 * per-item and whole-set notifications.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameLib.NotificationCenter;
using GameHTTP;

/// <summary>
/// DataReload is posted once per changed food with that FoodData as payload. DataAllReload is
/// posted once after the whole batch is saved.
/// </summary>
public class FoodNotification
{
	public const string DataReload = "FoodDataReload";
	public const string DataAllReload = "FoodDataReloadAll";
}

/// <summary>
/// Food data handler.
/// </summary>
internal sealed class FoodDataHandler : DataHandler<FoodDataHandler>
{
	#region defines

	public const string WebSocketModuleFood = "Food";

	public const int FoodId301 = 301;

	#endregion  // defines

	#region fields

    //缓存FoodConfig类型的变量
	private Dictionary<int, FoodConfig>	   			_foodConfiglDatas;
	//缓存FoodData类型的变量
	private Dictionary<int, FoodData> 		   		_foodDatas;
	/// <summary>
	/// Holds every FoodData built from the config keys. GetFoodDatas re-sorts this list in place.
	/// </summary>
	private List<FoodData>							_foodDataList;
	/// <summary>
	/// The subset of _foodDataList whose config Type is "level". It is rebuilt on each user-data
	/// load.
	/// </summary>
	private List<FoodData>							_expFoodDataList;

	#endregion  // fields

	#region properties

	public Dictionary<int, FoodData> Foods { get{ return _foodDatas; } }
	/// <summary>
	/// Gets the exp food data list.
	/// </summary>
	/// <value>The exp food data list.</value>
	public List<FoodData> ExpFoodDataList { get{ return _expFoodDataList; } }

	#endregion  // properties

	#region frame event

	protected override void OnInit()
	{
		_foodConfiglDatas = new Dictionary<int, FoodConfig>();
		_foodDatas = new Dictionary<int, FoodData>();

		_configRelativeURL = "food.json";
		_tableName = "food";
	}

	/// <summary>
	/// Only player records are cleared; config entries stay. The shared object store is also
	/// cleared for type "food".
	/// </summary>
	public override void CleanCacheData()
	{
		_foodDatas.Clear();

		//删除用户缓存
		ConfigHandler<ObjectDataHandler>.Instance.CleanDataByType("food");
	}

    /// <summary>
    /// 在初始化配置表时被调用
    /// </summary>
    /// <param name="textAsset">Text asset.</param>
    protected override void OnLoadConfig(TextAsset textAsset)
	{
		base.OnLoadConfig(textAsset);

        //清除掉之前存储的FoodConfig类型的数据库
		_foodConfiglDatas.Clear();
		Dictionary<string, object> configs = DictionaryConvert.dictionaryValue<string, object>(_config, "config");
		foreach(KeyValuePair<string, object> kvp in configs)
		{
            //重新读取FoodConfig类型的数据库，
			FoodConfig foodConfig = new FoodConfig();
			// Dictionary.Add throws if two config keys convert to the same int id.
			_foodConfiglDatas.Add(ObjectConvert.toInt(kvp.Key), foodConfig);
			foodConfig.ReloadConfig(ObjectConvert.toDictionary(kvp.Value));
		}
	}

	/// <summary>
	/// Raises the load user data event.
	/// </summary>
	protected override void OnLoadUserData()
	{
		_foodDatas.Clear();

		// Iterates config keys rather than user keys. Every configured food therefore gets a
		// record even if the player has none, and user entries for ids not in the config are
		// ignored.
		Dictionary<string, object> sets = DictionaryConvert.dictionaryValue<string, object>(_config, "config");
		Dictionary<string, object> mains = DictionaryConvert.dictionaryValue<string, object>(_userData, "main");
		foreach (KeyValuePair<string, object> kvp in sets)
		{
            FoodData data = new FoodData();
			_foodDatas.Add(ObjectConvert.toInt(kvp.Key), data);

			object values;
			if (mains.TryGetValue(kvp.Key, out values))
			{
				data.ReloadData(ObjectConvert.toDictionary(values));
			}
			else
			{
				// A food with no user record gets one holding only its id, e.g. key "301" gives
				// {id: "301"}.
				data.ReloadData (new Dictionary<string, object> (){{ "id", kvp.Key }});
			}
		}

		_foodDataList = DictionaryConvert.getValuesList<int, FoodData>(_foodDatas);
        
		_expFoodDataList = _foodDataList.FindAll (x => x.Config.Type == "level");
	}

	#endregion  // frame event

	#region public methods

	/// <summary>
	/// 获得经验值
	/// </summary>
	/// <returns>The use equipment exp.</returns>
	public int GetUseFoodExp(Dictionary<string, int> foodDic)
	{
		// Sums config Exp times count for each key. For example, {"5":2,"8":1} with Exp 10 and 30
		// gives 2*10 + 1*30 = 50. A null dictionary yields 0.
		if (foodDic == null)
			return 0;

		int exp = 0;
		int foodId = 0;
		foreach (var key in foodDic.Keys)
		{
			foodId = ObjectConvert.toInt (key);
			FoodData foodData = GetCacheData (foodId);
			int count = DictionaryConvert.intValue (foodDic, ObjectConvert.toString (foodId));
			exp += foodData.Config.Exp * count;
		}

		return exp;
	}

	/// <summary>
	/// Gets the config data.
	/// </summary>
	/// <returns>The config data.</returns>
	/// <param name="foodId">Food identifier.</param>
	public FoodConfig GetConfigData(int foodId)
	{
		return DictionaryConvert.objectValue<int, FoodConfig>(_foodConfiglDatas, foodId);
	}

	/// <summary>
	/// Gets the cache data.
	/// </summary>
	/// <returns>The cache data.</returns>
	/// <param name="foodId">Food identifier.</param>
	public FoodData GetCacheData(int foodId)
	{
		return DictionaryConvert.objectValue<int, FoodData>(_foodDatas, foodId);
	}

	/// <summary>
	/// Gets the food datas.
	/// </summary>
	/// <returns>The food datas.</returns>
	/// <param name="match">Match.</param>
	public List<FoodData> GetFoodDatas(Predicate<FoodData> match)
	{
        //获取满足条件的FoodData数据集合
        _foodDataList.Sort((x, y) => {
            // The shared list is sorted ascending by config Exp before filtering. Results come out
            // in Exp order, and the cached list's order changes for later readers.
            int xExp = x.Config.Exp;
            int yExp = y.Config.Exp;
            return xExp.CompareTo(yExp);
        });
		return _foodDataList.FindAll (match);
	}

	/// <summary>
	/// Checks the enough.
	/// </summary>
	/// <returns><c>true</c>, if enough was checked, <c>false</c> otherwise.</returns>
	/// <param name="foodId">Food identifier.</param>
	/// <param name="cost">Cost.</param>
	public bool CheckEnough(int foodId, int cost)
	{
		// Delegates the check to the cached FoodData for this id.
		FoodData foodData = GetCacheData (foodId);
		return foodData.CheckEnough (cost);
	}

	public long GetLackCount(int foodId, long cost)
	{
		FoodData foodData = GetCacheData (foodId);
		return foodData.GetLackCount (cost);
	}

    /// <summary>
    /// Sets the cache data.
    /// </summary>
    /// <param name="userData">User data.</param>
    public override void SetCacheData(object userData)
	{
        //缓存userData内的数据
		Dictionary<string, object>  resultData = ObjectConvert.toDictionary(userData);
        //如果resultData不存在任何数据，则不进行执行任何操作
		if (DictionaryConvert.isEmpty(resultData))
			return;
		//获取resultData中Key值等于main的部分Key和value
		Dictionary<string, object> maps = DictionaryConvert.dictionaryValue<string, object>(resultData, "main");
        //获取本地的Key等于main的Key和value
		Dictionary<string, object> localMaps = DictionaryConvert.dictionaryValue<string, object>(_userData, "main");
        //遍历
		foreach(KeyValuePair<string, object> kvp in maps)
		{
			// Each changed food is reloaded in place. Its Data then replaces the local "main"
			// entry, so SaveUserData persists the merged state.
			string key = kvp.Key;
			Dictionary<string, object> foodDic = ObjectConvert.toDictionary(kvp.Value);
            //foodData为FoodData类型的对象
            FoodData foodData = GetCacheData(ObjectConvert.toInt(key));
            //用新取得的数据刷新旧数据
			foodData.ReloadData(foodDic);
			localMaps[key] = foodData.Data;
            //抛出事件
			NotificationCenter.Default.Post(FoodNotification.DataReload, null, foodData);
		}

		// Saved once after all entries are merged, before the batch notification is posted.
		SaveUserData();
        //抛出事件
		NotificationCenter.Default.Post(FoodNotification.DataAllReload);
	}

	#endregion  // public methods
}
