/*
 * Keeps the client-side state of one alliance, built from server dictionaries, and answers role
 * and permission questions about its users. ReloadData merges a payload into Data, hands the role
 * and activity parts to AllianceRoleData and AllianceActivityData, copies scalar fields and member
 * ids out of Data, and then rebuilds the application list. Permission checks resolve a user's role
 * from RoleData, turn it into an AllianceAuthority value through the shared AllianceConfig, and
 * AND it with the value for the requested action. Data and _application stay null until ReloadData
 * runs with a non-empty payload, so methods that touch them need that call first.
 */
using UnityEngine;
using System.Collections.Generic;

public class AllianceData
{
    /// <summary>
    /// Raw applications, keyed by the applicant's user id as a string. _applicationList holds the
    /// parsed subset, keyed by the integer form of those keys.
    /// </summary>
    private Dictionary<string, object> _application;

    public List<int> AllUserIds = new List<int>();
    private Dictionary<int, AllianceApplicationData> _applicationList = new Dictionary<int, AllianceApplicationData>();
    public Dictionary<string, object> Data;
    public AllianceActivityData ActivityData = new AllianceActivityData();
    public AllianceRoleData RoleData = new AllianceRoleData();
    public Dictionary<string, object> Activity;

    public int AllianceId;
    public string Name;
    public string Desc;
    public AllianceJoinType JoinType;
    public int MinLevel;
    public int LastMemberLoginTime;
    public int CreateTime;
    public int TotalContribution;
    public int SymbolIconId;
    public int Status;

    /// <summary>
    /// True only when the effective flag is nonzero and the alliance id is positive. Every role
    /// check below returns false otherwise.
    /// </summary>
    public bool IsValid { get { if (Status == 0) { return false; } return AllianceId > 0; } }

    public AllianceData()
    {

    }

    /// <summary>
    /// A payload that DictionaryConvert.isEmpty reports as empty is ignored. The first payload
    /// becomes Data itself, so the caller's dictionary is kept and later changed in place. Later
    /// payloads are merged into it with addEntriesFromDictionary.
    /// </summary>
    public void ReloadData(Dictionary<string, object> data)
    {
        if (false == DictionaryConvert.isEmpty(data))
        {
            Dictionary<string, object> roleData = DictionaryConvert.dictionaryValue(data, "role");
            if (false == DictionaryConvert.isEmpty(roleData))
            {
                RoleData.ReloadData(roleData);
                // Replaces the raw role entry with the dictionary RoleData now holds, so Data and
                // RoleData refer to the same role tree.
                data["role"] = RoleData.Data;
            }
            // This local shadows the ActivityData field, which is why the field is reached through
            // this.
            Dictionary<string, object> ActivityData = DictionaryConvert.dictionaryValue(data, "activity");
            if (false == DictionaryConvert.isEmpty(ActivityData))
            {
                this.ActivityData.ReloadData(ActivityData);
                data["activity"] = this.ActivityData.Data;
            }

            //Data

            if (null == Data)
            {
                Data = data;
            }
            else
            {
                DictionaryConvert.addEntriesFromDictionary(Data, data);
            }

            // Fields are read from Data, the combined dictionary, rather than from the new payload
            // alone.
            AllianceId = DictionaryConvert.intValue(Data, "allianceId");
            Name = DictionaryConvert.stringValue(Data, "name");
            Desc = DictionaryConvert.stringValue(Data, "desc");
            JoinType = (AllianceJoinType)DictionaryConvert.intValue(Data, "joinType");
            MinLevel = DictionaryConvert.intValue(Data, "minLevel");
            LastMemberLoginTime = DictionaryConvert.intValue(Data, "lastMemberLoginTime");
            CreateTime = DictionaryConvert.intValue(Data, "createTime");
            TotalContribution = DictionaryConvert.intValue(Data, "totalContribution");
            SymbolIconId = DictionaryConvert.intValue(Data, "symbol");
            Status = DictionaryConvert.intValue(Data, "effective");
            //AllUserId
            {
                // The id list is rebuilt from scratch on each reload, so ids missing from
                // allUserId are dropped.
                AllUserIds.Clear();
                List<object> ids = DictionaryConvert.listValue(Data, "allUserId");
                foreach (object Id in ids)
                {
                    AllUserIds.Add(ObjectConvert.toInt(Id));
                }
            }

            //Application 申请者列表

            _application = DictionaryConvert.dictionaryValue(Data, "application");
            // A missing or empty application entry is replaced by a fresh dictionary, so the
            // application methods can use _application without a null check.
            if (DictionaryConvert.isEmpty(_application))
            {
                _application = new Dictionary<string, object>();
            }
            ReloadApplicationList();
        }
    }

