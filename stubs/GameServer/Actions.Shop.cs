// The game server's stand-in: the shop area's actions (shop, gift packs, CD keys, ad rewards, the
// daily check-in, daily quests, timed rewards). What a purchase costs and gives, and what a
// check-in, a quest, a watched ad or a timed reward gives, is read from the game's own tables in
// Assets/StreamingAssets, which a server shares with its client (shopProduct.json, giftPack.json,
// timeReward.json and the text sources of the cost, reward, object, checkInReward, dailyQuests and
// adModule tables); the counts are applied to the player's record and come back in "changeObject"
// by module. No rule of the real server is computed: nothing is drawn at random (the spin wheel
// gives the first reward of the player's level pool), a CD key is not looked up (the stand-in
// issues none, so a key grants nothing), and the daily state (check-in, quests, ad counts, the
// refreshing gift packs' buy counts, next refreshed at the following UTC midnight) starts again on
// each UTC day. Quest progress is counted for the actions that the quest window's go buttons lead
// to.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace GameServerStandIn
{
    internal static partial class Actions
    {
        private const int SecondsPerDay = 86400;

        /// <summary>The daily quest (by id) that each action counts towards.</summary>
        private static readonly Dictionary<string, int> QuestActions = new Dictionary<string, int>
        {
            { "Shop.buyProduct", 2 }, { "GiftPack.buyPack", 2 },
            { "Foreman.upgradeForeman", 3 }, { "Foreman.batchUpgradeForeman", 3 },
            { "CupRank.battleEnd", 6 }, { "Order.complete", 7 }, { "Trade.completeTrade", 7 },
            { "Composite.executeComposite", 8 }, { "Friend.donateAll", 10 }, { "Raid.end", 11 },
            { "Foreman.upgradeTier", 12 },
        };

        /// <summary>The quest that counts the other quests claimed.</summary>
        private const int QuestCompleteAll = 1;

        /// <summary>The answer to a shop area action, or null for another area's action.</summary>
        private static JsonNode Shop(Players players, int userId, string name, JsonObject p, out ServerErrorCode ret)
        {
            ret = ServerErrorCode.NO_ERROR;
            JsonObject record = players.Record(userId);
            if (record == null)
            {
                return null;
            }
            JsonObject changes = new JsonObject();
            switch (name)
            {
                case "Shop.buyProduct":
                {
                    JsonObject product = ShopTables.Row("shopProduct.json", Number(p["productId"]));
                    if (product == null || product["productIdentifier"] != null)
                    {
                        // Unknown, or sold by the store through the in-app purchase.
                        ret = ServerErrorCode.PRODUCT_NOT_SELL;
                        return null;
                    }
                    if (!Pay(record, Number(product["costId"]), changes, out ret))
                    {
                        return null;
                    }
                    Grant(record, Number(product["rewardId"]), changes);
                    return Changed(changes);
                }
                case "GiftPack.buyPack":
                {
                    int id = Number(p["giftPackId"]);
                    JsonObject pack = ShopTables.Row("giftPack.json", id);
                    JsonObject product = pack == null ? null : ShopTables.Row("shopProduct.json", Number(pack["productId"]));
                    if (product == null || product["productIdentifier"] != null)
                    {
                        ret = ServerErrorCode.PRODUCT_NOT_SELL;
                        return null;
                    }
                    JsonObject state = Entry(record, "giftPack", id);
                    int now = Now;
                    if (Number(pack["refreshTime"]) > 0 && Number(state["refreshTime"]) <= now)
                    {
                        state["refreshTime"] = now + Number(pack["refreshTime"]);
                        state["buyCount"] = 0;
                    }
                    if (Number(pack["buyLimit"]) > 0 && Number(state["buyCount"]) >= Number(pack["buyLimit"]))
                    {
                        ret = ServerErrorCode.PRODUCT_NOT_SELL;
                        return null;
                    }
                    if (!Pay(record, Number(product["costId"]), changes, out ret))
                    {
                        return null;
                    }
                    Grant(record, Number(product["rewardId"]), changes);
                    state["buyCount"] = Number(state["buyCount"]) + 1;
                    Report(changes, "giftPack", id, state);
                    return Changed(changes);
                }
                case "CdKey.exchange":
                    if (string.IsNullOrEmpty(Text(p["cdKey"])))
                    {
                        ret = ServerErrorCode.ILLEGAL_CD_KEY;
                        return null;
                    }
                    return Changed(changes);
                case "CheckInReward.checkIn":
                {
                    NewDay(record);
                    JsonObject checkIn = (JsonObject)record["checkInReward"];
                    if (checkIn["checkIn"]?.GetValue<bool>() == true)
                    {
                        // Today's reward was taken: nothing more is given.
                        return Changed(changes);
                    }
                    List<int> days = ShopTables.CheckInDays(out int sequenceId);
                    JsonObject sequence = (JsonObject)checkIn["sequence"];
                    int index = Number(sequence["sequenceIndex"]) % days.Count;
                    Grant(record, days[index], changes);
                    sequence["sequenceIndex"] = index + 1;
                    sequence["sequenceId"] = sequenceId;
                    checkIn["checkIn"] = true;
                    checkIn["checkInTime"] = Now;
                    changes["checkInReward"] = checkIn.DeepClone();
                    return Changed(changes);
                }
                case "DailyQuests.getReward":
                {
                    NewDay(record);
                    int id = Number(p["dailyQuestsId"]);
                    JsonObject quest = Entry(record, "dailyQuests", id);
                    int target;
                    if (quest["claim"]?.GetValue<bool>() == true || !ShopTables.Quests().TryGetValue(id, out target) || Number(quest["count"]) < target)
                    {
                        return Changed(changes);
                    }
                    quest["claim"] = true;
                    Grant(record, Number(quest["rewardId"]), changes);
                    Report(changes, "dailyQuests", id, quest);
                    if (id != QuestCompleteAll)
                    {
                        CountQuest(record, QuestCompleteAll, changes);
                    }
                    return Changed(changes);
                }
                case "AdModule.tradeAdRewards":
                {
                    NewDay(record);
                    JsonObject ads = AdCounts(record);
                    List<int> rewards = ShopTables.AdRewards(out int limit, out int lastRewardId);
                    int watched = Number(ads["tradeAdRewardsWatchCount"]);
                    if (watched >= limit || watched >= rewards.Count)
                    {
                        ret = ServerErrorCode.WATCH_AD_REWARDS_COUNT_REACH_LIMIT;
                        return null;
                    }
                    Grant(record, rewards[watched], changes);
                    ads["tradeAdRewardsWatchCount"] = ++watched;
                    if (watched == limit)
                    {
                        Grant(record, lastRewardId, changes);
                    }
                    JsonObject reply = Changed(changes);
                    reply["redisData"] = new JsonObject { ["adModule"] = ads.DeepClone() };
                    return reply;
                }
                case "AdModule.spinMantoReward":
                {
                    NewDay(record);
                    JsonObject ads = AdCounts(record);
                    List<int> pool = ShopTables.SpinPool(Number(record["user"]["level"]), out int limit);
                    int spins = Number(ads["spinMantoRewardCount"]);
                    if (spins >= limit)
                    {
                        ret = ServerErrorCode.SPIN_MANTO_REWARD_REACH_LIMIT;
                        return null;
                    }
                    int rewardId = pool.Count > 0 ? pool[0] : 0;
                    Grant(record, rewardId, changes);
                    ads["spinMantoRewardCount"] = spins + 1;
                    JsonObject reply = Changed(changes);
                    reply["redisData"] = new JsonObject { ["adModule"] = ads.DeepClone() };
                    reply["spinRewardId"] = rewardId;
                    return reply;
                }
                case "TimeReward.getReward":
                {
                    int rewardId = Number(p["rewardId"]);
                    if (ShopTables.TimeRewardIds().Contains(rewardId))
                    {
                        Grant(record, rewardId, changes);
                    }
                    return Changed(changes);
                }
            }
            return null;
        }

        /// <summary>
        /// After any answer: a login's or registration's record starts the new day's state (the
        /// answer's copy too), and an action that counts towards a daily quest adds to its count
        /// and answers the quest in its changeObject.
        /// </summary>
        internal static void AfterAnswer(Players players, int userId, string name, ServerErrorCode ret, JsonNode data)
        {
            JsonObject reply = data as JsonObject;
            if (ret != ServerErrorCode.NO_ERROR || reply == null)
            {
                return;
            }
            JsonObject userData = reply["userData"] as JsonObject;
            if ((name == "User.login" || name == "User.register") && userData != null)
            {
                JsonObject record = players.Record(Number(userData["userId"]));
                if (record != null)
                {
                    NewDay(record);
                    userData["checkInReward"] = record["checkInReward"].DeepClone();
                    userData["dailyQuests"] = record["dailyQuests"].DeepClone();
                    userData["giftPack"] = record["giftPack"]?.DeepClone();
                    reply["redisData"] = record["redisData"].DeepClone();
                }
                return;
            }
            int questId;
            JsonObject changes = reply["changeObject"] as JsonObject;
            JsonObject player = players.Record(userId);
            if (changes != null && player != null && QuestActions.TryGetValue(name, out questId))
            {
                NewDay(player);
                CountQuest(player, questId, changes);
            }
        }

        private static JsonObject Changed(JsonObject changes)
        {
            return new JsonObject { ["changeObject"] = changes };
        }

        /// <summary>
        /// On the player's first request of a UTC day: today's check-in is open again, the daily
        /// quests start at zero (each naming its reward, reward id 2130 + quest id) and the ad
        /// counts at zero. A new player's check-in gets its sequence here.
        /// </summary>
        private static void NewDay(JsonObject record)
        {
            int day = Now / SecondsPerDay;
            JsonObject checkIn = record["checkInReward"] as JsonObject;
            if (checkIn == null || checkIn["sequence"] == null)
            {
                checkIn = new JsonObject { ["sequence"] = new JsonObject { ["sequenceIndex"] = 0, ["sequenceId"] = 0 }, ["checkInTime"] = 0 };
                record["checkInReward"] = checkIn;
            }
            if (Number(record["shopDay"]) == day)
            {
                return;
            }
            record["shopDay"] = day;
            checkIn["checkIn"] = false;
            JsonObject quests = new JsonObject();
            foreach (int id in ShopTables.Quests().Keys)
            {
                quests[id.ToString()] = new JsonObject { ["id"] = id, ["count"] = 0, ["claim"] = false, ["rewardId"] = 2130 + id };
            }
            record["dailyQuests"] = new JsonObject { ["main"] = quests, ["refreshTime"] = day * SecondsPerDay };
            JsonObject redis = new JsonObject();
            redis["adModule"] = new JsonObject { ["tradeAdRewardsWatchCount"] = 0, ["spinMantoRewardCount"] = 0, ["adRefreshWestShopCount"] = 0, ["vipSkipAdCount"] = 0 };
            record["redisData"] = redis;
            foreach (KeyValuePair<string, JsonNode> pack in ShopTables.Config("giftPack.json"))
            {
                if (Number(pack.Value["refreshTime"]) > 0)
                {
                    JsonObject state = Entry(record, "giftPack", int.Parse(pack.Key));
                    state["refreshTime"] = (day + 1) * SecondsPerDay;
                    state["buyCount"] = 0;
                }
            }
        }

        private static JsonObject AdCounts(JsonObject record)
        {
            return (JsonObject)record["redisData"]["adModule"];
        }

        /// <summary>One more towards the quest, up to its target; answered in changes.</summary>
        private static void CountQuest(JsonObject record, int id, JsonObject changes)
        {
            int target;
            if (!ShopTables.Quests().TryGetValue(id, out target))
            {
                return;
            }
            JsonObject quest = Entry(record, "dailyQuests", id);
            quest["count"] = Math.Min(target, Number(quest["count"]) + 1);
            Report(changes, "dailyQuests", id, quest);
        }

        /// <summary>The entry of the record's module "main" by id, made if missing.</summary>
        private static JsonObject Entry(JsonObject record, string module, int id)
        {
            JsonObject stored = record[module] as JsonObject;
            if (stored == null)
            {
                stored = new JsonObject();
                record[module] = stored;
            }
            JsonObject main = stored["main"] as JsonObject;
            if (main == null)
            {
                main = new JsonObject();
                stored["main"] = main;
            }
            JsonObject entry = main[id.ToString()] as JsonObject;
            if (entry == null)
            {
                entry = new JsonObject { ["id"] = id };
                main[id.ToString()] = entry;
            }
            return entry;
        }

        /// <summary>The entry as it now stands, in changes by module and id.</summary>
        private static void Report(JsonObject changes, string module, int id, JsonObject entry)
        {
            JsonObject changed = changes[module] as JsonObject;
            if (changed == null)
            {
                changed = new JsonObject { ["main"] = new JsonObject() };
                changes[module] = changed;
            }
            changed["main"][id.ToString()] = entry.DeepClone();
        }

        /// <summary>
        /// Takes the cost row's objects from the record if it holds them all; else nothing is
        /// taken and ret names the first that is short.
        /// </summary>
        private static bool Pay(JsonObject record, int costId, JsonObject changes, out ServerErrorCode ret)
        {
            ret = ServerErrorCode.NO_ERROR;
            List<KeyValuePair<string, long>> cost = ShopTables.Rows("cost", costId);
            foreach (KeyValuePair<string, long> item in cost)
            {
                ShopTables.Objects().TryGetValue(item.Key, out KeyValuePair<string, int> obj);
                JsonObject entry = obj.Key == null ? null : record[obj.Key]?["main"]?[obj.Value.ToString()] as JsonObject;
                if (entry == null || !ShopTables.Counted.Contains(obj.Key) || Count(entry) < item.Value)
                {
                    ret = item.Key == "resourceGold" ? ServerErrorCode.GOLD_NOT_ENOUGH
                        : item.Key == "resourceDollar" ? ServerErrorCode.DOLLAR_NOT_ENOUGH : ServerErrorCode.OBJECT_NOT_ENOUGH;
                    return false;
                }
            }
            foreach (KeyValuePair<string, long> item in cost)
            {
                Add(record, item.Key, -item.Value, changes);
            }
            return true;
        }

        /// <summary>Adds the reward row's objects that are counted to the record.</summary>
        private static void Grant(JsonObject record, int rewardId, JsonObject changes)
        {
            foreach (KeyValuePair<string, long> item in ShopTables.Rows("reward", rewardId))
            {
                Add(record, item.Key, item.Value, changes);
            }
        }

        private static void Add(JsonObject record, string key, long count, JsonObject changes)
        {
            JsonObject entry = CountEntry(record, key, out int id, out string module);
            if (entry != null)
            {
                entry["count"] = Count(entry) + count;
                Report(changes, module, id, entry);
            }
        }

        /// <summary>
        /// The record's entry of an object that is held by count (resource, ore, material, ...),
        /// found by its object key; null for one that is not (a foreman, a membership).
        /// </summary>
        private static JsonObject CountEntry(JsonObject record, string key, out int id, out string module)
        {
            if (!ShopTables.Objects().TryGetValue(key, out KeyValuePair<string, int> obj) || !ShopTables.Counted.Contains(obj.Key))
            {
                id = 0;
                module = null;
                return null;
            }
            id = obj.Value;
            module = obj.Key;
            return Entry(record, module, id);
        }

        private static long Count(JsonObject entry)
        {
            string text = Text(entry["count"]);
            long count;
            return long.TryParse(text, out count) ? count : Number(entry["count"]);
        }
    }

    /// <summary>The game's tables that the shop area's actions read, each read once.</summary>
    internal static class ShopTables
    {
        /// <summary>The object types held by count, each a module of the player's record.</summary>
        public static readonly HashSet<string> Counted = new HashSet<string>
        {
            "resource", "ore", "material", "complex", "food", "speedUpProps", "cowboyPiece", "cowboyPackage", "equipmentMaterial",
        };

        private static readonly Dictionary<string, object> Cache = new Dictionary<string, object>();

        private static T Once<T>(string name, Func<T> read)
        {
            lock (Cache)
            {
                object value;
                if (!Cache.TryGetValue(name, out value))
                {
                    value = read();
                    Cache[name] = value;
                }
                return (T)value;
            }
        }

        /// <summary>A text source with its parts (name.txtpb, name.*.txtpb), comment lines left out.</summary>
        private static string Source(string name)
        {
            List<string> files = new List<string> { Path.Combine(Players.StreamingAssets, name + ".txtpb") };
            files.AddRange(Directory.GetFiles(Players.StreamingAssets, name + ".*.txtpb"));
            List<string> lines = new List<string>();
            foreach (string file in files)
            {
                foreach (string line in File.ReadAllLines(file))
                {
                    if (!line.TrimStart().StartsWith("#"))
                    {
                        lines.Add(line);
                    }
                }
            }
            return string.Join("\n", lines);
        }

        /// <summary>A JSON config's rows ("config" keyed by id).</summary>
        public static JsonObject Config(string file)
        {
            return Once(file, () => JsonNode.Parse(File.ReadAllText(Path.Combine(Players.StreamingAssets, file)))["config"] as JsonObject);
        }

        /// <summary>A JSON config's row by id; null if none.</summary>
        public static JsonObject Row(string file, int id)
        {
            return Config(file)[id.ToString()] as JsonObject;
        }

        /// <summary>The objects and counts of a cost or reward row; none for an unknown id.</summary>
        public static List<KeyValuePair<string, long>> Rows(string table, int id)
        {
            Dictionary<int, List<KeyValuePair<string, long>>> rows = Once(table, () =>
            {
                Dictionary<int, List<KeyValuePair<string, long>>> read = new Dictionary<int, List<KeyValuePair<string, long>>>();
                string[] entries = Regex.Split(Source(table), @"(?=\bconfig\s*\{\s*key:)");
                foreach (string entry in entries)
                {
                    Match key = Regex.Match(entry, @"^config\s*\{\s*key:\s*(\d+)");
                    if (!key.Success)
                    {
                        continue;
                    }
                    List<KeyValuePair<string, long>> list = new List<KeyValuePair<string, long>>();
                    foreach (Match item in Regex.Matches(entry, @"list\s*\{\s*key:\s*""([^""]+)""\s*count:\s*(\d+)"))
                    {
                        list.Add(new KeyValuePair<string, long>(item.Groups[1].Value, long.Parse(item.Groups[2].Value)));
                    }
                    read[int.Parse(key.Groups[1].Value)] = list;
                }
                return read;
            });
            List<KeyValuePair<string, long>> found;
            return rows.TryGetValue(id, out found) ? found : new List<KeyValuePair<string, long>>();
        }

        /// <summary>Object keys with their type and fid.</summary>
        public static Dictionary<string, KeyValuePair<string, int>> Objects()
        {
            return Once("object", () =>
            {
                Dictionary<string, KeyValuePair<string, int>> read = new Dictionary<string, KeyValuePair<string, int>>();
                foreach (Match m in Regex.Matches(Source("object"), @"key:\s*""([^""]+)""\s*type:\s*""([^""]+)""\s*fid:\s*(\d+)"))
                {
                    read[m.Groups[1].Value] = new KeyValuePair<string, int>(m.Groups[2].Value, int.Parse(m.Groups[3].Value));
                }
                return read;
            });
        }

        /// <summary>The reward ids of the check-in days of the sequence that "start" names.</summary>
        public static List<int> CheckInDays(out int sequenceId)
        {
            string text = Source("checkInReward");
            sequenceId = int.Parse(Regex.Match(text, @"start:\s*(\d+)").Groups[1].Value);
            foreach (Match m in Regex.Matches(text, @"list\s*\{\s*key:\s*(\d+)\s*value\s*\{\s*list:\s*\[([^\]]*)\]"))
            {
                if (int.Parse(m.Groups[1].Value) == sequenceId)
                {
                    return Numbers(m.Groups[2].Value);
                }
            }
            return new List<int>();
        }

        /// <summary>The unlocked daily quests by id, with the count each needs.</summary>
        public static Dictionary<int, int> Quests()
        {
            return Once("dailyQuests", () =>
            {
                Dictionary<int, int> read = new Dictionary<int, int>();
                foreach (Match m in Regex.Matches(Source("dailyQuests"), @"config\s*\{\s*key:\s*(\d+)\s*value\s*\{([^}]*)\}"))
                {
                    if (Regex.IsMatch(m.Groups[2].Value, @"isUnlock:\s*true"))
                    {
                        Match count = Regex.Match(m.Groups[2].Value, @"\bcount:\s*(\d+)");
                        read[int.Parse(m.Groups[1].Value)] = count.Success ? int.Parse(count.Groups[1].Value) : 0;
                    }
                }
                return read;
            });
        }

        /// <summary>The free ad rewards in watching order, their limit and the big prize.</summary>
        public static List<int> AdRewards(out int limit, out int lastRewardId)
        {
            string text = Source("adModule");
            Match ads = Regex.Match(text, @"adRewards\s*\{([^}]*)\}");
            limit = int.Parse(Regex.Match(ads.Groups[1].Value, @"limitCount:\s*(\d+)").Groups[1].Value);
            lastRewardId = int.Parse(Regex.Match(ads.Groups[1].Value, @"lastRewardId:\s*(\d+)").Groups[1].Value);
            return Numbers(Regex.Match(ads.Groups[1].Value, @"rewardIds:\s*\[([^\]]*)\]").Groups[1].Value);
        }

        /// <summary>The spin wheel's rewards for a player level, in their order, and the daily limit.</summary>
        public static List<int> SpinPool(int level, out int limit)
        {
            string text = Source("adModule");
            limit = int.Parse(Regex.Match(text, @"triggerLimit:\s*(\d+)").Groups[1].Value);
            SortedDictionary<int, int> byOrder = new SortedDictionary<int, int>();
            Match pool = Regex.Match(text, @"pools\s*\{\s*key:\s*" + level + @"\s+value\s*\{(.*)$", RegexOptions.Multiline);
            foreach (Match m in Regex.Matches(pool.Groups[1].Value, @"rewardId:\s*(\d+)\s*order:\s*(\d+)"))
            {
                byOrder[int.Parse(m.Groups[2].Value)] = int.Parse(m.Groups[1].Value);
            }
            return new List<int>(byOrder.Values);
        }

        /// <summary>The reward ids of the timed rewards.</summary>
        public static HashSet<int> TimeRewardIds()
        {
            return Once("timeReward", () =>
            {
                HashSet<int> read = new HashSet<int>();
                JsonObject config = JsonNode.Parse(File.ReadAllText(Path.Combine(Players.StreamingAssets, "timeReward.json")))["config"] as JsonObject;
                foreach (KeyValuePair<string, JsonNode> row in config)
                {
                    read.Add(Actions.Number(row.Value["rewardId"]));
                }
                return read;
            });
        }

        private static List<int> Numbers(string list)
        {
            List<int> numbers = new List<int>();
            foreach (string item in list.Split(','))
            {
                if (item.Trim().Length > 0)
                {
                    numbers.Add(int.Parse(item.Trim()));
                }
            }
            return numbers;
        }
    }
}
