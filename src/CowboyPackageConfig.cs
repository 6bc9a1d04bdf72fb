/*
 * Holds one cowboy package config and derives its current price and siphon section from live
 * player data. ReloadConfig copies scalar fields and nested maps from the config and rebuilds the
 * buy-count cost sequence. RealCostId and SectionMax then consult CowboyPackageDataHandler's
 * cached package data for this Id, and SectionMax also reads the player's VIP level.
 */
using Message.Common.Protocol;
using System.Collections.Generic;

public class CowboyPackageConfig
{
	private Dictionary<string, object> BuyCountCostIdConfig;

	private Dictionary<string, object> SiphonCountCowboyIdConfig;

	private Dictionary<string, object> VipSiphonSectionConfig;

	/// <summary>
	/// Each entry is the length of one siphon section; SectionMax sums them in order.
	/// </summary>
	private List<int> SiphonSections = new List<int>();

	private ObjectConfig _objectConfig;

	public List<BuyPackSequenceConfig> SequenceConfigs;

	public CowboyPackageConfig() {
		SequenceConfigs = new List<BuyPackSequenceConfig>();
	}

	public Dictionary<string, object> Config {
		get;
		private set;
	}

	public int Id {
		get;
		private set;
	}

	public int SiphonRewardId {
		get;
		private set;
	}

	public Dictionary<string, object> GradeWeightConfig {
		get;
		private set;
	}

	private int CostId {
		get;
		set;
	}

	/// <summary>
	/// Returns the CostId of the first sequence whose BuyCount equals the player's current buy
	/// count for this package, else the base CostId. The order follows the enumeration of
	/// BuyCountCostIdConfig.
	/// </summary>
	public int RealCostId {
		get {
			foreach (BuyPackSequenceConfig sequenceConfig in SequenceConfigs) {
				if (sequenceConfig.BuyCount == DataHandler<CowboyPackageDataHandler>.Instance.GetCacheData(Id).BuyCount) {
					return sequenceConfig.CostId;
				}
			}
			return CostId;
		}
	}

	public int MaxGrade {
		get {
			int maxGrade = 0;
			foreach (KeyValuePair<string, object> pair in GradeWeightConfig) {
				int grade = ObjectConvert.toInt(pair.Key);
				if (grade > maxGrade) {
					maxGrade = grade;
				}
			}
			return maxGrade;
		}
	}

	public int MinGrade {
		get {
			// Starts at int.MaxValue, so an empty GradeWeightConfig yields int.MaxValue here,
			// while MaxGrade yields 0.
			int minGrade = int.MaxValue;
			foreach (KeyValuePair<string, object> pair in GradeWeightConfig) {
				int grade = ObjectConvert.toInt(pair.Key);
				if (grade < minGrade) {
					minGrade = grade;
				}
			}
			return minGrade;
		}
	}

	public int SectionMax {
		get {
			if (!ObjectConvert.isNull(SiphonSections) && !ObjectConvert.isNull(VipSiphonSectionConfig)) {
				int maxCount = 0;
				CowboyPackageData packageData = DataHandler<CowboyPackageDataHandler>.Instance.GetCacheData(Id);
				// Walks cumulative section totals. With sections 10 and 20 and a siphon count of
				// 15, it returns 20, since 15 is below 10+20 but not below 10.
				foreach (int section in SiphonSections) {
					maxCount += section;
					if (packageData.SiphonCount < maxCount) {
						return section;
					}
				}
				// Once the count passes every section, the size comes from the vipSiphonSection
				// entry keyed by the string form of the VIP level. With no matching key the result
				// is 0.
				int userLevel = DataHandler<VipDataHandler>.Instance.GetVipScoreData().Level;
				foreach (KeyValuePair<string, object> pair in VipSiphonSectionConfig) {
					string userLevelText = ObjectConvert.toString(userLevel);
					if (userLevelText == pair.Key) {
						Dictionary<string, object> config = ObjectConvert.toDictionary(pair.Value);
						return DictionaryConvert.intValue(config, "vipSiphonSection");
					}
				}
			}
			return 0;
		}
	}

	public ObjectConfig GetObjectData {
		get {
			return _objectConfig;
		}
	}

	/// <summary>
	/// SequenceConfigs is cleared and rebuilt from the config on each call.
	/// </summary>
	public void ReloadConfig(Dictionary<string, object> config) {
		if (DictionaryConvert.isEmpty(config)) {
			return;
		}
		Config = config;
		Id = DictionaryConvert.intValue(Config, "id");
		CostId = DictionaryConvert.intValue(Config, "costId");
		SiphonRewardId = DictionaryConvert.intValue(Config, "siphonRewardId");
		List<object> sections = DictionaryConvert.listValue(Config, "siphonSections");
		// If siphonSections is absent, the previous sections are kept, unlike SequenceConfigs,
		// which is cleared regardless.
		if (!ObjectConvert.isNull(sections)) {
			SiphonSections.Clear();
			foreach (object tmpSection in sections) {
				int section = ObjectConvert.toInt(tmpSection);
				SiphonSections.Add(section);
			}
		}
		GradeWeightConfig = DictionaryConvert.dictionaryValue(Config, "gradeWeightConfig");
		BuyCountCostIdConfig = DictionaryConvert.dictionaryValue(Config, "buyCountCostIdConfig");
		VipSiphonSectionConfig = DictionaryConvert.dictionaryValue(Config, "vipSiphonSectionConfig");
		SequenceConfigs.Clear();
		if (BuyCountCostIdConfig != null) {
			foreach (KeyValuePair<string, object> item in BuyCountCostIdConfig) {
				Dictionary<string, object> sequenceData = ObjectConvert.toDictionary(item.Value);
				BuyPackSequenceConfig sequenceConfig = new BuyPackSequenceConfig(sequenceData);
				SequenceConfigs.Add(sequenceConfig);
			}
		}
		SiphonCountCowboyIdConfig = DictionaryConvert.dictionaryValue(Config, "siphonCountCowboyIdConfig");
		_objectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig("cowboyPackage", Id);
	}
}
