/*
 * Holds a player's profile from server dictionaries, merged into `_data` and re-read into typed
 * properties by `ReloadData`. When the instance is the local user (`isMySelf`), several getters
 * (name, VIP level, cup, alliance fields) read live values from their data handlers, and the
 * values cached here are used only for other players. `ReloadData` also rebuilds `ShowBattleTeam`,
 * which annotates each team member with config, equipment, skills and computed power and sums the
 * total into `Power`. `outdated` compares the last reload time with network time so that callers
 * know when to refresh.
 */
using System.Collections.Generic;
//玩家的数据，初始化时调用此方法
public class PlayerData : IReloadData
{
    public const string DefaultAvatarId = "1";
    /// <summary>
    /// Refresh interval compared with `NTPManger.Instance.time` in `outdated`.
    /// </summary>
    public const int PlayOutDatedInterval = 180;
    public Dictionary<string, object> Data{ get { return _data; } }
    /// <summary>
    /// Cumulative store that every reload merges into; keys are never removed.
    /// </summary>
    protected Dictionary<string, object> _data = new Dictionary<string, object>();
    public int userId { get; protected set; }
    public int userLevel { get; protected set; }
    /// <summary>
    /// Looks up the level config entry keyed by `userLevel` as a string. `levelTips` and `tipRange`
    /// read other fields from the same entry.
    /// </summary>
    public int npcLevel
    {
        get
        {
            var levelConfig = DataHandler<UserDataHandler>.Instance.GetUserLevelConfig();
            var level = DictionaryConvert.intValue( DictionaryConvert.dictionaryValue( levelConfig, ObjectConvert.toString( userLevel ) ), "npcLevel" );
            return level;
        }
    }
    public string levelTips
    {
        get
        {
            var levelConfig = DataHandler<UserDataHandler>.Instance.GetUserLevelConfig();
            string levelTips = DictionaryConvert.stringValue( DictionaryConvert.dictionaryValue( levelConfig, ObjectConvert.toString( userLevel ) ), "levelTips" );
            return levelTips;
        }
    }
    public string tipRange
    {
        get
        {
            var levelConfig = DataHandler<UserDataHandler>.Instance.GetUserLevelConfig();
            var rangeStr = DictionaryConvert.stringValue( DictionaryConvert.dictionaryValue( levelConfig, ObjectConvert.toString( userLevel ) ), "tipRange" );
            return rangeStr;
        } 
    }

    /// <summary>
    /// Used only for other players, since the getter returns the handler's `name` for the local
    /// user.
    /// </summary>
    private string _userName;
    public string userName
    {
        get
        {
            if( isMySelf )
            {
                return DataHandler<UserDataHandler>.Instance.GetUserDataString( "name" );
            }
            return _userName;
        }
        protected set
        {
            _userName = value;
        }
    }
    public string avatar { get; protected set; }
    public int lastLoginTime { get; protected set; }

    public List<object> usingTeam { get; protected set; }

    ///PVP自己的玩家对象需要屏蔽一些功能，比如游戏，留言，联盟邀请
    public bool notCheckMySelf;
    /// <summary>
    /// Setting `notCheckMySelf` makes every `isMySelf`-based getter fall back to the cached fields,
    /// even for the local user's id.
    /// </summary>
    public bool isMySelf
    {
        get
        {
            if( notCheckMySelf )
            {
                return false;
            }
            return userId == DataHandler<UserDataHandler>.Instance.GameUserData.userId;
        }
    }

    private int _vipLevel;
    public int vipLevel
    {
        get
        {
            return isMySelf ? DataHandler<VipDataHandler>.Instance.GetVipScoreData().Level : _vipLevel;
        }
        protected set
        {
            _vipLevel = value;
        }
    }

    public bool isFriend
    {
        get
        {
            FriendData friendData = DataHandler<FriendDataHandler>.Instance.GetCacheData( userId );
            return friendData != null;
        }
    }

