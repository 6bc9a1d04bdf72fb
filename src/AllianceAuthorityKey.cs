/// <summary>
/// String keys for alliance roles and for the actions a role may be granted. The four AuthorityKey
/// values are the role names that AllianceCommon.JobDic orders from member to leader, and the
/// AuthorityIds values name single permissions. They are plain constants, so any string compared
/// with them must match exactly, including case.
/// </summary>
public class AllianceAuthorityKey
{
    public const string AuthorityKeyLeader = "leader";
    public const string AuthorityKeyCoLeader = "coLeader";
    public const string AuthorityKeyMayor = "mayor";
    public const string AuthorityKeyMember = "member";

    public const string AuthorityIdsSettings = "settings";
    public const string AuthorityIdsEmail = "email";
    public const string AuthorityIdsPromoteToLeader = "promoteToLeader";
    public const string AuthorityIdsPromoteToCoLeader = "promoteToCoLeader";
    public const string AuthorityIdsDemoteToMayor = "demoteToMayor";
    public const string AuthorityIdsPromoteToMayor = "promoteToMayor";
    public const string AuthorityIdsDemoteToMember = "demoteToMember";
    public const string AuthorityIdsKickCoLeader = "kickCoLeader";
    public const string AuthorityIdsKickMayer = "kickMayer";
    public const string AuthorityIdsKickMember = "kickMember";
    public const string AuthorityIdsProcessApplication = "processApplication";
    public const string AuthorityIdsViewApplication = "viewApplication";
    public const string AuthorityIdsChat = "chat";
    public const string AuthorityIdsStartTrade = "startTrade";

}
