/*
 * Holds a player's raid state from server payloads (id, remaining count, refresh count) together
 * with its RaidConfig. ReloadData merges payloads and re-reads the three values. ReloadInitData
 * resets the counts from the config, so ReloadConfig must be called first.
 */
using System.Collections.Generic;

public class RaidData {
    public RaidData() {
    }

    public int Id {
        get;
        private set;
    }

    public int Count {
        get;
        private set;
    }

    public int RefreshCount {
        get;
        private set;
    }

    public Dictionary<string, object> Data {
        get;
        private set;
    }

    public RaidConfig Config {
        get;
        private set;
    }

    public void ReloadConfig(RaidConfig config) {
        Config = config;
    }

    public void ReloadData(Dictionary<string, object> data) {
        if (data.isEmpty()) {
            return;
        }
        // The first payload becomes Data itself; later payloads are merged into it, so keys
        // missing from an update keep their earlier values.
        if (Data.isEmpty()) {
            Data = data;
        } else {
            Data.addEntriesFromDictionary(data);
        }
        // All three values are re-read from the merged Data each time, not only from the new
        // payload.
        Id = Data.intValue("id");
        Count = Data.intValue("count");
        RefreshCount = Data.intValue("refreshCount");
    }

    public void ReloadInitData() {
        // Throws if no config has been set through ReloadConfig. Data is left untouched, so a
        // later ReloadData puts back the Count and RefreshCount stored there.
        Count = Config.Count;
        RefreshCount = 0;
    }
}