    public int updateTime { get; protected set; }
    /// <summary>
    /// Example: with `updateTime` 1000, the data counts as outdated from time 1180 onward.
    /// </summary>
    public bool outdated
    {
        get
        {
            //大于当前时间3分钟才刷新
            return updateTime + PlayOutDatedInterval <= NTPManger.Instance.time;
        }
    }

    private int _cup;
    public int cup
    {
        get
        {
            return isMySelf ? ConfigHandler<CupRankDataHandler>.Instance.cup : _cup;
        }
        protected set
        {
            _cup = value;
        }
    }
    public int cupRank;
    public int leagueId;

    public Dictionary<string, object> allianceData;

    /// <summary>
    /// The alliance getters below share one rule. For the local user they read the alliance handler
    /// and return 0 or empty when there is no alliance; for others they return the cached fields
    /// filled in `ReloadData`.
    /// </summary>
    private int _allianceId;
    public int allianceId
    {
        get
        {
            if( isMySelf )
            {
                if( DataHandler<AllianceDataHandler>.Instance.HadAlliance == false )
                {
                    return 0;
                }
                return DataHandler<AllianceDataHandler>.Instance.MyAllianceData.AllianceId;
            }
            return _allianceId;
        }
    }
    private string _allianceName;
    public string allianceName
    {
        get
        {
            if( isMySelf )
            {
                if( DataHandler<AllianceDataHandler>.Instance.HadAlliance == false )
                {
                    return string.Empty;
                }
                return DataHandler<AllianceDataHandler>.Instance.MyAllianceData.Name;
            }
            return _allianceName;
        }
    }

    private int _memberCount;
    public int memberCount
    {
        get
        {
            if( isMySelf )
            {
                if( DataHandler<AllianceDataHandler>.Instance.HadAlliance == false )
                {
                    return 0;
                }
                return DataHandler<AllianceDataHandler>.Instance.MyAllianceData.AllUserIds.Count;
            }
            return _memberCount;
        }
    }

    private int _symbol;
    public int symbol
    {
        get
        {
            if( isMySelf )
            {
                if( DataHandler<AllianceDataHandler>.Instance.HadAlliance == false )
                {
                    return 0;
                }
                return DataHandler<AllianceDataHandler>.Instance.MyAllianceData.SymbolIconId;
            }
            return _symbol;
        }
    }

    private string _role;
    public string role
    {
        get
        {
            if( isMySelf )
            {
                if( DataHandler<AllianceDataHandler>.Instance.HadAlliance == false )
                {
                    return string.Empty;
                }
                return DataHandler<AllianceDataHandler>.Instance.MyAllianceData.getUserRoleName( userId );
            }
            return _role;
        }
    }

    /// <summary>
    /// Derived from `allianceId`, so it follows the same local-user and other-player split.
    /// </summary>
    public bool hadAlliance
    {
        get
        {
            return allianceId > 0;
        }
    }
    /// <summary>
    /// Built lazily on first read if unset, and rebuilt by every `ReloadData`; both paths need
    /// `usingTeam` to have been loaded.
    /// </summary>
    private List<Dictionary<string, object>> _showBattleTeam;
    public List<Dictionary<string, object>> ShowBattleTeam
    {
        get
        {
            if( _showBattleTeam == null )
            {
                _showBattleTeam = getTeamDatas();
            }
            return _showBattleTeam;
        }
    }

    public long Power
    {
        get;
        protected set;
    }

