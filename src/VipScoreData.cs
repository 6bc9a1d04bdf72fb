using System.Collections.Generic;

/// <summary>
/// The player's membership score ("score") and the level it reaches under the config's level
/// scores; the privileges of that level come from VipDataHandler's privilege config.
/// </summary>
public class VipScoreData : VipHaveScoreData
{
	/// <summary>
	/// Privilege ids under the names some callers use.
	/// </summary>
	public static class VipPrivilegeType
	{
		public const int AdsSkipAdsLimit = PrivilegeId.PrivilegeSkipAd;
	}

	private Dictionary<string, object> _userData = new Dictionary<string, object>();

	public Dictionary<string, object> UserData
	{
		get { return _userData; }
	}

	public int VipId
	{
		get { return ConfigData.VipId; }
	}

	public int CurrentScore { get; private set; }

	/// <summary>
	/// How many level scores CurrentScore reaches; 0 below the first.
	/// </summary>
	public int Level
	{
		get
		{
			int level = 0;
			foreach (int score in ConfigData.LevelScores)
			{
				if (CurrentScore < score)
				{
					break;
				}
				level++;
			}
			return level;
		}
	}

	/// <summary>
	/// The score of the next level; 0 at the highest level.
	/// </summary>
	public int NextScore
	{
		get
		{
			int level = Level;
			return level < ConfigData.LevelScores.Count ? ConfigData.LevelScores[level] : 0;
		}
	}

	public void ReloadConfig(Dictionary<string, object> config)
	{
		ConfigData.ReloadConfig(config);
	}

	public void ReloadData(Dictionary<string, object> data)
	{
		if (DictionaryConvert.isEmpty(data))
		{
			return;
		}
		DictionaryConvert.addEntriesFromDictionary(_userData, data);
		CurrentScore = DictionaryConvert.intValue(_userData, "score", 0);
	}

	/// <summary>
	/// True when the current level holds the privilege.
	/// </summary>
	public bool getPrivilege(int privilegeId)
	{
		return getPrivilegeData(privilegeId) != null;
	}

	/// <summary>
	/// The privilege's entry for the current level, or null when the level does not hold it.
	/// </summary>
	public PrivilegeLevelConfig getPrivilegeData(int privilegeId)
	{
		List<PrivilegeLevelConfig> levels = DataHandler<VipDataHandler>.Instance.getVIPScoreLevels(Level);
		return levels.Find(x => x.PrivilegeId == privilegeId);
	}

	public PrivilegeLevelConfig getPrivilegeData(global::VipPrivilegeType privilegeType)
	{
		return getPrivilegeData((int)privilegeType);
	}
}
