/*
 * Holds the notification names that ChallengeDataHandler posts and the string values that identify
 * challenge types.
 */
using System.Collections.Generic;
using JsonType = System.Collections.Generic.Dictionary<string, object>;
using IC = System.Int32;

public class ChallengeNotification
{
    /// <summary>
    /// These values equal the literal strings ChallengeDataHandler posts, so changing one here
    /// alone breaks the link.
    /// </summary>
    public const string DataReload = "ChallengeDataReload";
    public const string GetRewardResult = "ChallengeGetRewardResult";
    public const string HasNewRewardResult = "ChallengeHasNewRewardResult";
}

/// <summary>
/// UpgradeVIPLevel equals the type string ChallengeDataHandler searches for when it picks the VIP
/// group.
/// </summary>
public class ChallengeType
{
    /** 升级vip等级 */
    public const string UpgradeVIPLevel = "upgradeVIPLevel";
    /** 累计采矿 */
    public const string CollectOreCount = "collectOreCount";
    /** 增加联赛等级 */
    public const string PromoteLeague = "promoteLeague";
    /** 装备最高建造等级 */
    public const string EquipmentGradeMaxLevel = "equipmentGradeMaxLevel";
    /** 升至特定等级（NSN）的矿长数量 */
    public const string ForemanGradeMaxLevelCount = "foremanGradeMaxLevelCount";
    /** 矿长达到等级（NSN）的数量 */
    public const string ForemanGradeCount = "foremanGradeCount";
    /** 矿长达到等级（JSJ）和（TJ）的数量 */
    public const string ForemanGradeAndLevelCount = "foremanGradeAndLevelCount";
    /** 通过剧情XX章节的XX关卡 */
    public const string PassChapterAndStage = "passChapterAndStage";
}