    /// <summary>
    /// Merges `data` into `_data`, re-reads all typed fields from the merged store, and finally
    /// rebuilds the battle team and `Power`. An empty `data` changes nothing.
    /// </summary>
    public virtual void ReloadData( Dictionary<string, object> data )
    {
        if( DictionaryConvert.isEmpty( data ) )
        {
            return;
        }
        DictionaryConvert.addEntriesFromDictionary( _data, data );
        userId = DictionaryConvert.intValue( _data, "userId" );
        // Prefers `userLevel` and falls back to `level` when that key is absent.
        userLevel = DictionaryConvert.intValue( _data, "userLevel" ,DictionaryConvert.intValue( _data, "level" ));
        userName = DictionaryConvert.stringValue( _data, "userName" );
        // `avatar` wins whenever the key exists; otherwise `userAvatar` is used, and
        // `DefaultAvatarId` applies when neither gives a value.
        if( _data.ContainsKey( "avatar" ) )
        {
            avatar = DictionaryConvert.stringValue( _data, "avatar", DefaultAvatarId );
        }
        else
        {
            avatar = DictionaryConvert.stringValue( _data, "userAvatar", DefaultAvatarId );
        }
        lastLoginTime = DictionaryConvert.intValue( _data, "lastLoginTime" );

        // An empty or missing team is replaced by the built-in `DefaultTeamJson` team, so
        // `getTeamDatas` always has entries to process.
        usingTeam = DictionaryConvert.listValue( _data, "usingTeam" );
        if( ListConvert.isEmpty( usingTeam ) )
        {
            usingTeam = JsonParse.DeserializeObject<List<object>>( DefaultTeamJson );
        }
        vipLevel = DictionaryConvert.intValue( _data, "vipLevel" );
        // Stamps the reload with network time; `outdated` measures from this value.
        updateTime = NTPManger.Instance.time;

        cup = DictionaryConvert.intValue( _data, "cup" );
        cupRank = DictionaryConvert.intValue( _data, "cupRank" );
        leagueId = DictionaryConvert.intValue( _data, "leagueId" );
        // A league id of 0 is treated as league 1.
        if( leagueId == 0 )
        {
            leagueId = 1;
        }
        // A missing or empty `alliance` dictionary resets all cached alliance fields, so a player
        // who left an alliance shows none.
        allianceData = DictionaryConvert.dictionaryValue( _data, "alliance" );
        if( DictionaryConvert.isEmpty( allianceData ) )
        {
            _allianceId = 0;
            _allianceName = string.Empty;
            _memberCount = 0;
            _symbol = 0;
            _role = string.Empty;
        }
        else
        {
            _allianceId = DictionaryConvert.intValue( allianceData, "allianceId" );
            _allianceName = DictionaryConvert.stringValue( allianceData, "name" );
            _memberCount = DictionaryConvert.intValue( allianceData, "memberCount" );
            _symbol = DictionaryConvert.intValue( allianceData, "symbol" );
            _role = DictionaryConvert.stringValue( allianceData, "role" );
        }
        // Rebuilt last because it depends on `usingTeam`, which is set above.
        _showBattleTeam = getTeamDatas();
    }
    /// <summary>
    /// Walks `usingTeam` in order and writes display keys into each foreman dictionary. It merges
    /// the hero's base stats with its grade/tier/level attributes, applies the weapon to damage and
    /// the armor to health, and turns those two values into that foreman's power. Output positions
    /// match team slots.
    /// </summary>
    private List<Dictionary<string, object>> getTeamDatas()
    {
        int maxExecutorCnt = DataHandler<BattlePrepareDataHandler>.Instance.GetTeamCountByBattleModeType( BattleModeType.CupRank );
        var resultList = new List<Dictionary<string, object>>();
        // `Power` is reset here, so each rebuild holds only the sum for the current team.
        Power = 0;
        foreach( var item in usingTeam )
        {
            // An entry that does not convert to a dictionary still takes a slot, as an empty
            // dictionary at the end of the loop, so slot indexes stay aligned.
            var foreman = ObjectConvert.toDictionary( item );
            if( foreman != null )
            {
                int foremanId = DictionaryConvert.intValue( foreman, "foremanId" );
                int grade = DictionaryConvert.intValue( foreman, "grade" );
                int level = DictionaryConvert.intValue( foreman, "level" );
                int heroId = DictionaryConvert.intValue( foreman, "heroId" );
                int tier = DictionaryConvert.intValue( foreman, "tier" );
                var skillIds = DictionaryConvert.dictionaryValue( foreman, "skillIds" );
                var config = DataHandler<ForemanDataHandler>.Instance.GetConfigData( foremanId );
                var fullConfig = GetBattleForemanConfig(foremanId, heroId);
                // The attribute dictionary is merged over the base hero config, so grade-, tier-
                // and level-specific values override the base ones.
                var tempDict = DataHandler<ForemanDataHandler>.Instance.GetBattleAttributes( config.Id, config.DefaultGrade, grade, tier, level );
                DictionaryConvert.addEntriesFromDictionary( fullConfig, tempDict );
                foreman[ "foremanConfig" ] = fullConfig;
                foreman[ "foremanURL" ] = config.FullHeadUrl;
                foreman[ "foremanGrade" ] = grade;
                foreman[ "foremanLevel" ] = level;
                // `damage` and `health` start from the merged config and are then changed only by
                // equipment.
                int damage = DictionaryConvert.intValue( fullConfig, "damage" );
                int health = DictionaryConvert.intValue( fullConfig, "health" );
                //武器
                var weapon = DictionaryConvert.dictionaryValue( foreman, "weapon" );
                if( !DictionaryConvert.isEmpty( weapon ) )
                {
                    int configId = DictionaryConvert.intValue( weapon, "configId" );
                    int wGrade = DictionaryConvert.intValue( weapon, "grade" );
                    int wLevel = DictionaryConvert.intValue( weapon, "level" );
                    var weaponConfig = DataHandler<WeaponDataHandler>.Instance.GetConfigData( configId );
                    // A grade of 0 falls back to the weapon's default grade and is written back,
                    // so later readers see the resolved grade.
                    if( wGrade == 0 )
                    {
                        wGrade = weaponConfig.DefaultGrade;
                        weapon[ "grade" ] = wGrade;
                    }
                    weapon[ "iconUrl" ] = weaponConfig.GetObjectData.FullUrl;
                    if( weaponConfig.HadSkill )
                    {
                        int skillId = DataHandler<WeaponDataHandler>.Instance.GetGaradeSkill( weaponConfig.Id, wGrade );
                        weapon[ "skillData" ] = ConfigHandler<EquipmentSkillDataHandler>.Instance.GetSkillConfig( skillId, weaponConfig.SkillId );
                    }
                    // Weapon grade and level scale damage only; armor below scales health only.
                    damage = weaponConfig.GetDamage( damage, wGrade, wLevel );
                }

                //防具
                var armor = DictionaryConvert.dictionaryValue( foreman, "armor" );
                if( !DictionaryConvert.isEmpty( armor ) )
                {
                    int configId = DictionaryConvert.intValue( armor, "configId" );
                    int aGrade = DictionaryConvert.intValue( armor, "grade" );
                    int aLevel = DictionaryConvert.intValue( armor, "level" );
                    var armorConfig = DataHandler<ArmorDataHandler>.Instance.GetConfigData( configId );
                    armor[ "iconUrl" ] = armorConfig.GetObjectData.FullUrl;
                    if( aGrade == 0 )
                    {
                        aGrade = armorConfig.DefaultGrade;
                        armor[ "grade" ] = aGrade;
                    }
                    if( armorConfig.HadSkill )
                    {
                        int skillId = DataHandler<ArmorDataHandler>.Instance.GetGaradeSkill( armorConfig.Id, aGrade );
                        armor[ "skillData" ] = ConfigHandler<EquipmentSkillDataHandler>.Instance.GetSkillConfig( skillId, armorConfig.SkillId );
                    }
                    health = armorConfig.GetHealth( health, aGrade, aLevel );
                }

                // Only skills whose battle config lookup is non-empty are kept, and they stay
                // keyed by the original skill id string.
                if( !DictionaryConvert.isEmpty( skillIds ) )
                {
                    var heroSkills = new Dictionary<string, object>();
                    foreach( var pair in skillIds )
                    {
                        Dictionary<string, object> skill = ObjectConvert.toDictionary( pair.Value );
                        int skillId = ObjectConvert.toInt( pair.Key );
                        int sLevel = DictionaryConvert.intValue( skill, "level" );
                        var battleSkill = ConfigHandler<HeroSkillDataHandler>.Instance.getBattleSkillConfig( skillId, sLevel );
                        if( !DictionaryConvert.isEmpty( battleSkill ) )
                        {
                            heroSkills[ pair.Key ] = battleSkill;
                        }
                    }
                    foreman[ "heroSkills" ] = heroSkills;
                }
                // Power is computed from the equipment-adjusted damage and health, stored on the
                // foreman, and added to the total.
                long fPower = DataHandler<ForemanDataHandler>.Instance.ComputePower( damage, health );
                foreman[ "power" ] = fPower;
                resultList.Add( foreman );
                Power += fPower;
            }
            else
            {
                resultList.Add( new Dictionary<string, object>() );
            }
        }
        return resultList;
    }

