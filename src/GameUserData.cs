/*
 * Holds the local player's own profile, built by merging server dictionaries into the inherited
 * `_data` store and re-reading typed properties from it on every reload. `ReloadData` overrides
 * the base version and does not call it, so it reads its own keys (`name`, `level`) and does not
 * fill team, cup or alliance fields. The nested `socialStatus` and `socialRewardStatus`
 * dictionaries are merged key by key, so a partial update keeps earlier flags. `ReloadConfig` must
 * run before `isFree`, `MaxUserLevel` or `UserAddExp` are used, because they all read
 * `ConfigData`.
 */
using System.Collections.Generic;
//GameUserData是玩家自己的数据，与正常玩家有些许不同

public class GameUserData : PlayerData, IReloadData
{
    /// <summary>
    /// Created lazily by `ReloadConfig`; it stays null until that call, so the config-backed
    /// members fail if they are read first.
    /// </summary>
    public GameUserConfig ConfigData;
    /// <summary>
    /// Number of renames already done, read from `renameCount` on reload and used only to look up
    /// `RenameFreeList`.
    /// </summary>
    private int renameCount;
    public long exp { get; private set; }
    public string env { get; private set; }
    public int timezone { get; private set; }
    public string nationalFlag { get; private set; }
    public int hashId { get; private set; }
    //最近一次的当前选择的平台的平台ID
    public string platformId { get; private set; }
    //最近一次的当前选择的平台
    public string platformKey { get; private set; }
    public string platformAvatarPath { get; private set; }
    public bool isFbLike { get; private set; }
    public bool isFbShare { get; private set; }
    public bool isInsFollow { get; private set; }
    public bool fbLoginReward { get; private set; }
    public bool fbAttentionReward { get; private set; }
    public bool insAttentionReward { get; private set; }
    /// <summary>
    /// True when the current rename count is listed as free. For example, a list of {0} makes only
    /// the first rename free.
    /// </summary>
    public bool isFree
    {
        get
        {
            return ConfigData.RenameFreeList.Contains( renameCount );
        }
    }
    /// <summary>
    /// True only when the stored platform pair matches the platform the session logged in with; if
    /// no `facebookId` was ever loaded, it is false.
    /// </summary>
    public bool LoginedBindPlatform
    {
        get
        {
            if( platformId == null || platformKey == null )
            {
                return false;
            }
            return DataHandler<UserDataHandler>.Instance.LoginPlatformId == platformId && DataHandler<UserDataHandler>.Instance.LoginPlatformKey == platformKey;
        }
    }
    public int MaxUserLevel
    {
        get
        {
            return ConfigData.MaxUserLevel;
        }
    }

