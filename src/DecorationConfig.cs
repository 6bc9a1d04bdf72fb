using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One decoration of "decoration.json": what it costs, where it is sold and how much it speeds up
/// the mine it hangs in (OreSpeedRate, a factor: 1.2 shows as "20%"). GiftPackId and ProductId are
/// set by DecorationDataHandler for decorations sold through a gift pack. An empty config keeps
/// the earlier values.
/// </summary>
public class DecorationConfig
{
	public Dictionary<string, object> Config { get; private set; }

	public int Id { get; private set; }
	public string Name { get; private set; }
	public int Status { get; private set; }
	public int CostId { get; private set; }
	public int BuyLimit { get; private set; }
	public int UnlockLevel { get; private set; }
	public float OreSpeedRate { get; private set; }
	public bool HasEft { get; private set; }
	public bool IsShowInShop { get; private set; }
	public string BackGroundUrl { get; private set; }

	public int GiftPackId { get; set; }
	public int ProductId { get; set; }

	/// <summary>
	/// The first cost of CostId, looked up on each read.
	/// </summary>
	public ObjectKeyCount CostConfig
	{
		get { return ConfigHandler<CostDataHandler>.Instance.GetFirstCost(CostId); }
	}

	/// <summary>
	/// True when the decoration is paid in dollars.
	/// </summary>
	public bool IsCostDollar
	{
		get
		{
			ObjectKeyCount cost = CostId == 0 ? null : CostConfig;
			return cost != null && cost.Key == ShopProductType.dollar;
		}
	}

	/// <summary>
	/// The speed-up as shown, in percent of the mine's speed.
	/// </summary>
	public string ShowSpeedupRate
	{
		get { return Mathf.RoundToInt((OreSpeedRate - 1f) * 100f) + "%"; }
	}

	/// <summary>
	/// The decoration's object (title and icon).
	/// </summary>
	public ObjectConfig GetObjectData
	{
		get { return ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(ObjectDataHandler.ObjectTypeDecoration, Id); }
	}

	public void ReloadConfig(Dictionary<string, object> config)
	{
		if (DictionaryConvert.isEmpty(config))
		{
			return;
		}
		Config = config;
		Id = DictionaryConvert.intValue(config, "id", 0);
		Name = DictionaryConvert.stringValue(config, "name", null);
		Status = DictionaryConvert.intValue(config, "status", 0);
		CostId = DictionaryConvert.intValue(config, "costId", 0);
		BuyLimit = DictionaryConvert.intValue(config, "buyLimit", 0);
		UnlockLevel = DictionaryConvert.intValue(config, "unlockLevel", 0);
		OreSpeedRate = DictionaryConvert.floatValue(config, "oreSpeedRate", 1f);
		HasEft = DictionaryConvert.boolValue(config, "hasEft", false);
		IsShowInShop = DictionaryConvert.boolValue(config, "isShowInShop", false);
		BackGroundUrl = DictionaryConvert.stringValue(config, "backGroundUrl", null);
		ProductId = DictionaryConvert.intValue(config, "productId", ProductId);
	}
}