    /// <summary>
    /// Rebuilds the parsed list from _application, keeping only applicants whose PlayerData
    /// UserDataHandler already returns. The others stay in _application and still count for
    /// CheckInApplication. They are left out of the list until their player data is present and
    /// this method runs again.
    /// </summary>
    public void ReloadApplicationList()
    {
        _applicationList.Clear();
        foreach (KeyValuePair<string, object> kv in _application)
        {
            Dictionary<string, object> info = ObjectConvert.toDictionary(kv.Value);
            int userId = DictionaryConvert.intValue(info, "userId");

            PlayerData playerData = DataHandler<UserDataHandler>.Instance.GetPlayerData(userId);
            if (null != playerData)
            {
                AllianceApplicationData allianceApplicationData = new AllianceApplicationData();
                allianceApplicationData.ReloadData(info);
                _applicationList[ObjectConvert.toInt(kv.Key)] = allianceApplicationData;
            }

        }


    }

    public List<AllianceApplicationData> getAllianceApplicationDatas()
    {
        // Sorts by ApplyTime, largest first, by negating the comparison: times 100, 300, 200 come
        // out as 300, 200, 100.
        List<AllianceApplicationData> list = DictionaryConvert.getValuesList(_applicationList);
        list.Sort((AllianceApplicationData x, AllianceApplicationData y) => { return -(x.ApplyTime.CompareTo(y.ApplyTime)); });

        return list;

    }

    /// <summary>
    /// Requires Data to be set. Clears Data in place, the role lists and the application list, and
    /// zeroes AllianceId so IsValid turns false. Name, the other scalar fields, AllUserIds and
    /// _application keep their values.
    /// </summary>
    public void ClearData()
    {
        Data.Clear();
        RoleData.ClearData();
        _applicationList.Clear();
        ActivityData.ClearData();
        AllianceId = 0;
    }

    /// <summary>
    /// Removes the target's application first. On accept with a new alliance payload, the whole
    /// state is reloaded, which rebuilds the application list from that payload, and the new
    /// member's player info is requested. Otherwise only the list is rebuilt from the trimmed
    /// dictionary.
    /// </summary>
    public void HandlerApplication(Dictionary<string, object> allianceInfo, AllianceConfirmType confirm, int targetUserId)
    {
        _application.Remove(ObjectConvert.toString(targetUserId));

        if (confirm == AllianceConfirmType.Accept && null != allianceInfo)
        {
            ReloadData(allianceInfo);

            DataHandler<UserDataHandler>.Instance.getPlayerInfo(targetUserId, true);
        }
        else
        {
            ReloadApplicationList();
        }

    }

    public void GetAllUserIdSummary(GameHTTP.ActivityIndicatorType type = GameHTTP.ActivityIndicatorType.Always)
    {
        DataHandler<UserDataHandler>.Instance.WebSummary(AllUserIds, type);
    }

    public void GetApplicationIdSummary(GameHTTP.ActivityIndicatorType type = GameHTTP.ActivityIndicatorType.Always)
    {
        List<string> userIds = DictionaryConvert.getKeysList(_application);
        List<int> users = new List<int>();
        foreach (string id in userIds)
        {
            users.Add(ObjectConvert.toInt(id));
        }
        DataHandler<UserDataHandler>.Instance.WebSummary(users, type);
    }

