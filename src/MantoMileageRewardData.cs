/*
 * Tracks mileage reward progress per mine and the claim entries shown to the player.
 * MantoMileageRewardData keeps one MileageRewardData per mine id, each holding the best gold
 * reached and the claimed reward ids. InitClaimData creates one MileageRewardClaimData per
 * configured reward. Each ReloadData refreshes those entries, which take Completed and Claimed
 * from the per-mine data and Unlocked from the player's level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MantoMileageRewardData
{
    Dictionary<string, object> _data = new Dictionary<string, object>();
    Dictionary<int, MileageRewardData> _rewards = new Dictionary<int, MileageRewardData>();
    List<MileageRewardClaimData> _claimDatas = new List<MileageRewardClaimData>();

    public Dictionary<string, object> Data
    {
        get { return _data; }
    }

    public List<MileageRewardClaimData> ClaimDatas
    {
        get
        {
            // Sorted in place on every read: completed first, then unclaimed before claimed, then
            // unlocked first, then by ascending MantoId. Entries that tie on all four keys have no
            // guaranteed order, since List.Sort is unstable.
            _claimDatas.Sort((x, y) =>
            {
                int ret = y.Completed.CompareTo(x.Completed);
				if (ret != 0 ) return ret;
				ret = x.Claimed.CompareTo(y.Claimed);
                if (ret != 0) return ret;
                ret = y.Unlocked.CompareTo(x.Unlocked);
                if (ret != 0) return ret;
                ret = x.MantoId.CompareTo(y.MantoId);
                return ret;
            });
            return _claimDatas;
        }
    }

    public MileageRewardData GetMileageRewardData(int mantoId)
    {
        return _rewards.objectValue(mantoId);
    }

    public MileageRewardClaimData GetMileageRewardClaimData()
    {
        // Reads the handler's MileageRewardData rather than this instance's list, and returns the
        // first entry after sorting.
        var claimDatas = DataHandler<MantoDataHandler>.Instance.MileageRewardData.ClaimDatas;
        var claimData = claimDatas.objectValue(0);
        return claimData;
    }


    public void InitClaimData()
    {
        // Creates one entry per reward in each mine's reward table. Entries are appended to the
        // list and filled in later by ReloadData.
        foreach (var pair in DataHandler<MantoDataHandler>.Instance.MileageRewardConfigs)
        {
            var config = pair.Value;
            var mantoId = config.MantoId;
            foreach (var pair2 in config.RewardConfigs)
            {
                var rewardConfig = pair2.Value;
                var claimData = new MileageRewardClaimData();
                claimData.MantoId = mantoId;
                claimData.Id = rewardConfig.Id;
                _claimDatas.Add(claimData);
            }
        }

    }

    public void ReloadData(Dictionary<string, object> data)
    {
        if (data.isEmpty()) return;
        _data.addEntriesFromDictionary(data);

        foreach (var pair in data)
        {
            // Each top-level key is a mine id, and a MileageRewardData is created the first time
            // that id appears.
            var mantoId = pair.Key.toInt();
            var value = pair.Value;

            var rewardData = GetMileageRewardData(mantoId);

            if (rewardData == null)
            {
                rewardData = new MileageRewardData();
                rewardData.MantoId = mantoId;
                _rewards.Add(mantoId, rewardData);
            }
            rewardData.ReloadData(value.toDictionary());
            // The raw entry is replaced by the reward object's merged dictionary, so Data keeps
            // the accumulated values.
            _data[mantoId.ToString()] = rewardData.Data;
        }

        // Runs after the loop so that claim entries, which fetch per-mine records through the
        // handler, see the updated records.
        foreach (var claimData in _claimDatas)
        {
            claimData.ReloadData();
        }
    }

}

public class MileageRewardClaimData
{
    public int Id;
    public int MantoId;
    public long MaxGold;

    public bool Completed { get; private set; }
    public bool Claimed { get; private set; }

    public MileageRewardConfig Config { get; private set; }

    MantoData MantoData
    {
        get { return DataHandler<MantoDataHandler>.Instance.GetCacheData(MantoId); }
    }

    public bool Unlocked
    {
        get
        {
            var mantoData = MantoData;
            // Depends only on the mine's unlock level compared with the player level, not on its
            // unlock status.
            return mantoData.canUnlockByUserLevel;
        }

    }

    public void ReloadData()
    {
        Config = DataHandler<MantoDataHandler>.Instance.GetMileageRewardConfig(MantoId, Id);

        var mileageData = DataHandler<MantoDataHandler>.Instance.MileageRewardData.GetMileageRewardData(MantoId);
        // A mine with no record counts as zero gold, unclaimed and not completed.
        if (mileageData == null)
        {
            MaxGold = 0;
            Claimed = false;
            Completed = false;
        }
        else
        {
            MaxGold = mileageData.MaxGold;
            Claimed = mileageData.IsRewardClaimed(Id);
            // Completed once the best gold reaches the threshold: Gold 5000 with MaxGold 6200 is
            // completed, but with MaxGold 4000 it is not.
            Completed = Config.Gold <= MaxGold;

        }
    }

}

public class MileageRewardData
{
    Dictionary<string, object> _data = new Dictionary<string, object>();
    List<int> _claimIds = new List<int>();

    public struct Keys
    {
        public const string maxGold = "maxGold";
        public const string claimIds = "claimIds";
    }

    public int MantoId;
    public MantoMileageRewardConfig Config { get; private set; }

    public long MaxGold { get; private set; }

    public List<int> ClaimId
    {
        get { return _claimIds; }
    }

    public Dictionary<string, object> Data
    {
        get { return _data; }
    }

    public bool IsRewardClaimed(int mileageRewardId)
    {
        return _claimIds.Contains(mileageRewardId);
    }

    public void ReloadData(Dictionary<string, object> data)
    {
        if (data.isEmpty()) return;
        _data.addEntriesFromDictionary(data);
        // Claim ids are rebuilt from the merged data, so ids loaded earlier stay when a new update
        // omits claimIds.
        _claimIds.Clear();

        Config = DataHandler<MantoDataHandler>.Instance.GetMantoMileageRewardConfig(MantoId);
        MaxGold = _data.longValue(Keys.maxGold);

        var claimIds = _data.listValue(Keys.claimIds);

        if (claimIds != null)
        {
            foreach (var value in claimIds)
            {
                _claimIds.Add(value.toInt());
            }
        }

    }
}
