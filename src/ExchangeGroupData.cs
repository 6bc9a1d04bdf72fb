/*
 * Keeps merged server data for an exchange group and a one-shot timer that asks the trade handler
 * to refresh trades once NextRefreshTime arrives. ReloadData merges the input into _data, reads
 * both times, then rearms the timer; the finalizer removes the callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExchangeGroupData : IReloadData
{
	public int refreshRequestIndex;
	private Dictionary<string, object> _data = new Dictionary<string, object>();

	public ExchangeGroupData()
	{
	}

	~ExchangeGroupData()
	{
		SingletonData<TimerManager>.Instance.Remove( ExchangeGroupRefresh );
	}

	public Dictionary<string, object> Data
	{
		get
		{
			return _data;
		}
	}

	public int RefreshTime
	{
		get;
		private set;
	}

	public int NextRefreshTime
	{
		get;
		private set;
	}

	/// <summary>
	/// 任务刷新时间，如果RefreshTime大于当前时间用，用RefreshTime，否则，用NextRefreshTime
	/// </summary>
	/// <value>The trade refresh time.</value>
	public int TradeRefreshTime
	{
		get
		{
			if( RefreshTime >= NTPManger.Instance.time )
			{
				return RefreshTime;
			}
			else
			{
				return NextRefreshTime;
			}
		}
	}

	public void ReloadData(Dictionary<string, object> data)
	{
		if (DictionaryConvert.isEmpty (data)) {
			return;
		}
		DictionaryConvert.addEntriesFromDictionary (_data, data);
		RefreshTime = DictionaryConvert.intValue (_data, "refreshTime");
		NextRefreshTime = DictionaryConvert.intValue (_data, "nextRefreshTime");
		ReloadGroupRefreshTimer();
	}

	public void ReloadGroupRefreshTimer()
	{
		// The earlier callback is removed before rearming, so each reload starts from no pending
		// refresh of its own.
		SingletonData<TimerManager>.Instance.Remove( ExchangeGroupRefresh );
		if(NextRefreshTime == 0)
		{
			return;
		}
		// Example: NextRefreshTime 1000 and server time 990 give a delay of 10; a time already
		// reached counts a request in refreshRequestIndex and fires after 1 instead.
		int delay = NextRefreshTime - NTPManger.Instance.time;
		if(delay > 0)
		{
			SingletonData<TimerManager>.Instance.Add( delay, 1,  ExchangeGroupRefresh);
		}else{
			refreshRequestIndex ++;
			SingletonData<TimerManager>.Instance.Add( 1, 1,  ExchangeGroupRefresh);

		}
	}

	void ExchangeGroupRefresh( object param )
	{
		DataHandler<TradeDataHandler>.Instance.WebRefreshTrade();
	}
}
