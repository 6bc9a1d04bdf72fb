/*
 * Keeps a player's state for one speed-up prop, filled from server dictionaries, and a per-manto
 * rate derived from a foreman's grade. ReloadData folds the incoming keys into the stored
 * dictionary, re-reads six int values, fetches the SpeedUpPropsConfig and object config for the
 * Id, then restarts the end timer. Timing properties compare the stored times with NTPManger's
 * current time, and the timer posts SpeedUpEndNotification once EndTime has passed.
 * SpeedUpMantoRateData reads its rates through CowboyPropData's Config, so that prop must be
 * loaded first.
 */
using UnityEngine;
using System.Collections.Generic;

//数据模型
public class SpeedUpPropsData : IObjectCount, IReloadData, IObject
{
	public const int BaseSpeed = 1;
	public const int SpecialEffectSpeed = 50;
	/// <summary>
	/// The id SpeedUpPropsConfig checks to switch its rate and effect-time rules to the cowboy
	/// case.
	/// </summary>
	public const int SpeedUpPropsIdCowboy = 6;

	public SpeedUpPropsData() {
	}

    /// <summary>
    /// 数据
    /// </summary>
    private Dictionary<string, object> _data = new Dictionary<string, object>();

    /// <summary>
    /// 配置数据
    /// </summary>
    public SpeedUpPropsConfig Config { get; private set;}

    /// <summary>
    /// 对象数据
    /// </summary>
    private ObjectConfig _objectData;

    /// <summary>
    /// The IObjectCount view of TotalCount, widened to long; GetLackCount subtracts from this
    /// value.
    /// </summary>
    public long count { get { return TotalCount; } }

    /// <summary>
    /// 数据
    /// </summary>
    public Dictionary<string, object> Data
    {
        get
        {
            return _data;
        }
    }

    /// <summary>
    /// 速度ID
    /// </summary>
    public int Id { get; private set; }

    /// <summary>
    /// 速度数量
    /// </summary>
    public int Count { get; private set; }

    /// <summary>
    /// 下一次可以恢复的时间
    /// </summary>
    public int RecoverTime { get; private set; }

    /// <summary>
    /// 已恢复数量
    /// </summary>
    public int RecoverCount { get; private set; }

    /// <summary>
    /// 加速开始时间
    /// </summary>
    public int StartTime { get; private set; }

    /// <summary>
    /// 加速结束时间
    /// </summary>
    public int EndTime { get; private set; }

    /// <summary>
    /// 总数量
    /// 已保存的数量 + 未保存的可恢复数量
    /// </summary>
    public int TotalCount {
        get {
            // Config must be set by ReloadData first. Recovered items are added only once
            // RecoverTime is non-zero and has passed; e.g. Count 2, RecoverMaxCount 5 and a past
            // RecoverTime give 7.
            if (Config.CanRecover) {
                if (RecoverTime > 0 && RecoverTime <= NTPManger.Instance.time) {
                    return Config.RecoverMaxCount + Count;
                }
            }
            return Count;
        }
    }

    /// <summary>
    /// 得到显示速度
    /// </summary>
    public int ShowRate {
        get {
            return Config.Rate + 1;
        }
    }

    /// <summary>
    /// 获取剩余时间
    /// 可为负值
    /// </summary>
    public int RemainTime {
        get {
            // Goes negative after EndTime; e.g. EndTime 100 at time 130 gives -30.
            return EndTime - NTPManger.Instance.time;
        }
    }

    /// <summary>
    /// 获取剩余时间
    /// 为正值
    /// </summary>
    public int PositiveRemainTime {
        get {
            return Mathf.Max(EndTime - NTPManger.Instance.time, 0);
        }
    }

    /// <summary>
    /// 正在生效中
    /// </summary>
    public bool IsEffecting {
        get {
            return IsEffectInTime(NTPManger.Instance.time);
        }
    }

    public void AddEndTimer() {
        RemoveEndTimer();
        // Removing any earlier timer first keeps repeated reloads to one callback. A future
        // EndTime gets a one-second check, while one that has passed and is non-zero posts the end
        // at once; an EndTime of 0 does neither.
        if (EndTime >= NTPManger.Instance.time) {
            FairyGUI.Timers.inst.Add(1, 0, CheckPostNotification);
        } else if (EndTime > 0) {
            GameLib.NotificationCenter.NotificationCenter.Default.Post("SpeedUpEndNotification", null, this, false);
        }
    }

