/*
 * Represents one trade or exchange order built from merged server data. ReloadData merges the
 * input into _data, reads the id and config fields, looks up the cached TradeConfig to get the
 * type, then fetches the matching pool config by create level and config id. RequestList and
 * rewards lazily take their lists from that pool config and are reset on each reload; CanCompelte
 * checks the request list against owned objects.
 */
using UnityEngine;
using System.Collections.Generic;
using GameHTTP;

public class TradeData : IReloadData
{
	TradePoolConfig tradePoolConfig;
	TradePoolConfig exchangePoolConfig;
	List<ObjectKeyCount> _requestList;
	List<ObjectKeyCount> _rewards;
	Dictionary<string, object> _data = new Dictionary<string, object>();

	public TradeData(){}

	public int Id{
		get;
		private set;
	}

	public int ConfigId{
		get;
		private set;
	}

	public int CreateLevel{
		get;
		private set;
	}

	public bool Unlocked{
		get;
		private set;
	}

	public int SuperTradeMultiple{
		get;
		private set;
	}

	public int SuperTradeEndTime{
		get;
		private set;
	}

	/// <summary>
	/// 任务需求
	/// </summary>
	/// <value>The request list.</value>
	public List<ObjectKeyCount> RequestList{
		// Cached after the first successful lookup; it stays null when Type matches neither pool
		// or that pool is null, and the lookup is retried on the next access.
		get{
			if( _requestList != null)
			{
				return _requestList;
			}

			if(!ObjectConvert.isNull(tradePoolConfig)
				&& Type == "trade")
			{
				_requestList = RepeatedFieldConvert.toList(tradePoolConfig.List);
				return _requestList;
			}

			if(!ObjectConvert.isNull(exchangePoolConfig)
				&& Type == "exchange")
			{
				_requestList = RepeatedFieldConvert.toList(exchangePoolConfig.List);
				return _requestList;
			}

			return _requestList;
		}
	}

	/// <summary>
	/// 任务奖励
	/// </summary>
	/// <value>The rewards.</value>
	public List<ObjectKeyCount> rewards{
		get{
			if( _rewards != null)
			{
				return _rewards;
			}

			if(!ObjectConvert.isNull(tradePoolConfig)
				&& Type == "trade")
			{
				_rewards = tradePoolConfig.Rewards;
				return _rewards;
			}

			if(!ObjectConvert.isNull(exchangePoolConfig)
				&& Type == "exchange")
			{
				_rewards = exchangePoolConfig.Rewards;
				return _rewards;
			}

			return _rewards;
		}
	}

	public Dictionary<string, object> Data {
		get{ return _data; }
	}

	/// <summary>
	/// Negative once the end time has passed, e.g. end 500 at server time 520 gives -20.
	/// </summary>
	public int SuperTradeRemainingTime{
		get{
			return SuperTradeEndTime - NTPManger.Instance.time;
		}
	}

	public TradeConfig configData{
		get;
		private set;
	}

	public string Type{
		get;
		private set;
	}

	public void ReloadData(Dictionary<string, object> data)
	{
		if (DictionaryConvert.isEmpty (data))
		{
			return;
		}
		// Clearing both caches makes the lazy getters re-read from the pool config chosen below.
		_requestList = null;
		_rewards = null;
		DictionaryConvert.addEntriesFromDictionary (_data, data);
		Id = DictionaryConvert.intValue (_data, "id", 0);
		Unlocked = DictionaryConvert.boolValue (_data, "unlocked", false);
		
		configData = DataHandler<TradeDataHandler> .Instance.GetCacheConfig (Id);
		Type = configData.Type;
		ConfigId = DictionaryConvert.intValue (_data, "configId", 0);
		CreateLevel = DictionaryConvert.intValue (_data, "createLevel", 0);

		// Only the pool for the current type is set; the other one keeps whatever an earlier
		// reload stored.
		if(configData.Type == "trade")
		{
			tradePoolConfig = DataHandler<TradeDataHandler>.Instance.GetPoolConfig (CreateLevel, ConfigId);
		}else if (configData.Type == "exchange") {
			exchangePoolConfig = DataHandler<TradeDataHandler>.Instance.GetExchangeConfig (CreateLevel, ConfigId);
		}
		SuperTradeMultiple = DictionaryConvert.intValue (_data,"superTradeMultiple", 0);


		// Read from the merged data, so an update without this key keeps the previous end time.
		SuperTradeEndTime = DictionaryConvert.intValue(_data, "superTradeEndTime", 0);
		// A multiple of 0 or 1, or an empty slot with ConfigId 0, calls ViewMessage with the
		// disappear key for this id; a multiple of 2 or more with an end time still ahead calls
		// AddViewMessage instead, and an expired one does neither.
		if (SuperTradeMultiple <= 1 || ConfigId == 0)
		{
			DataHandler<MessageDataHandler>.Instance.ViewMessage ("SuperTradeDisappear",
			                                                    ObjectConvert.toString (Id));
		} else if (SuperTradeEndTime > NTPManger.Instance.time) {
			DataHandler<MessageDataHandler>.Instance.AddViewMessage ("SuperTradeDisappear",
			 														ObjectConvert.toString(Id));
		}
	}

	public ServerErrorCode CanCompelte{
		get{
			List<ObjectKeyCount> requestList = RequestList;

			// No request list, for example when no pool config matched the type, counts as not
			// enough objects.
			if(ObjectConvert.isNull(requestList))
			{
				return ServerErrorCode.OBJECT_NOT_ENOUGH;
			}

			return ConfigHandler<ObjectDataHandler> .Instance.CheckEnough (requestList);

		}
	}

	public bool HasTrade
	{
		get{
			return ConfigId != 0;
		}
	}

}
