// The game server's stand-in, the mines' side: mines, foremen, orders and trade, fuse slots, train
// orders, storage, sales and speed-up props. As in Actions.cs, what a request states is applied to
// the player's record and answered in "changeObject" by module: the mine unlocked, activated or
// sped up, the counts that the client collected, the goods and counts handed in or sold, the slot,
// foreman or prop chosen. The game's own tables (Assets/StreamingAssets), which a server shares
// with its client, give what follows from them: an unlock's time, a mine's product lines, a fuse's
// time, a prop's effect time, an object's module, and the fixed rewards that a table names (an
// order's, a sale's price, a mine's activation reward). No cost is taken and nothing is drawn at
// random: those are the real server's rules.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace GameServerStandIn
{
    internal static partial class Actions
    {
        /// <summary>Types of object whose count a module keeps under main[fid].count.</summary>
        private static readonly HashSet<string> CountedTypes = new HashSet<string>
        {
            "resource", "ore", "material", "complex", "food", "speedUpProps",
        };

        /// <summary>Answers the mines' side's actions; false for any other.</summary>
        private static bool Mines(JsonObject record, string name, JsonObject p, out JsonNode reply)
        {
            Changes c = new Changes(record);
            int now = Now();
            switch (name)
            {
                case "Manto.unlockManto":
                {
                    int id = Number(p["mantoId"]);
                    JsonObject config = Tables.Json("manto.json")["config"][id.ToString()] as JsonObject;
                    int time = config == null ? 0 : Number(config["unlock"]["costTime"]);
                    c.Set("manto", id, new JsonObject { ["status"] = 3, ["unlockTime"] = now + time });
                    break;
                }
                case "Manto.speedUpMantoUnlockByType":
                    // Dollars finish the unlock; how much an ad, a share or a VIP privilege takes
                    // off is the real server's rule.
                    if (Text(p["speedUpType"]) == "isUsingDollar")
                    {
                        c.Set("manto", Number(p["mantoId"]), new JsonObject { ["unlockTime"] = now });
                    }
                    break;
                case "Manto.activateManto":
                {
                    int id = Number(p["mantoId"]);
                    JsonObject config = (JsonObject)Tables.Json("manto.json")["config"][id.ToString()];
                    c.Set("manto", id, new JsonObject { ["status"] = 5 });
                    foreach (string line in new[] { "goldLine", "oreLine" })
                    {
                        int configId = Number(config[line]);
                        if (configId != 0)
                        {
                            c.AddLine(configId, id, now);
                        }
                    }
                    // The next mine is now seen, locked, until the player unlocks it.
                    JsonObject next = c.Entry("manto", id + 1);
                    if (Tables.Json("manto.json")["config"][(id + 1).ToString()] != null && Number(next["status"]) == 0)
                    {
                        c.Set("manto", id + 1, new JsonObject { ["status"] = 2 });
                    }
                    c.Reward(Number(config["activateRewardId"]), 1);
                    break;
                }
                case "Manto.collect":
                    // Each line's count, as the client counted it, goes into its object's count;
                    // the line then starts over from its last whole unit of time.
                    foreach (JsonNode manto in List(p["mantos"]))
                    {
                        foreach (JsonNode item in List(manto["lines"]))
                        {
                            int instanceId = Number(item["instanceId"]);
                            JsonObject line = c.Entry("productLine", instanceId);
                            JsonObject config = Tables.Json("productLine.json")["config"][Number(line["configId"]).ToString()] as JsonObject;
                            if (config == null)
                            {
                                continue;
                            }
                            c.Add(Text(config["key"]), Number(item["count"]));
                            int settle = Number(line["settleTime"]);
                            int unit = Math.Max(1, Number(line["unitTime"]));
                            int end = Number(line["effectTime"]) > 0 ? Math.Min(now, Number(line["effectTime"])) : now;
                            c.Set("productLine", instanceId, new JsonObject
                            {
                                ["settleTime"] = settle + Math.Max(0, end - settle) / unit * unit,
                                ["current"] = 0,
                            });
                        }
                    }
                    break;
                default:
                    reply = null;
                    return false;
            }
            reply = c.Reply();
            return true;
        }

        /// <summary>A param that is a list, sent as a list or as its JSON text.</summary>
        private static IEnumerable<JsonNode> List(JsonNode node)
        {
            if (node != null && node.GetValueKind() == System.Text.Json.JsonValueKind.String)
            {
                node = JsonNode.Parse(node.GetValue<string>());
            }
            return node as JsonArray ?? new JsonArray();
        }

        /// <summary>
        /// The changes of one request: each is written into the player's record and into the
        /// answer's changeObject, by module, as the handlers read them (module.main[id] entries and
        /// module-level fields).
        /// </summary>
        private sealed class Changes
        {
            private readonly JsonObject _record;
            private readonly JsonObject _change = new JsonObject();

            public Changes(JsonObject record)
            {
                _record = record;
            }

            public JsonObject Module(string module)
            {
                JsonObject stored = _record[module] as JsonObject;
                if (stored == null)
                {
                    stored = new JsonObject();
                    _record[module] = stored;
                }
                return stored;
            }

            /// <summary>The stored entry main[id] of a module (made, with its id, if there is none).</summary>
            public JsonObject Entry(string module, int id)
            {
                JsonObject main = Module(module)["main"] as JsonObject;
                if (main == null)
                {
                    main = new JsonObject();
                    Module(module)["main"] = main;
                }
                JsonObject entry = main[id.ToString()] as JsonObject;
                if (entry == null)
                {
                    entry = new JsonObject { ["id"] = id };
                    main[id.ToString()] = entry;
                }
                return entry;
            }

            /// <summary>Fields of main[id]; the answer carries the whole entry.</summary>
            public void Set(string module, int id, JsonObject fields)
            {
                JsonObject entry = Entry(module, id);
                foreach (KeyValuePair<string, JsonNode> pair in fields)
                {
                    entry[pair.Key] = pair.Value == null ? null : pair.Value.DeepClone();
                }
                JsonObject changed = _change[module] as JsonObject ?? new JsonObject();
                JsonObject main = changed["main"] as JsonObject ?? new JsonObject();
                main[id.ToString()] = entry.DeepClone();
                changed["main"] = main;
                _change[module] = changed;
            }

            /// <summary>A module-level field (next to main).</summary>
            public void Top(string module, string key, JsonNode value)
            {
                Module(module)[key] = value == null ? null : value.DeepClone();
                JsonObject changed = _change[module] as JsonObject ?? new JsonObject();
                changed[key] = value == null ? null : value.DeepClone();
                _change[module] = changed;
            }

            /// <summary>Adds count (less than 0 takes) to the object of key, in the module of its type.</summary>
            public void Add(string key, long count)
            {
                string type;
                int fid;
                if (key == null || !Tables.Object(key, out type, out fid) || !CountedTypes.Contains(type))
                {
                    Console.WriteLine("game server stand-in: no count kept for " + key);
                    return;
                }
                if (type == "resource" && fid == 3 && count > 0) { AddExp(_record, _change, (int)count); return; }   // exp raises the level (Actions.Cowboys.cs)
                JsonObject entry = Entry(type, fid);
                long have;
                long.TryParse(Actions.Text(entry["count"]), out have);
                Set(type, fid, new JsonObject { ["count"] = Math.Max(0, have + count) });
            }

            /// <summary>The objects of a reward of the tables, times a count.</summary>
            public void Reward(int rewardId, long times)
            {
                foreach (KeyValuePair<string, long> item in Tables.Reward(rewardId))
                {
                    Add(item.Key, item.Value * times);
                }
            }

            /// <summary>A new product line of a mine, producing from now.</summary>
            public void AddLine(int configId, int mantoId, int now)
            {
                JsonObject config = (JsonObject)Tables.Json("productLine.json")["config"][configId.ToString()];
                int id = Number(Module("productLine")["maxId"]) + 1;
                Top("productLine", "maxId", id);
                Set("productLine", id, new JsonObject
                {
                    ["configId"] = configId,
                    ["mantoId"] = mantoId,
                    ["type"] = 0,
                    ["unitTime"] = Number(config["time"]),
                    ["activated"] = true,
                    ["settleTime"] = now,
                    ["current"] = 0,
                    ["effectTime"] = 0,
                    ["speed"] = 1,
                });
            }

            public JsonObject Reply()
            {
                return new JsonObject { ["changeObject"] = _change };
            }
        }

        /// <summary>The game's own tables, read from Assets/StreamingAssets once.</summary>
        private static class Tables
        {
            private static readonly Dictionary<string, JsonObject> Files = new Dictionary<string, JsonObject>();
            private static Dictionary<string, KeyValuePair<string, int>> _objects;
            private static Dictionary<int, List<KeyValuePair<string, long>>> _rewards;

            public static JsonObject Json(string file)
            {
                lock (Files)
                {
                    JsonObject json;
                    if (!Files.TryGetValue(file, out json))
                    {
                        json = (JsonObject)JsonNode.Parse(File.ReadAllText(Path.Combine(Players.StreamingAssets, file)));
                        Files[file] = json;
                    }
                    return json;
                }
            }

            /// <summary>The text-form sources of a shared table: the main file and its parts.</summary>
            private static string Source(string table)
            {
                string text = string.Empty;
                foreach (string path in Directory.GetFiles(Players.StreamingAssets, table + ".*txtpb"))
                {
                    text += File.ReadAllText(path) + "\n";
                }
                return text;
            }

            public static bool Object(string key, out string type, out int fid)
            {
                lock (Files)
                {
                    if (_objects == null)
                    {
                        _objects = new Dictionary<string, KeyValuePair<string, int>>();
                        foreach (Match m in Regex.Matches(Source("object"), @"config \{ key: ""(\w+)"" type: ""(\w+)"" fid: (\d+)"))
                        {
                            _objects[m.Groups[1].Value] = new KeyValuePair<string, int>(m.Groups[2].Value, int.Parse(m.Groups[3].Value));
                        }
                    }
                    KeyValuePair<string, int> found;
                    bool known = _objects.TryGetValue(key, out found);
                    type = found.Key;
                    fid = found.Value;
                    return known;
                }
            }

            public static List<KeyValuePair<string, long>> Reward(int rewardId)
            {
                lock (Files)
                {
                    if (_rewards == null)
                    {
                        _rewards = new Dictionary<int, List<KeyValuePair<string, long>>>();
                        foreach (string row in Regex.Split(Source("reward"), @"(?=config \{ key: \d+ value)"))
                        {
                            Match id = Regex.Match(row, @"^config \{ key: (\d+) value");
                            if (!id.Success)
                            {
                                continue;
                            }
                            List<KeyValuePair<string, long>> list = new List<KeyValuePair<string, long>>();
                            foreach (Match m in Regex.Matches(row, @"list \{ key: ""(\w+)"" count: (\d+)"))
                            {
                                list.Add(new KeyValuePair<string, long>(m.Groups[1].Value, long.Parse(m.Groups[2].Value)));
                            }
                            _rewards[int.Parse(id.Groups[1].Value)] = list;
                        }
                    }
                    List<KeyValuePair<string, long>> found;
                    return _rewards.TryGetValue(rewardId, out found) ? found : new List<KeyValuePair<string, long>>();
                }
            }
        }
    }
}