    public void RemoveEndTimer() {
        FairyGUI.Timers.inst.Remove(CheckPostNotification);
    }

    private void CheckPostNotification(object param) {
        // Requires EndTime to be strictly past, so an EndTime equal to the time at AddEndTimer
        // posts on a later tick; removing the timer afterwards keeps it to one post.
        if (EndTime > 0 && EndTime < NTPManger.Instance.time) {
            GameLib.NotificationCenter.NotificationCenter.Default.Post("SpeedUpEndNotification", null, this, false);
            RemoveEndTimer();
        }
    }

    public ObjectConfig GetObjectData {
		get { return _objectData; }
    }

    #region 判断是否生效
    public bool IsEffectInTime(int time) {
        // Both ends are inclusive, so at time == EndTime the prop still counts as effecting.
        return StartTime <= time && time <= EndTime;
    }
    #endregion

    #region IObject的方法
    /// <summary>
    /// 检查物品是否足够
    /// </summary>
    /// <param name="cost">需求值</param>
    /// <returns>条件是否满足</returns>
    public bool CheckEnough(long cost) {
        // E.g. count 3 and cost 5 give a lack of 2, so this is false; any cost at or below count
        // gives 0.
        return GetLackCount(cost) <= 0;
    }

    /// <summary>
    /// 返回缺少的数量
    /// </summary>
    /// <param name="cost">需求值</param>
    /// <returns>缺少的数量</returns>
    public long GetLackCount(long cost) {
        // The lack is taken from count, the usable total with what recovery adds.
        return Mathl.Max(0, cost - count);
    }
    #endregion

    #region 处理更新数据
    /// <summary>
    /// 更新数据
    /// </summary>
    /// <param name="data">服务器端发送过来的数据包</param>
    public void ReloadData(Dictionary<string, object> data)
    {
        // An empty packet leaves every field and the timer as they were.
        if (DictionaryConvert.isEmpty(data))
        {
            return;
        }

        // The fields below are read back from the accumulated Data rather than from the packet
        // itself.
        DictionaryConvert.addEntriesFromDictionary(Data, data);

        Id = DictionaryConvert.intValue(Data, "id", 0);
        Count = DictionaryConvert.intValue(Data, "count", 0);
        RecoverTime = DictionaryConvert.intValue(Data, "recoverTime", 0);
        RecoverCount = DictionaryConvert.intValue(Data, "recoverCount", 0);
        StartTime = DictionaryConvert.intValue(Data, "startTime", 0);
        EndTime = DictionaryConvert.intValue(Data, "endTime", 0);
        // Config and object data are fetched again on every reload because Id may change;
        // AddEndTimer runs last so it sees the new EndTime.
        Config = DataHandler<SpeedUpPropsDataHandler>.Instance.GetCacheConfig(Id);
        _objectData = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig("speedUpProps", Id);
        AddEndTimer();
    }
    #endregion
}

//经理人影响的倍率
public class SpeedUpMantoRateData {
    /// <summary>
    /// Set by the caller before ReloadData; it finds the foreman and is posted as the notification
    /// payload.
    /// </summary>
    public int mantoId;
    public SpeedUpPropsData CowboyPropData;

    public ForemanData ForemanData {
        get; private set;
    }
    public int Rate {
        get; private set;
    }

    public int ShowRate {
        get; private set;
    }

    public void ReloadData() {
        ForemanData = DataHandler<ForemanDataHandler>.Instance.GetForemanByMantoId(mantoId);
        // With no foreman, Rate and ShowRate are reset and the change is posted.
        if (ForemanData == null) {
            Rate = 0;
            ShowRate = 0;
            GameLib.NotificationCenter.NotificationCenter.Default.Post("MantoSpeedUpRateChangedNotification", null, mantoId, false);
        } else {
            // Both values come from the cowboy prop's config by foreman grade, and GetRate and
            // GetShowRate use the active manto's PropsGrowth instead whenever that map has
            // entries.
            Rate = CowboyPropData.Config.GetRate(ForemanData.Grade);
            ShowRate = CowboyPropData.Config.GetShowRate(ForemanData.Grade);
            GameLib.NotificationCenter.NotificationCenter.Default.Post("MantoSpeedUpRateChangedNotification", null, mantoId, false);
        }
    }
}