    #region
    public bool isLeader(int userId)
    {
        if (!IsValid)
        {
            return false;
        }

        return RoleData.LeaderData.UserId == userId;
    }
    public bool isCoLeader(int userId)
    {
        if (!IsValid)
        {
            return false;
        }

        return RoleData.CoLeaderList.ContainsKey(userId);
    }
    public bool isMayor(int userId)
    {
        if (!IsValid)
        {
            return false;
        }

        return RoleData.MayorList.ContainsKey(userId);
    }

    /// <summary>
    /// True only for plain members. A user who holds the leader, co-leader or mayor role returns
    /// false, even though they are in AllUserIds.
    /// </summary>
    public bool isMember(int userId)
    {
        if (!IsValid)
        {
            return false;
        }

        bool Leader = isLeader(userId);
        bool CoLeader = isCoLeader(userId);
        bool Mayor = isMayor(userId);

        if (Leader || CoLeader || Mayor)
        {
            return false;
        }

        int index = AllUserIds.FindIndex(x => { return x == userId; });
        return index != IC.NotFound;

    }
    #endregion

    /// <summary>
    /// Membership in any role is decided by AllUserIds alone, not by RoleData.
    /// </summary>
    public bool checkInAlliance(int userId)
    {
        if (!IsValid)
        {
            return false;
        }

        int index = AllUserIds.FindIndex(x => { return x == userId; });
        return index != IC.NotFound;

    }

    /// <summary>
    /// Treats both values as bit masks. A role value 0b0110 against a required 0b0010 shares a bit
    /// and passes, while 0b0100 against 0b0010 does not.
    /// </summary>
    public bool isHadAuthority(AllianceAuthority authority1, AllianceAuthority authority2)
    {

        return (authority1 & authority2) != 0;

    }

    /// <summary>
    /// Three conditions must hold: the user is in AllUserIds, the key resolves to something other
    /// than UnknownType, and the user's role value shares a bit with the required one.
    /// </summary>
    public bool checkAuthority(string authorityKey, int userId)
    {
        bool inAlliance = checkInAlliance(userId);
        if (false == inAlliance)
        {
            return false;
        }
        AllianceAuthority authorityId = DataHandler<AllianceDataHandler>.Instance.AllianceConfigData.GetAuthorityId(authorityKey);

        if (authorityId == AllianceAuthority.UnknownType)
        {
            return false;
        }

        AllianceAuthority authority = this.getUserRoleAuthority(userId);
        return isHadAuthority(authority, authorityId);
    }

    /// <summary>
    /// Applies only to the current user, and only to a leader, co-leader or mayor; plain members
    /// get 0. The result is the stored send time minus the synchronized clock, clamped at 0.
    /// SendMailTime 1000 at time 940 gives 60, and at time 1200 gives 0.
    /// </summary>
    public int getAllianceSendMailTime()
    {

        int userId = DataHandler<UserDataHandler>.Instance.GameUserData.userId;
        AllianceRoleInstanceData roleInstanceData = null;
        if (isLeader(userId))
        {
            roleInstanceData = RoleData.LeaderData;
        }
        else if (isCoLeader(userId))
        {
            roleInstanceData = DictionaryConvert.objectValue(RoleData.CoLeaderList, userId, null);

        }
        else if (isMayor(userId))
        {
            roleInstanceData = DictionaryConvert.objectValue(RoleData.MayorList, userId, null);
        }
        else
        {
            return 0;
        }
        return Mathf.Max(0, roleInstanceData.SendMailTime - NTPManger.Instance.time);
    }

    public bool CheckInApplication(int userId)
    {
        return _application.ContainsKey(ObjectConvert.toString(userId));
    }

