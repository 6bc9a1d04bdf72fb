/*
 * Drives the game's data records and handlers directly, without a server. Each test feeds
 * dictionaries or JSON through ReloadData, SetCacheData or a handler's add method, then asserts on
 * the lookups and derived values. Handler tests first write config files into
 * Application.persistentDataPath and turn loadAsync off before LoadConfig, then delete or restore
 * those files in finally blocks. Several handlers are shared singletons, so a test resets the
 * state it depends on instead of relying on what an earlier test left. The xUnit collection keeps
 * these tests from running in parallel with other tests in the EngineHost collection.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Battle;
using Google.Protobuf;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules of the game's data classes and managers that the jobs rest on: the mailbox reading
/// the server's mail, data classes merging partial updates, the storage, gift pack and speed-up
/// props handlers' lookups, the "something new to view" tree the message handler saves, the membership levels, the friend slot's reload time, the battle's
/// skill manager and delay timer, the avatar and platform friend records, and a text in each language the settings offer for each text key.
/// </summary>
[Collection("EngineHost")]
public class GameDataTests
{
    #region mailbox

    [Fact]
    public void MailboxReadsTheServersMailAndClearsItsFlags()
    {
        // The dictionary is keyed by mail id as a string. Mail 9101 is new and has an unclaimed
        // reward (rewardStatus true), while 9102 is neither, so both handler-wide checks below
        // turn on 9101 alone.
        EmailDataHandler handler = EmailDataHandler.Instance;
        handler.addMailData(JsonParse.DeserializeObject<Dictionary<string, object>>(
            "{\"9101\": {\"mailId\": 9101, \"mailType\": 300003, \"title\": \"Welcome\", \"content\": \"Hi\"," +
            " \"time\": \"1700000000\", \"isNew\": true, \"rewardStatus\": true, \"rewardList\": []," +
            " \"extraData\": {\"userId\": 42}}," +
            " \"9102\": {\"mailId\": 9102, \"mailType\": 1, \"isNew\": false, \"rewardStatus\": false}}"));

        EmailData mail = handler.getEmailData(9101);
        Assert.Equal(300003, mail.mailType);
        Assert.Equal("Welcome", mail.title);
        Assert.Equal("1700000000", mail.time);
        Assert.Equal(42, mail.extraData.intValue("userId"));
        Assert.Empty(mail.rewardList);
        // A mail sent without extraData gets null, not an empty dictionary.
        Assert.Null(handler.getEmailData(9102).extraData);
        Assert.True(handler.checkNewMail());
        Assert.True(handler.getRewardStatus());

        // Clearing both flags on 9101 turns both handler-wide checks false. This shows
        // checkNewMail and getRewardStatus look across the mails, with 9102 adding nothing.
        handler.updateNewStatus(9101);
        handler.updateRewardStatus(9101);

        Assert.False(handler.getEmailData(9101).isNew);
        Assert.False(handler.checkNewMail());
        Assert.False(handler.getRewardStatus());
    }

    #endregion

    #region data classes merge partial updates

    /// <summary>
    /// ReloadData merges. Keys missing from a later dictionary keep their values, and a key sent as
    /// 0 still overwrites. So Id 5 and ConfigId 3 survive while MantoId goes from 2 to 0, and the
    /// shop keeps BuyCount 2 after an update carrying only its id.
    /// </summary>
    [Fact]
    public void DecorationAndShopRecordsKeepFieldsAPartialUpdateLeavesOut()
    {
        var decoration = new DecorationData();
        decoration.ReloadData(new Dictionary<string, object> { { "id", 5 }, { "configId", 3 }, { "mantoId", 2 } });
        decoration.ReloadData(new Dictionary<string, object> { { "mantoId", 0 } });
        Assert.Equal(5, decoration.Id);
        Assert.Equal(3, decoration.ConfigId);
        Assert.Equal(0, decoration.MantoId);

        var shop = new DecorationShopData();
        shop.ReloadData(new Dictionary<string, object> { { "id", 3 }, { "buyCount", 2 } });
        shop.ReloadData(new Dictionary<string, object> { { "id", 3 } });
        Assert.Equal(2, shop.BuyCount);
    }

    /// <summary>
    /// The visited mines arrive keyed "3" then "1", and ReloadData lists them by id, so the list is
    /// 1, 3 and element 0 is the mine with foremanConfigId 4.
    /// </summary>
    [Fact]
    public void VisitKeepsTheVisitedMinesInOrderUntilCleared()
    {
        var visit = new VisitData();
        visit.ReloadData(JsonParse.DeserializeObject<Dictionary<string, object>>(
            "{\"userData\": {\"manto\": {\"main\": {\"3\": {\"id\": 3, \"decorationConfigId\": 7}," +
            " \"1\": {\"id\": 1, \"foremanConfigId\": 4}}}}}"));

        Assert.Equal(new[] { 1, 3 }, visit.mantoVisitDatas.ConvertAll(x => x.id).ToArray());
        Assert.Equal(4, visit.mantoVisitDatas[0].foremanConfigId);
        // With no weapon data in the payload, index 0 gives null rather than throwing.
        Assert.Null(visit.GetWeaponInstanceData(0));

        visit.ClearData();
        Assert.Empty(visit.mantoVisitDatas);
        Assert.Null(visit.PlayerData);
    }

    #endregion

    #region handler cache lookups

    /// <summary>
    /// Puts a config file where LoadConfig reads it and returns the path so the caller can delete
    /// it afterwards. Any existing file of that name is overwritten.
    /// </summary>
    private static string WriteDataFile(string name, string text)
    {
        string path = Path.Combine(Application.persistentDataPath, name);
        File.WriteAllText(path, text);
        return path;
    }

    [Fact]
    public void StorageFindsTheStorageAnObjectFillsAndSendsNoUpgradeAtTheTopLevel()
    {
        // Storage 2 has two levels with limits 0 and 500, so level 2 is its top level.
        string path = WriteDataFile("storage.json",
            "{\"config\": {\"2\": {\"id\": 2, \"name\": \"ore\", \"levels\": {\"1\": {\"limit\": 0}, \"2\": {\"limit\": 500}}}}}");
        try
        {
            StorageDataHandler handler = StorageDataHandler.Instance;
            // Turned off before LoadConfig so the file just written is loaded by the time the
            // lookups run.
            handler.loadAsync = false;
            handler.LoadConfig();
            // A player with no storage yet, whatever an earlier test left.
            handler.CleanUserData();
            handler.LoadUserData();
            // The player's storage 2 at level 1: Limit is level 1's 0, and UpgradedLimit is the
            // next level's 500.
            handler.SetCacheData(JsonParse.DeserializeObject<Dictionary<string, object>>(
                "{\"main\": {\"2\": {\"id\": 2, \"level\": 1}}}"));

            // The ore object type maps to storage 2. The lookup by object type, by StorageType and
            // by id all return the same instance.
            StorageData ore = handler.GetStorageData(ObjectDataHandler.ObjectTypeOre);
            Assert.Same(ore, handler.GetCacheData(StorageType.ore));
            Assert.Equal(500, ore.UpgradedLimit);
            Assert.Equal(2, handler.GetMaxStorageLevel(2));
            // Nothing fits into a limit of 0.
            Assert.Equal(ServerErrorCode.STORAGE_REACH_LIMIT, handler.isStorageFull(StorageType.ore));
            // The next level costs nothing.
            Assert.Empty(handler.GetUpgradeNeed(2));
            // Level 2's config has no cost fields, so the dollar need is 0 and the upgrade counts
            // as affordable.
            Assert.Equal(0, handler.GetDollarNeed(2));
            Assert.True(handler.IsEnoughToUpgrade(2));

            // An update holding only the level is merged into the same StorageData object, which
            // then reads level 2's limit of 500.
            handler.SetCacheData(JsonParse.DeserializeObject<Dictionary<string, object>>(
                "{\"main\": {\"2\": {\"level\": 2}}}"));
            Assert.Same(ore, handler.GetCacheData(2));
            Assert.Equal(500, ore.Limit);
            // At the top level there is nothing to upgrade to, so the check turns false and
            // WebUpgradeStorage answers STORAGE_REACH_LIMIT. With a 500 limit the storage is no
            // longer full.
            Assert.False(handler.IsEnoughToUpgrade(2));
            Assert.Equal(ServerErrorCode.STORAGE_REACH_LIMIT, handler.WebUpgradeStorage(2));
            Assert.Equal(ServerErrorCode.NO_ERROR, handler.isStorageFull(StorageType.ore));
        }
        finally
        {
            // Runs even when an assert fails, so the written config file never outlives the test.
            File.Delete(path);
        }
    }

    [Fact]
    public void GiftPacksAreFoundByTypeBeforeAnyStateAndLockedOnesAreNotOnOffer()
    {
        // Two decoration packs with order 2 and 1, and one gold pack with a refresh time. The
        // decoration limit lookup picks pack 2, the lower order, and only the gold pack is found
        // as periodic.
        string path = WriteDataFile("giftPack.json",
            "{\"config\": {\"1\": {\"id\": 1, \"type\": \"decoration\", \"order\": 2}," +
            " \"2\": {\"id\": 2, \"type\": \"decoration\", \"order\": 1, \"buyLimit\": 3}," +
            " \"3\": {\"id\": 3, \"type\": \"gold\", \"order\": 3, \"refreshTime\": 86400}}}");
        try
        {
            GiftPackDataHandler handler = GiftPackDataHandler.Instance;
            handler.loadAsync = false;
            handler.LoadConfig();
            // Even without user data, a record exists per config: GetCacheData(1) finds pack 1,
            // and its Config is the very config object.
            handler.LoadUserData();

            Assert.Equal(2, handler.GetLimitPackData(GiftPackType.decoration).Id);
            Assert.Equal(3, handler.GetPeriodicPackData(GiftPackType.gold).Id);
            Assert.Null(handler.GetPeriodicPackData(GiftPackType.decoration));
            Assert.Same(handler.GetCacheConfig(1), handler.GetCacheData(1).Config);
            // Nothing is unlocked, so nothing is on offer.
            Assert.False(handler.CheckHasPack(GiftPackType.decoration));
            Assert.Empty(handler.GoldPackList);
            Assert.Equal(0, handler.GetCurrentGrowthPack(GiftPackType.decoration));

            // Pack 2's user data is merged into its record. BuyCount comes from the update, while
            // BuyLimit 3 still comes from the config.
            handler.SetCacheData(JsonParse.DeserializeObject<Dictionary<string, object>>(
                "{\"main\": {\"2\": {\"id\": 2, \"buyCount\": 1}}}"));
            Assert.Equal(1, handler.GetLimitPackData(GiftPackType.decoration).BuyCount);
            Assert.Equal(3, handler.GetCacheData(2).Config.BuyLimit);
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Fact]
    public void SpeedUpPropsFromTheServerAreEnoughForTheirCountAndLackTheRest()
    {
        // Both configs are built as protobuf messages and written as .bytes files. Bytes already
        // at those paths are kept first and written back in the finally block, or the file is
        // deleted if there was none.
        var props = new SpeedUpPropsConfigRoot();
        props.Config.Add(2, new SpeedUpPropsConfig { Id = 2 });
        var objects = new ObjectConfigRoot();
        // Fid 2 matches the props config's Id 2.
        objects.Config.Add(new ObjectConfig { Key = "speedUpProps2", Type = ObjectDataHandler.ObjectTypeSpeedUpProps, Fid = 2 });
        var files = new Dictionary<string, byte[]> { { "speedUpProps.bytes", props.ToByteArray() }, { "object.bytes", objects.ToByteArray() } };
        var before = new Dictionary<string, byte[]>();
        try
        {
            foreach (KeyValuePair<string, byte[]> file in files)
            {
                string path = Path.Combine(Application.persistentDataPath, file.Key);
                before[path] = File.Exists(path) ? File.ReadAllBytes(path) : null;
                File.WriteAllBytes(path, file.Value);
            }
            // The handler is internal: found by its name, as the module manager finds it.
            typeof(SpeedUpPropsData).Assembly.GetType("SpeedUpPropsDataHandler").getStaticProperty<IConfigHandler>("Instance").LoadConfig();
            ConfigHandler<ObjectDataHandler>.Instance.LoadConfig();

            var data = new SpeedUpPropsData();
            // The player holds 3 of props 2.
            data.ReloadData(JsonParse.DeserializeObject<Dictionary<string, object>>("{\"id\": 2, \"count\": 3}"));

            // Read through IObjectCount: 3 held covers a need of 3, and a need of 5 lacks 5 - 3 =
            // 2.
            IObjectCount owned = data;
            Assert.True(owned.CheckEnough(3));
            Assert.Equal(2, owned.GetLackCount(5));
        }
        finally
        {
            // A null entry means no file existed before the test, so the one written is deleted
            // rather than restored.
            foreach (KeyValuePair<string, byte[]> file in before)
            {
                if (file.Value == null)
                {
                    File.Delete(file.Key);
                }
                else
                {
                    File.WriteAllBytes(file.Key, file.Value);
                }
            }
        }
    }

    #endregion

    #region message tree

    [Fact]
    public void MessageTreeWritesItsFlagsIntoTheSavedDataAndParentsFollowChildren()
    {
        // The tree writes its flags into the very dictionary handed to ReloadData. Serializing
        // that dictionary below therefore gives a tree that reloads with the same flags.
        var saved = new Dictionary<string, object>();
        var root = new MessageData();
        root.ReloadData(saved);

        // Children are made on first request. "Junior" has no message data until a view message is
        // added under it.
        MessageData unlock = root.GetMessageData("UnlockComplex");
        Assert.False(unlock.HasMessageData("Junior"));
        unlock.GetMessageData("Junior").AddViewMessage();
        unlock.GetMessageData("Senior").AddViewMessage();
        Assert.True(unlock.HasMessageData("Junior"));
        // A parent reports something to view while any child does.
        Assert.True(unlock.GetViewData());

        // What was saved reads back the same.
        var reloaded = new MessageData();
        // Round-trips through JSON text: the reloaded Junior node has its flag and its key.
        reloaded.ReloadData(JsonParse.DeserializeObject<Dictionary<string, object>>(JsonParse.SerializeObject(saved)));
        MessageData junior = reloaded.GetMessageData("UnlockComplex").GetMessageData("Junior");
        Assert.True(junior.has);
        Assert.Equal("Junior", junior.key);

        // Viewing Junior leaves Senior unviewed, so the parent still reports true. Only after
        // Senior is viewed do the parent's view data and has flag turn false.
        unlock.GetMessageData("Junior").ViewMessage();
        Assert.True(unlock.GetViewData());
        unlock.GetMessageData("Senior").ViewMessage();
        Assert.False(unlock.GetViewData());
        Assert.False(unlock.has);
    }

    #endregion

    #region membership

    [Fact]
    public void MembershipLevelFollowsTheScoreAndTheMaxLevelHasNoNextScore()
    {
        // Thresholds 100, 300 and 600, given as long values, mark levels 1 to 3.
        var score = new VipScoreData();
        score.ReloadConfig(new Dictionary<string, object> {
            { "vipId", 2 }, { "unitScore", 10 }, { "levelScore", new List<object> { 100L, 300L, 600L } } });

        // 99 is below the first threshold: level 0, next score 100.
        score.ReloadData(new Dictionary<string, object> { { "score", 99 } });
        Assert.Equal(0, score.Level);
        Assert.Equal(100, score.NextScore);

        // Reaching a threshold exactly counts. 300 is the second threshold, so level 2, and the
        // next score is 600.
        score.ReloadData(new Dictionary<string, object> { { "score", 300 } });
        Assert.Equal(2, score.Level);
        Assert.Equal(600, score.NextScore);

        // Past the last threshold, the level is the config's maximum and NextScore is 0. The raw
        // score stays readable in UserData.
        score.ReloadData(new Dictionary<string, object> { { "score", 5000 } });
        Assert.Equal(score.ConfigData.MaxLevel, score.Level);
        Assert.Equal(0, score.NextScore);
        Assert.Equal(5000, score.UserData.intValue("score"));
    }

    [Fact]
    public void PrivilegeLevelsAreKeptInAscendingLevelOrderUnderTheirPrivilege()
    {
        var privilege = new PrivilegeConfig();
        privilege.ReloadConfig(JsonParse.DeserializeObject<Dictionary<string, object>>(
            "{\"id\": 1, \"title\": \"skip ads\", \"levels\": [{\"vipLevel\": 5, \"count\": 9}," +
            " {\"vipLevel\": 1, \"count\": 3, \"title\": \"skip {0} ads\"}, {\"vipLevel\": 3, \"modulus\": 25}]}"));

        // Levels arrive as 5, 1, 3 and are kept sorted ascending, each carrying PrivilegeSkipAd.
        // Level 1 keeps its own title, level 5 falls back to the privilege's "skip ads", and level
        // 3, which has no rewards, gives an empty list.
        Assert.Equal(new[] { 1, 3, 5 }, privilege.LevelConfigList.ConvertAll(x => x.VipLevel).ToArray());
        Assert.All(privilege.LevelConfigList, x => Assert.Equal(PrivilegeId.PrivilegeSkipAd, x.PrivilegeId));
        Assert.Equal("skip {0} ads", privilege.LevelConfigList[0].Title);
        Assert.Equal("skip ads", privilege.LevelConfigList[2].Title);
        Assert.Equal(25, privilege.LevelConfigList[1].Modulus);
        Assert.Empty(privilege.LevelConfigList[1].GetRewardList);
    }

    [Fact]
    public void MembershipRunsUntilItsExpiryTime()
    {
        // Without user data the card is not active. An expiry 60 seconds past the NTP time makes
        // it active with RemainTime between 1 and 60. An expiry one second in the past ends it.
        var card = new VipData();
        card.ReloadConfig(new Dictionary<string, object> { { "vipId", 1 }, { "duration", 2592000 }, { "oreRate", 1.5 } });
        Assert.False(card.IsVip);

        card.ReloadData(new Dictionary<string, object> { { "expireTime", NTPManger.Instance.time + 60 } });
        Assert.True(card.IsVip);
        Assert.InRange(card.RemainTime, 1, 60);
        Assert.Equal(1.5f, card.ConfigData.OreRate);

        card.ReloadData(new Dictionary<string, object> { { "expireTime", NTPManger.Instance.time - 1 } });
        Assert.False(card.IsVip);
    }

    [Fact]
    public void FriendSlotWaitsWhileItHasAReloadTime()
    {
        // IsReloading is false until a reload time is set. After that it stays true even once the
        // time has passed, and RemainingTime stops at 0 instead of going negative.
        var slot = new CupRankMatchData();
        Assert.False(slot.IsReloading);

        slot.ReloadTime = NTPManger.Instance.time + 30;
        Assert.True(slot.IsReloading);
        Assert.InRange(slot.RemainingTime, 1, 30);

        slot.ReloadTime = NTPManger.Instance.time - 30;
        Assert.True(slot.IsReloading);
        Assert.Equal(0, slot.RemainingTime);
    }

    #endregion

    #region battle skills and timers

    [Fact]
    public void DelayObjectCallsBackEachTimeItsDelayRunsOut()
    {
        int calls = 0;
        // With a 1-second delay, 0.6 gives no call. The second 0.6 reaches 1.2, calls once and
        // resets currentDelay to 0, so the 0.2 over is not carried. Then 0.5 + 0.5 reaches 1.0 and
        // calls again.
        var delay = new DelayObject();
        delay.delay = 1f;
        delay.onUpdateCall += () => calls++;

        delay.update(0.6f);
        Assert.Equal(0, calls);
        delay.update(0.6f);
        Assert.Equal(1, calls);
        Assert.Equal(0f, delay.currentDelay);
        delay.update(0.5f);
        delay.update(0.5f);
        Assert.Equal(2, calls);
    }

    [Fact]
    public void SkillsTriggeredToBeRemovedGoOnceDoneAndTheOthersStay()
    {
        // With an empty config, no skill prevents or pauses another. The last argument marks
        // "once" for removal: after one update and midUpdate it is gone and stopped. "kept" stays
        // until removed by tag, which stops it too.
        var manager = new SkillManager(new Dictionary<string, SkillConfigObject>());

        Skill kept = manager.triggerSkillInterval("Skill", "kept", false, null, 0, false);
        Skill once = manager.triggerSkillInterval("SkillInterval", "once", false, null, 0, true);
        Assert.NotNull(kept);
        Assert.Same(once, manager.getSkillByTag("once"));

        manager.update(0.1f);
        manager.midUpdate(0.1f);

        Assert.Null(manager.getSkillByTag("once"));
        Assert.True(once.stopped);
        Assert.Same(kept, manager.getSkillByTag("kept"));

        manager.removeSkillByTag("kept");
        Assert.Null(manager.getSkillByTag("kept"));
        Assert.True(kept.stopped);
    }

    [Fact]
    public void SkillConfigPreventsPausesAndResumesOtherSkills()
    {
        // canPause lists the types a SkillInterval pauses. Triggering it pauses the running Skill,
        // and removing it stops it and resumes the Skill.
        var pausing = new SkillManager(new Dictionary<string, SkillConfigObject> {
            { "SkillInterval", new SkillConfigObject(new Dictionary<string, object> { { "canPause", new List<object> { "Skill" } } }) } });
        Skill passive = pausing.triggerSkillInterval("Skill", "passive", false, null, 0, false);
        Skill interval = pausing.triggerSkillInterval("SkillInterval", "interval", false, null, 0, false);
        Assert.True(passive.paused);
        pausing.removeSkillByTag("interval");
        Assert.True(interval.stopped);
        Assert.False(passive.paused);

        // canPreventBy lists the types that block a SkillInterval. One started before the blocker
        // is accepted, while one triggered while a Skill runs returns null. stop() then removes
        // every skill, the first included.
        var preventing = new SkillManager(new Dictionary<string, SkillConfigObject> {
            { "SkillInterval", new SkillConfigObject(new Dictionary<string, object> { { "canPreventBy", new List<object> { "Skill" } } }) } });
        Assert.NotNull(preventing.triggerSkillInterval("SkillInterval", "first", false, null, 0, false));
        preventing.triggerSkillInterval("Skill", "blocker", false, null, 0, false);
        Assert.Null(preventing.triggerSkillInterval("SkillInterval", "second", false, null, 0, false));

        preventing.stop();
        Assert.Null(preventing.getSkillByTag("first"));
    }

    #endregion

    #region avatars and platform friends

    [Fact]
    public void AvatarLoadReportsWhoseItIsAndNoTextureWhenNothingCanBeRead()
    {
        // The token joins the two ids, "42" + "7" = "427". Nothing can be read from the URL, so
        // the callback reports user id 42 with a null texture. The entry is then removed from the
        // shared handler.
        UserAvatarData avatar = ConfigHandler<UserAvatarDataHander>.Instance.AddUserAvatarTexture("42", "7", "file:///no/such/avatar.png");
        Assert.Equal("427", avatar.Token);

        Dictionary<string, object> results = null;
        avatar.DoLoadAvatarTexture(r => results = r);

        Assert.Equal(42, results.intValue("userId"));
        Assert.Null(results.objectValue("texture"));
        ConfigHandler<UserAvatarDataHander>.Instance.RemoveUserAvatarTexture("42", "7");
    }

    [Fact]
    public void PlatformFriendKeepsItsSyncedMarkThroughTheSavedRecord()
    {
        // Synced is false on a fresh record and is written into Data, so a record reloaded from
        // that Data keeps both the id and the mark.
        var friend = new FacebookFriendData();
        friend.Reload(new Dictionary<string, object> { { "id", "1001" }, { "name", "Ann" } });
        Assert.False(friend.Synced);

        friend.Synced = true;
        var stored = new FacebookFriendData();
        stored.Reload(friend.Data);
        Assert.Equal("1001", stored.Id);
        Assert.True(stored.Synced);
    }

    #endregion

    #region texts

    [Fact]
    public void EachLanguageTheSettingsOfferHasATextForEveryEnglishKeyAndEveryKeyAConfigNames()
    {
        // Collects every key each language must have: the English file's keys, keys quoted in
        // config text fields, levelTips keys numbered up to their tipRange, and a few fixed names.
        string dir = Application.streamingAssetsPath;
        string Read(string file) => File.ReadAllText(Path.Combine(dir, file));
        var english = JsonParse.DeserializeObject<Dictionary<string, object>>(Read("Localizable-en.json"));
        var keys = new List<string>(english.Keys);
        // object.meta.txtpb's descs and the names and titles are written out as they read.
        foreach ((string file, string field) in new[] { ("object.txtpb", "desc"), ("object.battle.txtpb", "desc"),
            ("ability.txtpb", "desc"), ("heroSkill.txtpb", "heroSkillContent"), ("heroSkill.txtpb", "upgradeSkillDesc"),
            ("equipmentSkill.json", "\"skillDesc\"") })
        {
            // The lookbehind stops a field name from matching as the tail of a longer name. Group
            // 1 is the quoted text up to the next double quote. For the JSON file the field
            // carries its own quotes.
            foreach (Match match in Regex.Matches(Read(file), "(?<!\\w)" + field + ": *\"([^\"]+)\""))
            {
                keys.Add(match.Groups[1].Value);
            }
        }
        // Each levelTips followed directly by its tipRange yields numbered keys; tipA with
        // tipRange "3" adds tipA1, tipA2 and tipA3.
        foreach (Match match in Regex.Matches(Read("user.json"), "\"levelTips\": \"(\\w+)\",\\s*\"tipRange\": \"(\\d+)\""))
        {
            for (int i = 1; i <= int.Parse(match.Groups[2].Value); i++)
            {
                keys.Add(match.Groups[1].Value + i);
            }
        }
        // The keys the cowboy windows and the notifications pass as names.
        keys.AddRange(new[] { "cowboyInTeam", "cowboyWillMaxLevel", "tierInfo1Desc", "RegisterNotificationWhenAllSpeedUpPropsCompleteDesc" });

        LocalizableDataHandler languages = LocalizableDataHandler.Instance;
        languages.loadAsync = false;
        languages.LoadConfig();
        // A lower bound, so a pattern that stops matching shows up as a failure rather than as a
        // shorter list.
        Assert.True(keys.Count > 300);
        Assert.Equal(new[] { "en", "de", "fr", "zh_CN" }, languages.GetLanguageList().ConvertAll(language => language.FileName));
        foreach (LocalizableConfig language in languages.GetLanguageList())
        {
            var texts = JsonParse.DeserializeObject<Dictionary<string, object>>(Read("Localizable-" + language.FileName + ".json"));
            // Comparing with an empty array makes a failure print every missing key as "language:
            // key".
            Assert.Equal(new string[0], keys.FindAll(key => !texts.ContainsKey(key)).ConvertAll(key => language.FileName + ": " + key));
        }
    }

    #endregion
}
