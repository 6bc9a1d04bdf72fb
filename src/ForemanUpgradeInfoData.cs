/*
 * Holds one upgrade result read from a server dictionary: level, tier, grade, experience, combat
 * attributes and ore speed. The dictionary is replaced, not merged, so earlier keys do not survive
 * a reload. Empty input keeps the previous values.
 */
using System.Collections.Generic;

public class ForemanUpgradeInfoData
{
	public Dictionary<string, object> Data = new Dictionary<string, object>();

	public int Level { get; private set; }

	public int CurExp { get; private set; }

	public int Grade { get; private set; }

	public int AddExp { get; private set; }

	public int Damage { get; private set; }

	public int Health { get; private set; }

	public int BulletCount { get; private set; }

	public float FillTime { get; private set; }

	public int Tier { get; private set; }

	public float OreSpeedRate { get; private set; }

	public void ReloadData(Dictionary<string, object> infoData)
	{
		if (DictionaryConvert.isEmpty(infoData))
		{
			return;
		}
		this.Data = infoData;
		this.Level = DictionaryConvert.intValue(this.Data, "level", 0);
		this.CurExp = DictionaryConvert.intValue(this.Data, "curExp", 0);
		this.Grade = DictionaryConvert.intValue(this.Data, "grade", 0);
		this.AddExp = DictionaryConvert.intValue(this.Data, "addExp", 0);
		this.Damage = DictionaryConvert.intValue(this.Data, "damage", 0);
		this.Health = DictionaryConvert.intValue(this.Data, "health", 0);
		this.BulletCount = DictionaryConvert.intValue(this.Data, "bulletCount", 0);
		// fillTime is read through intValue and then widened, so FillTime only carries a
		// whole-number value.
		this.FillTime = (float)DictionaryConvert.intValue(this.Data, "fillTime", 0);
		this.Tier = DictionaryConvert.intValue(this.Data, "tier", 0);
		this.OreSpeedRate = DictionaryConvert.floatValue(this.Data, "oreSpeedRate", 0f);
	}
}