    /// <summary>
    /// Roles are checked in the order leader, co-leader, mayor, so the highest one wins. A user
    /// with none of them gets the member value, and that includes users outside the alliance and
    /// any user while IsValid is false.
    /// </summary>
    public AllianceAuthority getUserRoleAuthority(int userId)
    {
        bool Leader = isLeader(userId);
        bool CoLeader = isCoLeader(userId);
        bool Mayor = isMayor(userId);
        AllianceConfig allianceConfig = DataHandler<AllianceDataHandler>.Instance.AllianceConfigData;
        AllianceAuthority authority =  allianceConfig.GetAuthority("member");
        if (Leader)
        {
            authority = allianceConfig.GetAuthority("leader");
        }
        else if (CoLeader)
        {
            authority = allianceConfig.GetAuthority("coLeader");
        }
        else if (Mayor)
        {
            authority = allianceConfig.GetAuthority("mayor");
        } 

        return authority;
    }

    /// <summary>
    /// Uses the same precedence as getUserRoleAuthority, and returns the role key strings that the
    /// checks below compare against.
    /// </summary>
    public string getUserRoleName(int userId)
    {
        bool Leader = isLeader(userId);
        bool CoLeader = isCoLeader(userId);
        bool Mayor = isMayor(userId);
        string authority = "member";
        if (Leader)
        {
            authority = "leader";
        }
        else if (CoLeader)
        {
            authority = "coLeader";
        } 
        else if (Mayor)
        {
            authority = "mayor";
        }
        return authority;
    }

    /// <summary>
    /// The required permission depends on the target's role: a member needs kickMember, a mayor
    /// needs kickMayer and a co-leader needs kickCoLeader. A leader target always gives false. The
    /// value tested is that of userId, the acting user.
    /// </summary>
    public bool hadKickAuthority(int userId, int targetUserId)
    {
        bool inAlliance = checkInAlliance(targetUserId);
        if(false == inAlliance)
        {
            return false;
        }
        string targetRoleName = getUserRoleName(targetUserId);
        string authority = string.Empty;
        if (targetRoleName == "member")
        {
            authority = "kickMember";
        }
        else if (targetRoleName == "mayor")
        {
            authority = "kickMayer";
        }
        else if (targetRoleName == "coLeader")
        {
            authority = "kickCoLeader";
        }
        else
        {
            return false;
        }

        return checkAuthority(authority, userId);
    }

    public bool hadModifySettingAuthority(int userId)
    {
        return checkAuthority("settings", userId);
    }

    public bool hadStartTradeAuthority(int userId)
    {
        return checkAuthority("startTrade", userId);
    }

    public bool hadSendEmailAuthority(int userId)
    {
        return checkAuthority("email", userId);
    }

    /// <summary>
    /// Each target role maps to the permission for moving it one step up: member to mayor, mayor to
    /// co-leader, and co-leader to leader. A leader target gives false.
    /// </summary>
    public bool hadPromoteAuthority(int userId,int targetUserId)
    {
        bool inAlliance = checkInAlliance(targetUserId);
        if (false == inAlliance)
        {
            return false;
        }
        string targetRoleName = getUserRoleName(targetUserId);
        string authority = string.Empty;
        if (targetRoleName == "member")
        {
            authority = "promoteToMayor";
        }
        else if (targetRoleName == "mayor")
        {
            authority = "promoteToCoLeader";
        }
        else if (targetRoleName == "coLeader")
        {
            authority = "promoteToLeader";
        }
        else
        {
            return false;
        }
        return checkAuthority(authority, userId);
    }

    /// <summary>
    /// Only mayor and co-leader targets can be demoted, one step down each. Leader and plain member
    /// targets give false.
    /// </summary>
    public bool hadDemoteAuthority(int userId, int targetUserId)
    {
        bool inAlliance = checkInAlliance(targetUserId);
        if (false == inAlliance)
        {
            return false;
        }
        string targetRoleName = getUserRoleName(targetUserId);
        string authority = string.Empty;
        if (targetRoleName == "leader")
        {
            return false;
        }
        else if (targetRoleName == "mayor")
        {
            authority = "demoteToMember";
        }
        else if (targetRoleName == "coLeader")
        {
            authority = "demoteToMayor";
        }
        else 
        {
            return false;
        }
        return checkAuthority(authority, userId); 
    }

    public bool hadProcessApplicationAuthority(int userId)
    {
        return checkAuthority("processApplication", userId);
    }
}
