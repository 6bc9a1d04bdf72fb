/*
 * Holds a fuse slot's server state, merged from partial updates, and derives its status from the
 * unlock system and NTP time. Speed-up costs come from the remaining fuse time: coins come from
 * the common time cost config, and tickets from the ticket speed-up span.
 */
using System.Collections.Generic;
using UnityEngine;

public class FuseSlotData
{
	public Dictionary<string, object> Data { get
		{
			return this._data;
		} }
	
	public int Id { get; private set; }

	public int ComplexId { get; private set; }

	public int CompleteTime { get; private set; }

	/// <summary>
	/// The checks run in order: lock first, then occupancy, then the clock. A locked slot reports
	/// Locked even while it holds a complex, and an occupied slot past CompleteTime is Complete.
	/// </summary>
	public FuseSlotStatus Status { get
		{
			bool isUnlocked = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("fuseSlot", ("" + this.Id));
			if (!isUnlocked)
			{
				return FuseSlotStatus.Locked;
			}
			if (this.ComplexId != 0)
			{
				if (this.CompleteTime > NTPManger.Instance.time)
				{
					return FuseSlotStatus.Fusing;
				}
				return FuseSlotStatus.Complete;
			}
			else
			{
				return FuseSlotStatus.Empty;
			}
		} }

	public int RemainTime { get
		{
			if (this.Status == FuseSlotStatus.Fusing && this.CompleteTime > NTPManger.Instance.time)
			{
				return this.CompleteTime - NTPManger.Instance.time;
			}
			return 0;
		} }

	/// <summary>
	/// Free while this session's speed-up count is below the free allowance. Otherwise the
	/// remaining time is charged in whole time units, rounded up. Example: 125 s left with a 60 s
	/// unit costs 3 times the unit cost.
	/// </summary>
	public ObjectKeyCount SpeedUpCostData { get
		{
			if (DataHandler<FuseSlotDataHandler>.Instance.speedUpCount < ConfigHandler<CommonDataHandler>.Instance.speedUpFreeFinishComplexCount)
			{
				return ObjectKeyCount.ZeroDollar;
			}
			ObjectKeyCount costCount = ConfigHandler<CommonDataHandler>.Instance.GetTimeCostConfig();
			int unit = Mathf.CeilToInt((float)Mathf.Max(0, this.RemainTime) / (float)ConfigHandler<CommonDataHandler>.Instance.time);
			return ConfigHandler<ObjectDataHandler>.Instance.MultiplyObjectConfig(costCount, unit);
		} }

	/// <summary>
	/// Rounds the remaining time up to whole tickets. Example: 130 s with a 60 s ticket span needs
	/// 3 tickets, and no remaining time needs 0.
	/// </summary>
	public int SpeedUpCostTicketCount { get
		{
			int ticketSpeedupTime = DataHandler<ResourceDataHandler>.Instance.ticketSpeedupTime;
			float unit = (float)this.RemainTime / (float)ticketSpeedupTime;
			return Mathf.CeilToInt(unit);
		} }

	private Dictionary<string, object> _data = new Dictionary<string, object>();

	public void ReloadData(Dictionary<string, object> data)
	{
		if (DictionaryConvert.isEmpty(data))
		{
			return;
		}
		DictionaryConvert.addEntriesFromDictionary(this._data, data);
		this.Id = DictionaryConvert.intValue(this._data, "id", 0);
		this.ComplexId = DictionaryConvert.intValue(this._data, "complexId", 0);
		this.CompleteTime = DictionaryConvert.intValue(this._data, "completeTime", 0);
	}
}
