/*
 * Reads one buy-count and cost-id pair from a config dictionary when constructed.
 * CowboyPackageConfig.RealCostId compares BuyCount with the player's purchases to choose CostId.
 */
using Message.Common.Protocol;
using System.Collections.Generic;

public class BuyPackSequenceConfig
{
	public BuyPackSequenceConfig(Dictionary<string, object> config) {
		BuyCount = DictionaryConvert.intValue(config, "buyCount");
		CostId = DictionaryConvert.intValue(config, "costId");
	}

	public int BuyCount {
		get;
		private set;
	}

	public int CostId {
		get;
		private set;
	}
}