    /// <summary>
    /// Merges `data` into `_data` and then re-reads every property from the merged store, so fields
    /// missing from `data` keep their earlier values. An empty `data` changes nothing.
    /// </summary>
    public override void ReloadData( Dictionary<string, object> data )
    {
        if( DictionaryConvert.isEmpty( data ) )
        {
            return;
        }
        // Nested status dictionaries are merged first, because the top-level merge below would
        // replace the whole nested dictionary with the incoming partial one.
        var tempSocialStatus = DictionaryConvert.dictionaryValue( _data, "socialStatus", null ); 
        if( !DictionaryConvert.isEmpty( tempSocialStatus ))
        {
            DictionaryConvert.addEntriesFromDictionary<string, object>( tempSocialStatus, DictionaryConvert.dictionaryValue( data, "socialStatus", null ) );
            // This writes the merged dictionary back into the caller's `data`, so the later
            // top-level merge keeps it.
            data[ "socialStatus" ] = tempSocialStatus;
        }

        var tempSocialRewardStatus = DictionaryConvert.dictionaryValue( _data, "socialRewardStatus", null );
        if( !DictionaryConvert.isEmpty( tempSocialRewardStatus ) )
        {
            DictionaryConvert.addEntriesFromDictionary<string, object>( tempSocialRewardStatus, DictionaryConvert.dictionaryValue( data, "socialRewardStatus", null ) );
            data[ "socialRewardStatus" ] = tempSocialRewardStatus;
        }

        // Keys are only added or overwritten, never removed, so a key stays in `_data` once the
        // server has sent it.
        DictionaryConvert.addEntriesFromDictionary<string, object>( _data, data );

        // This class reads `name` and `level`, whereas the base class reads `userName` and
        // `userLevel`/`level`.
        userId = DictionaryConvert.intValue( _data, "userId" );
        userName = DictionaryConvert.stringValue( _data, "name" );
        userLevel = DictionaryConvert.intValue( _data, "level" );
        // With no `env` key, the environment defaults to the string form of `ClientEnv.Public`.
        env = DictionaryConvert.stringValue( _data, "env", ClientEnv.Public.ToString() );
        exp = DictionaryConvert.intValue( _data, "exp" );
        avatar = DictionaryConvert.stringValue( _data, "avatar", DefaultAvatarId );
        timezone = DictionaryConvert.intValue( _data, "timeZone" );
        nationalFlag = DictionaryConvert.stringValue( _data, "nationalFlag" );
        hashId = DictionaryConvert.intValue( _data, "hashId" );
        isFbLike = DictionaryConvert.boolValue( DictionaryConvert.dictionaryValue( _data, "socialStatus" ), "isFbLike" );
        isFbShare = DictionaryConvert.boolValue( DictionaryConvert.dictionaryValue( _data, "socialStatus" ), "isFbShare" );
        isInsFollow = DictionaryConvert.boolValue( DictionaryConvert.dictionaryValue( _data, "socialStatus" ), "isInsFollow" );

        fbLoginReward = DictionaryConvert.boolValue( DictionaryConvert.dictionaryValue( _data, "socialRewardStatus" ), "fbLoginReward" );
        fbAttentionReward = DictionaryConvert.boolValue( DictionaryConvert.dictionaryValue( _data, "socialRewardStatus" ), "fbAttentionReward" );
        insAttentionReward = DictionaryConvert.boolValue( DictionaryConvert.dictionaryValue( _data, "socialRewardStatus" ), "insAttentionReward" );

        renameCount = DictionaryConvert.intValue( _data, "renameCount" );
        // `platformAvatarPath` is cleared on every reload, but `platformKey` and `platformId` are
        // not, so after `facebookId` disappears they keep their previous values.
        platformAvatarPath = null;
        // `facebookId` is the only platform key checked here; its presence sets the key, the id
        // and the resolved avatar path together.
        if( _data.ContainsKey("facebookId") )
        {
            platformKey = "facebookId";
            platformId = DictionaryConvert.stringValue( _data, "facebookId" );
            platformAvatarPath = GlobalController.Instance.GetPlatformAvatarPath( platformKey, platformId );
        }
    }
    /// <summary>
    /// Reuses the existing `ConfigData` instance across calls and only hands it the new config
    /// dictionary.
    /// </summary>
    public void ReloadConfig( Dictionary<string, object> config )
    {
        if( ConfigData == null )
        {
            ConfigData = new GameUserConfig();
        }
        ConfigData.ReloadConfig( config );
    }

    /// <summary>
    /// Applies experience to the caller's `userLevel` and `exp` through `ref`, not to this object's
    /// properties. Returns at once when no level table is loaded.
    /// </summary>
    public void UserAddExp( long addExp, ref int userLevel, ref long exp )
    {
        if( DictionaryConvert.isEmpty( ConfigData.LevelsData ) )
        {
            return;
        }
        // A zero or negative `addExp` skips the loop, so levels never go down.
        while( addExp > 0 )
        {
            var levelData = DictionaryConvert.dictionaryValue( ConfigData.LevelsData, ObjectConvert.toString( userLevel ) );
            long needExp = DictionaryConvert.longValue( levelData, "needExp", 0 );
            // A missing level entry or `needExp` of 0 stops levelling, and all remaining
            // experience is banked into `exp` at the current level.
            if( needExp > 0 && exp + addExp >= needExp )
            {
                ++userLevel;
                // Carry-over example: level 3, `exp` 40, `needExp` 100, `addExp` 150. That gives
                // level 4 with `addExp` 90 and `exp` 0. If level 4 needs 200, the next pass leaves
                // `exp` at 90.
                addExp = exp + addExp - needExp;
                exp = 0;
            }
            else
            {
                exp += addExp;
                addExp = 0;
            }
        }
    }
}
