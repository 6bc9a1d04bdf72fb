/*
 * Display text for each alliance join policy, and the role keys in rank order.
 */
using System.Collections.Generic;

public enum AllianceJoinType
{
    Join = 0,
    /// <summary>
    /// FreedomJoin shares the value 0 with Join, so it finds the same "Can join" entry in DescDic.
    /// </summary>
    FreedomJoin = Join,
    AuditJoin = 1,
    ProhibitJoin = 2,
}

public struct AllianceCommon
{
    public static Dictionary<AllianceJoinType, string> DescDic = new Dictionary<AllianceJoinType, string> {
        { AllianceJoinType.Join,"Can join"},
        { AllianceJoinType.AuditJoin,"Need approval"},
        { AllianceJoinType.ProhibitJoin,"Can't join"}
    };
    /// <summary>
    /// Ordered from lowest to highest rank, so a role's index works as its rank: member 0, leader
    /// 3.
    /// </summary>
    public static string[] JobDic = new string[] {
        AllianceAuthorityKey.AuthorityKeyMember,
        AllianceAuthorityKey.AuthorityKeyMayor,
        AllianceAuthorityKey.AuthorityKeyCoLeader,
        AllianceAuthorityKey.AuthorityKeyLeader };


}
