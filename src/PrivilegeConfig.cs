using System.Collections.Generic;

/// <summary>
/// One membership privilege of "vip.json" ("privilegeConfig"): its id, and what it gives from each
/// membership level on ("levels"), kept in ascending level order. A level entry without a title
/// takes the privilege's.
/// </summary>
public class PrivilegeConfig
{
	public Dictionary<string, object> Config { get; private set; }
	public int Id { get; private set; }
	public string Title { get; private set; }
	public List<PrivilegeLevelConfig> LevelConfigList { get; private set; }

	public PrivilegeConfig()
	{
		LevelConfigList = new List<PrivilegeLevelConfig>();
	}

	public void ReloadConfig(Dictionary<string, object> config)
	{
		if (DictionaryConvert.isEmpty(config))
		{
			return;
		}
		Config = config;
		Id = DictionaryConvert.intValue(config, "id", 0);
		Title = DictionaryConvert.stringValue(config, "title", null);
		LevelConfigList.Clear();
		List<object> levels = DictionaryConvert.listValue(config, "levels");
		if (levels != null)
		{
			foreach (object level in levels)
			{
				PrivilegeLevelConfig levelConfig = new PrivilegeLevelConfig();
				levelConfig.Title = Title;
				levelConfig.ReloadConfig(Id, ObjectConvert.toDictionary(level));
				LevelConfigList.Add(levelConfig);
			}
		}
		LevelConfigList.Sort((x, y) => x.VipLevel.CompareTo(y.VipLevel));
	}

	/// <summary>
	/// Titles are localization keys, translated where they are shown, so a language change leaves
	/// nothing to redo here.
	/// </summary>
	public void ChangeLanguage()
	{
	}
}
