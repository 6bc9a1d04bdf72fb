/*
 * Holds one alliance shop item's server state: a merged raw dictionary, its purchase count, its
 * config, and any weapon or armor instance built from it. ReloadData merges a payload into Data,
 * merging the instanceData entry key by key rather than replacing it, then reads id and count,
 * looks up config, and builds equipment from the product's first reward. ReloadRedisData sets the
 * refresh time and schedules a timer. The timer's callback advances the refresh time by the
 * configured period, zeroes the count, posts a notification and reschedules itself. RemoveTimer
 * cancels that cycle.
 */
using System;
using System.Collections.Generic;
using FairyGUI;


public class AllianceShopData {
    public Dictionary<string, object> Data;

    public AllianceShopData() {
    }

    public int Id { get; private set; }
    public int CurrentCount { get; private set; }
    public int RefreshTime { get; private set; }

    public AllianceShopConfig ConfigData { get; private set; }

    public Dictionary<string, object> InstanceData { get; private set; }
    public WeaponData WeaponData { get; private set; }
    public ArmorData ArmorData { get; private set; }

    public int RemainTime {
        // Seconds until the next refresh, negative once it has passed; for example RefreshTime
        // 1000 at clock time 940 gives 60.
        get { return this.RefreshTime - NTPManger.Instance.time; }
    }

    public void ReloadRedisData(Dictionary<string, object> data) {
        if (DictionaryConvert.isEmpty(data)) {
            return;
        }
        // The refresh time is keyed by this item's Id, so ReloadData must have set Id first;
        // before that the lookup uses key "0".
        this.RefreshTime = DictionaryConvert.intValue(data, ObjectConvert.toString(this.Id), 0);
        // Removing before adding leaves a single pending timer however often this is called.
        SingletonData<TimerManager>.Instance.Remove(ResetRefreshTime);
        SingletonData<TimerManager>.Instance.Add(this.RemainTime, 1, ResetRefreshTime);
    }

    public void RemoveTimer() {
        SingletonData<TimerManager>.Instance.Remove(ResetRefreshTime);
    }

    private void ResetRefreshTime(object param = null) {
        // Advances from the previous refresh time rather than from now; for example refresh 1000
        // with a period of 3600 becomes 4600.
        this.RefreshTime += this.ConfigData.RefreshTime;
        this.CurrentCount = 0;
        GameLib.NotificationCenter.NotificationCenter.Default.Post("AllianceShopDataReload", null, null, false);
        SingletonData<TimerManager>.Instance.Add(this.RemainTime, 1, ResetRefreshTime);
    }

    public void ReloadData(Dictionary<string, object> data) {
        if (DictionaryConvert.isEmpty(data)) {
            return;
        }
        if (this.Data == null) {
            this.Data = data;
        } else {
            // On later reloads the old instanceData is saved and put back after the bulk merge, so
            // the incoming partial instanceData cannot overwrite it; the steps below then merge
            // the two key by key.
            object previousInstanceData;
            bool hadInstanceData = this.Data.TryGetValue("instanceData", out previousInstanceData);
            DictionaryConvert.addEntriesFromDictionary(this.Data, data);
            if (hadInstanceData) {
                this.Data["instanceData"] = previousInstanceData;
            }
        }

        Id = DictionaryConvert.intValue(Data, "id", 0);
        CurrentCount = DictionaryConvert.intValue(Data, "currentCount", 0);


        ConfigData = DataHandler<AllianceShopDataHandler>.Instance.GetConfigData(this.Id);

        Dictionary<string, object> lastInstanceData = null;
        object last = null;

        if (this.Data.TryGetValue("instanceData", out last)) {
            lastInstanceData = ObjectConvert.toDictionary(last, null);
        }

        if (lastInstanceData == null) {
            lastInstanceData = new Dictionary<string, object>();
        }

        Dictionary<string, object> instanceData = DictionaryConvert.dictionaryValue(data, "instanceData", null);

        // This removes instanceData from the caller's dictionary, so the merge on the next line
        // cannot replace the merged instanceData; the caller's dictionary is changed as a result.
        data.Remove("instanceData");

        DictionaryConvert.addEntriesFromDictionary(this.Data, data);

        if (instanceData != null) {
            DictionaryConvert.addEntriesFromDictionary(lastInstanceData, instanceData);
            this.Data["instanceData"] = lastInstanceData;
        }

        InstanceData = DictionaryConvert.dictionaryValue(Data, "instanceData", null);
        if (ObjectConvert.isNull(InstanceData)) {
            return;
        }
        // The equipment kind comes from the object in the first reward of the shop product with
        // the same Id; types other than weapon or armor build nothing.
        ShopProductConfig productConfig = DataHandler<ShopDataHandler>.Instance.GetConfigData(Id);
        int rewardId = productConfig.RewardId;
        ObjectKeyCount firstReward = ConfigHandler<RewardDataHandler>.Instance.GetFirstReward(rewardId);
        ObjectConfig objectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(firstReward.Key);


        if (objectConfig.Type == "weapon") {
            this.WeaponData = new WeaponData();
            this.WeaponData.ReloadData(this.InstanceData);
        } else if (objectConfig.Type == "armor") {
            this.ArmorData = new ArmorData();
            this.ArmorData.ReloadData(this.InstanceData);
        }
    }
}
