/*
 * Keeps a user's invite state in one dictionary that builds up across server updates. Each
 * non-empty update is merged in, the invite count and reward flag are re-read from the merged
 * data, and UserInviteNotification.DataReload is posted.
 */
using System.Collections.Generic;
using GameLib.DataCache;
using GameLib.MemoryCache;
using GameLib.NotificationCenter;

/// <summary>
/// 用推邀请事件通知
/// </summary>
public class UserInviteNotification
{
	public const string DataReload = "UserInviteDataReload";
}

/// <summary>
/// 用户数据配置
/// </summary>
sealed class UserInviteDataHandler: DataHandler<UserInviteDataHandler>
{
	#region Data Fields

    /// <summary>
    /// 邀请人数
    /// </summary>
    public int inviteCount { get; private set; }

    /// <summary>
    /// 是否获得邀请奖励
    /// </summary>
    public bool getInviteReward { get; private set; }

    /// <summary>
    /// 邀请人状态值
    /// </summary>
    private Dictionary<string, object> _userInviteData = new Dictionary<string, object>();
	
	#endregion

	protected override void OnInit()
	{
	}
	
	public override void CleanCacheData()
	{
		// Only the merged dictionary is cleared; inviteCount and getInviteReward keep their values
		// until the next update.
		_userInviteData.Clear();
	}

    public void UpdateUserData(Dictionary<string, object> dict)
	{
		if (DictionaryConvert.isEmpty(dict))
			return;
		
		// Merging instead of replacing means keys missing from a partial update keep their earlier
		// values.
		DictionaryConvert.addEntriesFromDictionary(_userInviteData, dict);
		
        inviteCount = DictionaryConvert.intValue(_userInviteData, "inviteCount");
        getInviteReward = DictionaryConvert.boolValue(_userInviteData, "getInviteReward");
		
        NotificationCenter.Default.Post(UserInviteNotification.DataReload);
	}
	
	public override void SetCacheData(object userData)
	{
		Dictionary<string, object> changeDict = ObjectConvert.toDictionary(userData);
        UpdateUserData(changeDict);
	}
}
