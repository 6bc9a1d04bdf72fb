/*
 * Loads material configs and per-user material counts, answers count and sufficiency queries, and
 * merges server pushes into the cache. Unlike the Manto cache, entries exist only for materials
 * present in the user data or in a later push, so lookups for other ids may find nothing. Each
 * merged entry posts MaterialNotification.DataReload before the user data is saved.
 */
using System.Collections.Generic;
using Core.ExtendMethod;
using DataModule;
using GameHTTP;
using GameLib.NotificationCenter;
using LibBase;
using LibHTTP;

public class MaterialNotification
{
    public const string DataReload = "MaterialDataReload";
}

sealed class MaterialDataHandler : DataHandler<MaterialDataHandler> {
	public const string WebSocketModuleMaterial = "Material";

	private Dictionary<int, MaterialConfig> _materialConfigs;
	private ExtendDictionary<int, MaterialData> _materialDatas;

	public ExtendDictionary<int, MaterialData> materialDatas {
		get { return _materialDatas; }
	}

    protected override void OnInit()
	{
		_materialConfigs = new Dictionary<int, MaterialConfig>();
		_materialDatas = new ExtendDictionary<int, MaterialData>();

		_configRelativeURL = "material.json";
		_tableName = "material";
	}

	/// <summary>
	/// Clearing the cache also clears the "material" objects kept by ObjectDataHandler, so both
	/// views stay empty together.
	/// </summary>
	public override void CleanCacheData()
	{
		_materialDatas.Clear();
		ConfigHandler<ObjectDataHandler>.Instance.CleanDataByType("material");
	}

	protected override void OnLoadConfig(UnityEngine.TextAsset textAsset)
	{
		base.OnLoadConfig(textAsset);
		_materialConfigs.Clear();
		Dictionary<string, object> data = DictionaryConvert.dictionaryValue(_config, "config");
		foreach (var keyValuePair in data)
		{
			MaterialConfig config = new MaterialConfig();
			_materialConfigs.Add(keyValuePair.Key.toInt(), config);
			config.ReloadConfig(keyValuePair.Value.toDictionary());
		}
	}

	/// <summary>
	/// Entries are created only for keys in the user's "main" data, not for every config.
	/// </summary>
	protected override void OnLoadUserData()
	{
		_materialDatas.Clear();
		Dictionary<string, object> datas = DictionaryConvert.dictionaryValue(_userData, "main");
		foreach (var per in datas)
		{
			var data = new MaterialData();
			_materialDatas.Add(per.Key.toInt(), data);
			data.ReloadData(DictionaryConvert.dictionaryValue(datas, per.Key));
		}
	}

	public MaterialConfig GetConfigData(int materialId)
	{
		return DictionaryConvert.objectValue(_materialConfigs, materialId);
	}

	public MaterialData GetCacheData(int materialId)
	{
		return _materialDatas.objectValue(materialId);
	}

	/// <summary>
	/// Sums the counts of all cached materials into a long. For example, counts 3 and 7 give 10.
	/// </summary>
	public long GetTotalCount()
	{
		long count = 0;
		foreach (MaterialData data in _materialDatas.ToValues)
		{
			count += data.count;
		}
		return count;
	}

	public int GetMaterialCostId(int materialId)
	{
		MaterialConfig config = GetConfigData(materialId);
		return config.CostId;
	}

	/// <summary>
	/// Delegates to the cached MaterialData. The id is expected to have an entry.
	/// </summary>
	public bool CheckEnough(int materialId, int cost)
	{
		MaterialData cacheData = GetCacheData(materialId);
		return cacheData.CheckEnough(cost);
	}

	public long GetLackCount(int materialId, long cost)
	{
		MaterialData cacheData = GetCacheData(materialId);
		return cacheData.GetLackCount(cost);
	}

	/// <summary>
	/// Each pushed entry is reloaded, its Data is written back into the "main" section of
	/// _userData, and a reload notification is posted before a single SaveUserData at the end.
	/// </summary>
	public override void SetCacheData(object userData)
	{
		Dictionary<string, object> dataDic = userData.toDictionary();
		if (dataDic.isEmpty())
			return;
		Dictionary<string, object> datas = DictionaryConvert.dictionaryValue(dataDic, "main");
		Dictionary<string, object> configs = DictionaryConvert.dictionaryValue(_userData, "main");
		// Keys in the server data that are missing locally get a new cache entry.
		foreach (var data in datas)
		{
			var key = data.Key;
			var userDataInfo = data.Value.toDictionary();
			var currentData = GetCacheData(key.toInt());
			if (currentData == null)
			{
				currentData = new MaterialData();
				_materialDatas.Add(key.toInt(), currentData);
			}
			currentData.ReloadData(userDataInfo);
			configs[key] = currentData.Data;
            NotificationCenter.Default.Post(MaterialNotification.DataReload, null, currentData);
        }
		SaveUserData();
	}
}