    /// <summary>
    /// Clears only the cached alliance fields; for the local user, the getters keep reading the
    /// alliance handler.
    /// </summary>
    public void CleanAllianceData()
    {
        allianceData = null;
        _allianceId = 0;
        _allianceName = string.Empty;
        _memberCount = 0;
        _symbol = 0;
        _role = string.Empty;
    }

    /// <summary>
    /// Returns a copied base hero entry with the `heroId` entry merged over it, so writes to the
    /// result do not touch the shared hero config.
    /// </summary>
    private Dictionary<string, object> GetBattleForemanConfig( int foremanId, int heroId )
    {
        foremanId = 1;
        var heroConfig = ConfigHandler<HeroDataHandler>.Instance.GetHeroConfig();
        var baseConfig = DictionaryConvert.copy( DictionaryConvert.dictionaryValue( heroConfig, ObjectConvert.toString( foremanId ) ) );
        var heroData = DictionaryConvert.dictionaryValue( heroConfig, ObjectConvert.toString( heroId ) );
        if( !DictionaryConvert.isEmpty( heroData ) )
        {
            DictionaryConvert.addEntriesFromDictionary( baseConfig, heroData );
        }
        return baseConfig;
    }

    #region 玩家尚未得到真实数据
    /// <summary>
    /// Fallback team used when the server sends no `usingTeam`; it is parsed again each time it is
    /// needed.
    /// </summary>
    public static string DefaultTeamJson = "[{\"foremanId\":1,\"grade\":1,\"level\":1,\"tier\":0,\"armor\":[],\"weapon\":[]},{\"foremanId\":17,\"grade\":1,\"level\":1,\"tier\":0,\"armor\":{\"id\":1,\"exp\":0,\"grade\":1,\"level\":1,\"configId\":1,\"foremanInstanceId\":1},\"weapon\":{\"id\":1,\"exp\":0,\"grade\":1,\"level\":1,\"configId\":1,\"foremanInstanceId\":1}},{\"foremanId\":10,\"grade\":1,\"level\":1,\"tier\":0,\"armor\":{\"id\":2,\"exp\":0,\"grade\":1,\"level\":1,\"configId\":1,\"foremanInstanceId\":2},\"weapon\":{\"id\":2,\"exp\":0,\"grade\":1,\"level\":1,\"configId\":1,\"foremanInstanceId\":2}},{\"foremanId\":1,\"grade\":1,\"level\":1,\"tier\":0,\"armor\":{\"id\":3,\"exp\":0,\"grade\":1,\"level\":1,\"configId\":1,\"foremanInstanceId\":3},\"weapon\":{\"id\":3,\"exp\":0,\"grade\":1,\"level\":1,\"configId\":1,\"foremanInstanceId\":3}},{\"foremanId\":22,\"grade\":1,\"level\":1,\"tier\":0,\"armor\":{\"id\":4,\"exp\":0,\"grade\":2,\"level\":1,\"configId\":2,\"foremanInstanceId\":5},\"weapon\":[]}]";
    #endregion
}
