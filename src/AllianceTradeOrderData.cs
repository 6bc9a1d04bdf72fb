/*
 * Models one trade order: per-user donations and the list of users who claimed. ReloadData merges
 * donations into a persistent Donate map, merges the payload into Data, resolves the pool config
 * by configId, and rebuilds DonateList sorted by descending amount. The ranking methods walk
 * PoolData.Ranks and hand out DonateList entries to rank tiers in that order. getShowRankList
 * builds display rows, and getUserReward returns the rewards of the tier that holds a given user.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;

public class AllianceTradeOrderData {
    public Dictionary<string, object> Data;
    public int ConfigId;
    public AllianceTradePoolConfig PoolData;
    public Dictionary<string, object> Donate = new Dictionary<string, object>();
    public List<AllianceTradeOrderDonateData> DonateList = new List<AllianceTradeOrderDonateData>();

    public List<int> Claim = new List<int>();
    public List<int> DonateUserIdList = new List<int>();


    public AllianceTradeOrderData() {
    }

    public void ReloadData(Dictionary<string, object> data) {
        if (DictionaryConvert.isEmpty(data)) {
            return;
        }


        Dictionary<string, object> donate = DictionaryConvert.dictionaryValue(data, "donate", null);
        if (!DictionaryConvert.isEmpty(donate)) {
            DictionaryConvert.addEntriesFromDictionary(Donate, donate);
            // Replacing the payload's donate map with the merged one makes Data point at Donate,
            // so later partial donate updates accumulate instead of dropping earlier donors.
            data["donate"] = this.Donate;
        }


        if (this.Data == null) {
            this.Data = data;
        } else {
            DictionaryConvert.addEntriesFromDictionary(this.Data, data);
        }

        this.ConfigId = DictionaryConvert.intValue(Data, "configId", 0);
        this.PoolData = DataHandler<AllianceTradeDataHandler>.Instance.getAllianceTradeConfig(this.ConfigId);
        if (PoolData == null) {
            Debug.LogError("在联盟订单池没有找到对应的联盟订单 订单id：" + this.ConfigId);
        }

        var claim = DictionaryConvert.listValue(Data, "claim", null);
        // Claim is rebuilt from merged Data on every reload, so an earlier claim list survives a
        // payload without "claim".
        this.Claim.Clear();
        // listValue falls back to null here; a payload without "claim" skips this loop.
        if (claim != null) {
            foreach (var userid in claim) {
                this.Claim.Add(ObjectConvert.toInt(userid, 0));
            }
        }

        this.DonateList.Clear();
        this.DonateUserIdList.Clear();
        foreach (var donateUser in this.Donate) {
            AllianceTradeOrderDonateData userData = new AllianceTradeOrderDonateData(ObjectConvert.toInt(donateUser.Key, 0), ObjectConvert.toInt(donateUser.Value, 0));
            this.DonateList.Add(userData);
            this.DonateUserIdList.Add(userData.UserId);
        }

        // The negated comparison puts the largest donation first, so index 0 is rank 1; List.Sort
        // is unstable, so the order among equal amounts is not fixed.
        this.DonateList.Sort((x, y) => {
            return -x.Count.CompareTo(y.Count);
        });
    }

    public void GetDonateUserList() {
        DataHandler<UserDataHandler>.Instance.WebSummary(this.DonateUserIdList, GameHTTP.ActivityIndicatorType.Always);

    }

    public long getCurrentDonate() {
        long count = 0;
        if (this.Donate == null) {
            return 0;
        }
        foreach (var donateUser in this.Donate) {
            count += ObjectConvert.toLong(donateUser.Value, 0L);
        }
        return count;
    }

    public bool checkIsFinish() {
        //获取完成数量
        ObjectKeyCount objectOre = this.PoolData.getFirstOre();
        // The target is the count of the pool config's first ore; for example a target of 100 with
        // donations of 60 and 50 sums to 110, which counts as finished.
        long finishCount = objectOre.Count;
        long current = this.getCurrentDonate();
        return current >= finishCount;
    }

    public bool checkIsClaim(int userId) {
        int index = this.Claim.FindIndex(x => x == userId);
        return index != -1;
    }


    public bool canClaim(int userId) {
        bool isFinish = this.checkIsFinish();
        if (!isFinish) {
            return false;
        }
        // Requires only a finished order and a donation by this user; whether the user already
        // claimed is answered separately by checkIsClaim.
        bool isDonate = this.Donate.ContainsKey(ObjectConvert.toString(userId));
        return isDonate;
    }

    public int getUserDonateCount(int userId) {
        return DictionaryConvert.intValue(Donate,ObjectConvert.toString(userId),0);
    }

    public List<Dictionary<string, object>> getShowRankList(bool hiddenUser = false){
		List<Dictionary<string, object>> result = new List<Dictionary<string, object>>();
		int rank = 0;
		foreach (var rankConfig in PoolData.Ranks) {
			// max is the tier width minus one; MinRank 4 with MaxRank 10 gives 6, and the loop
			// below visits 7 slots.
			int max = rankConfig.MaxRank - rankConfig.MinRank;
			var rankData = new Dictionary<string, object>();
			rankData["type"]="title";
			rankData["rewardList"] = rankConfig.getRewardList();
			rankData["rankData"] = rankConfig;
			result.Add(rankData);
			// A single-rank tier always yields one row, an "empty" placeholder carrying the rank
			// number when no donor fills it.
			if(max == 0){
				var user= getRankData(rank,true,hiddenUser);
				if(DictionaryConvert.isEmpty(user)){
					user["type"]="empty";
					user["rank"]=rank+1;
				}
				user["rankData"] = rankConfig;
				result.Add(user);
				rank++;
			}else{
				List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
				for (int i = 0; i <= max; i++) {
					// Only the slot at i == max is marked isLast; empty slots are skipped without
					// advancing rank.
					var user= getRankData(rank,i == max,hiddenUser);
					if(DictionaryConvert.isEmpty(user)){
						continue;
					}
					user["rankData"] = rankConfig;
					list.Add(user);
					rank++;
				}
				
				if(list.Count == 0){
					var user = new Dictionary<string, object>();
					user["type"]="empty";
					user["rank"]=rank+1;
					user["rankData"] = rankConfig;
					list.Add(user);
					rank = rankConfig.MinRank;
				}else if(list.Count<max){
					// When a tier is only partly filled, its last added row is flagged isLast so
					// the display closes the tier there.
					var user =  ListConvert.dictionaryValue(list,list.Count-1);
					user["isLast"]=true;
				}
				result.AddRange(list);
			}
		}
		return result;
	}

    private Dictionary<string, object> getRankData(int index, bool isLast,bool hiddenUser = false) {
        Dictionary<string, object> result = new Dictionary<string, object>();
        AllianceTradeOrderDonateData donateUser = ListConvert.objectValue(this.DonateList, index);
        // With hiddenUser every slot comes back empty, so the display shows only titles and empty
        // placeholders.
        if (donateUser == null || hiddenUser) {
            return result;
        }
        result["type"] = "user";
        result["data"] = donateUser;
        result["rank"] = index + 1;
        result["isLast"] = isLast;
        return result;
    }

	/// <summary>
	/// Walks the tiers with a rank counter the same way the display does, and returns the reward
	/// list of the first tier whose slot holds userId. Returns an empty list when the user is not
	/// among the ranked donors.
	/// </summary>
	public List<ObjectKeyCount> getUserReward(int userId){
		int rank = 0;
		foreach (var config in PoolData.Ranks) {
			int max = config.MaxRank - config.MinRank;
			if(max == 0){
				Dictionary<string, object> data =getRankData(rank,true,false) ;
				if(DictionaryConvert.isEmpty(data)){
					continue;
				}
				var donateUserData = DictionaryConvert.objectValue<string,object>(data,"data",null) as AllianceTradeOrderDonateData;
				if(donateUserData== null){
					continue;
				}

				if(donateUserData.UserId == userId){
					return config.getRewardList();
				}else{
					rank++;
				}
			}else{
				// This loop visits max + 1 slots (i <= max), matching getShowRankList.
				for (int i = 0; i <= max; i++) {
					Dictionary<string, object> data =getRankData(rank,i == max,false) ;
					if(DictionaryConvert.isEmpty(data)){
						continue;
					}
					var donateUserData = DictionaryConvert.objectValue<string,object>(data,"data",null)  as AllianceTradeOrderDonateData;
					if(donateUserData== null){
						continue;
					}

					if(donateUserData.UserId == userId){
						return config.getRewardList();
					}else{
						rank++;
					}
				}
			}
		}
		return new List<ObjectKeyCount>();
	}
}

/// <summary>
/// A donor id and amount pair, parsed from the Donate map's string keys and values.
/// </summary>
public class AllianceTradeOrderDonateData {
    public int UserId;
    public int Count;

    public AllianceTradeOrderDonateData(int userId, int count) {
        this.UserId = userId;
        this.Count = count;
    }
}
