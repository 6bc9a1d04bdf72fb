using System.Collections.Generic;
using Xunit;

/// <summary>
/// The rules of the game's own enums and keys that the battle rests on: an equipment skill read
/// from its config finds its battle class by name, and the end conditions the data sets under one
/// name are the ones the battle skill tests under another.
/// </summary>
public class GameTypesTests
{
    [Fact]
    public void EquipmentSkillConfigFindsItsBattleClassAndEndConditions()
    {
        var data = new EquipmentSkillData(new Dictionary<string, object> {
            { "name", "partCrit" }, { "shoot", 3 }, { "count", 1 } });

        Assert.Equal(EquipmentSkillType.PartCrit, data.Type);
        Assert.True(data.IsWeaponSkill());
        Assert.Equal(typeof(Battle.PartCritEquipmentSkill), DataUtils.getType("Battle." + data.ClassName));
        // Set as Count by the data, read as ShootCount by Battle.EquipmentSkill.
        Assert.True(data.checkOverTypeStatus(BattleSkillOverType.ShootCount));
        Assert.False(data.checkOverTypeStatus(BattleSkillOverType.Duration));
    }

    [Fact]
    public void EquipmentSkillWithDurationEndsOnTimeOnly()
    {
        var data = new EquipmentSkillData(new Dictionary<string, object> {
            { "name", "cure" }, { "duration", 2.5 } });

        Assert.Equal(EquipmentSkillType.Cure, data.Type);
        Assert.False(data.IsWeaponSkill());
        Assert.Equal(typeof(Battle.CureEquipmentSkill), DataUtils.getType("Battle." + data.ClassName));
        Assert.True(data.checkOverTypeStatus(BattleSkillOverType.Duration));
        Assert.False(data.checkOverTypeStatus(BattleSkillOverType.ShootCount));
    }
}
