using System.Collections.Generic;

/// <summary>
/// The config of the membership score ("vip.json" slot 2): its slot id, the score one unit of price gives, and
/// the score each level needs ("levelScore", level 1 first). An empty config keeps the earlier
/// values.
/// </summary>
public class VipScoreConfig
{
	public Dictionary<string, object> Config { get; private set; }
	/// <summary>
	/// The membership slot id (2 for the score).
	/// </summary>
	public int VipId { get; private set; }
	public int UnitScore { get; private set; }
	public List<int> LevelScores { get; private set; }

	/// <summary>
	/// The highest level, the number of level scores.
	/// </summary>
	public int MaxLevel
	{
		get { return LevelScores.Count; }
	}

	public VipScoreConfig()
	{
		LevelScores = new List<int>();
	}

	public void ReloadConfig(Dictionary<string, object> config)
	{
		if (DictionaryConvert.isEmpty(config))
		{
			return;
		}
		Config = config;
		VipId = DictionaryConvert.intValue(config, "vipId", 0);
		UnitScore = DictionaryConvert.intValue(config, "unitScore", 0);
		LevelScores.Clear();
		List<object> levelScore = DictionaryConvert.listValue(config, "levelScore");
		if (levelScore != null)
		{
			foreach (object score in levelScore)
			{
				LevelScores.Add(ObjectConvert.toInt(score));
			}
		}
	}
}
