using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Equipment growth data handler.
/// </summary>
internal sealed class EquipmentGrowthDataHandler : ConfigHandler<EquipmentGrowthDataHandler>
{
	#region properties

	/// <summary>
	/// Gets or sets the configuration root.
	/// </summary>
	/// <value>The configuration root.</value>
	public EquipmentGrowthConfigRoot ConfigRoot { get; set; }
    public int OptionalCount { get; set; }
    /// <summary>
    /// Top grade; WeaponUpgradeInfo uses it together with max level as the point where experience
    /// stops.
    /// </summary>
    public int MaxGrade { get; set; }

	#endregion

	#region frame event

	protected override void OnInit()
	{
        isProtobuf = true;
		_configRelativeURL = "equipmentGrowth.bytes";	
	}

	protected override void OnLoadConfig(TextAsset textAsset)
	{
		base.OnLoadConfig(textAsset);
        
        ConfigRoot = EquipmentGrowthConfigRoot.Parser.ParseFrom(textAsset.bytes);
        MaxGrade = ConfigRoot.Config.GradeConfig.Count;
	}

	#endregion

	#region public methods

	/// <summary>等级上限
	/// Gets the grade max level.
	/// </summary>
	/// <returns>The grade max level.</returns>
	/// <param name="grade">Grade.</param>
	public int GetGradeMaxLevel(int grade)
	{
        // A missing grade gives a null row and throws here.
        int maxLevel = MapFieldConvert.objectValue<int, EquipmentGradeConfig>(ConfigRoot.Config.GradeConfig, grade, null).MaxLevel;
        return maxLevel;
	}

	/// <summary>
	/// Gets the upgrade grade config.
	/// </summary>
	/// <returns>The upgrade grade config.</returns>
	/// <param name="grade">Grade.</param>
	public List<ObjectKeyCount> GetUpgradeGradeConfig(int grade)
	{
        int costId = MapFieldConvert.objectValue<int, EquipmentUpgradeGradeConfig>(ConfigRoot.Config.UpgradeGradeConfig, grade, null).CostId;
        return ConfigHandler<CostDataHandler>.Instance.GetCostList(costId);
	}

	/// <summary>
	/// Gets the upgrade level config.
	/// </summary>
	/// <returns>The upgrade level config.</returns>
	/// <param name="grade">Grade.</param>
	/// <param name="level">Level.</param>
	public ObjectKeyCount GetUpgradeLevelConfig(int grade, int level)
	{
        int costId = GetUpgradeLevelConfigById(grade, level);

        return ConfigHandler<CostDataHandler>.Instance.GetFirstCost(costId);
	}

    public int GetUpgradeLevelConfigById(int grade, int level)
    {
        return MapFieldConvert.objectValue<int, EquipmentUpgradeLevelCostConfig>(
			MapFieldConvert.objectValue<int, EquipmentUpgradeLevelConfig>(ConfigRoot.Config.UpgradeLevelConfig, grade, null).
			Levels, level, null).CostId;
    }

	/// <summary>
	/// Gets the consume equip config.
	/// </summary>
	/// <returns>The consume equip config.</returns>
	/// <param name="grade">Grade.</param>
	public ObjectKeyCount GetConsumeEquipConfig(int grade)
	{
		int costId = MapFieldConvert.objectValue<int, EquipmentConsumeEquipConfig>(ConfigRoot.Config.ConsumeEquipConfig, grade, null).CostId;
        return ConfigHandler<CostDataHandler>.Instance.GetFirstCost(costId);
	}

	/// <summary>
	/// Gets the upgrade exp config.
	/// </summary>
	/// <returns>The upgrade exp config.</returns>
	/// <param name="grade">Grade.</param>
	/// <param name="level">Level.</param>
	public int GetUpgradeExpConfig(int grade, int level)
	{
        // A missing grade or level yields 0 exp needed, letting the upgrade loop level up at no
        // cost.
        var upgradeExpConfig = MapFieldConvert.objectValue<int, EquipmentUpgradeExpConfig>(ConfigRoot.Config.UpgradeExpConfig, grade, null);
        if (upgradeExpConfig == null)
            return 0;

        var levelConfig = MapFieldConvert.objectValue<int, EquipmentUpgradeExpLevelConfig>(upgradeExpConfig.Levels, level, null);
        if (levelConfig == null)
            return 0;
        return levelConfig.Exp;

	}

	/// <summary>
	/// Gets the provide exp config.
	/// </summary>
	/// <returns>The provide exp config.</returns>
	/// <param name="grade">Grade.</param>
	/// <param name="level">Level.</param>
	public int GetProvideExpConfig(int grade, int level)
	{
        // Unlike the upgrade table, a missing grade or level throws here instead of giving 0.
        return MapFieldConvert.objectValue<int, EquipmentProvideExpLevelConfig>(MapFieldConvert.objectValue<int, EquipmentProvideExpConfig>(ConfigRoot.Config.ProvideExpConfig, grade, null).Levels, level, null).Exp;
	}

   
	#endregion // public methods
}
