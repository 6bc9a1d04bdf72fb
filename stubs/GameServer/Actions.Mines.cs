// The game server's stand-in, the mines' side: mines, foremen, orders and trade, fuse slots, train
// orders, storage, sales and speed-up props. As in Actions.cs, what a request states is applied to
// the player's record and answered in "changeObject" by module: the mine unlocked, activated or
// sped up, the counts that the client collected, the goods handed in, donated or sold, the slot,
// foreman or prop chosen. The game's own tables (Assets/StreamingAssets, read by the helpers of
// Actions.Cowboys.cs), which a server shares with its client, give what follows from them: an
// unlock's time and the share of it that an ad takes off, a mine's product lines, the goods an
// order or a trade or a fuse takes, a fuse's time, a skill's or a prop's effect time, and the fixed
// rewards that a table names (a mine's activation reward, an order's, a trade's, an order chest's,
// a fused good, a sale's price). No cost is taken (the gold, dollars or tickets that an unlock,
// upgrade or speed-up costs), and nothing is drawn at random: a new trade is the next of its pool,
// a train's orders are its pools'. A train runs for a day, a made-up length that no table gives. A
// mine's mileage is the gold that its collects brought in; a mileage reward of the table is given
// once, when claimed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    internal static partial class Actions
    {
        private const int TrainSeconds = 86400;

        /// <summary>Answers the mines' side's actions; false for any other.</summary>
        private static bool Mines(Players players, int userId, JsonObject record, string name, JsonObject p, out JsonNode reply)
        {
            Changes c = new Changes(record);
            int now = Now;
            reply = null;
            switch (name)
            {
                case "Manto.unlockManto":
                {
                    string id = Text(p["mantoId"]);
                    int time = Number(Json("manto.json")["config"][id]?["unlock"]?["costTime"]);
                    Put(record, c.Change, "manto", id, new JsonObject { ["status"] = 3, ["unlockTime"] = now + time });
                    break;
                }
                case "Manto.speedUpMantoUnlockByType":
                {
                    // Dollars finish the unlock; a page followed, liked, shared or an invite takes off
                    // the time the game's table gives (common.json saveTime), and a follow, like or
                    // share counts once (the user's socialStatus); an ad, while the mine's viewAdCount
                    // is under its row's viewAdLimit (manto.json), takes minusPercentage percent of the
                    // time left, all of it at or below viewAdMinimumTime, and counts; how much a VIP
                    // privilege takes off is the real server's rule.
                    string type = Text(p["speedUpType"]), id = Text(p["mantoId"]);
                    int save = Number(Json("common.json")["config"]["saveTime"][type]);
                    JsonObject mine = Entry(record, "manto", id);
                    JsonNode row = type == "isViewAd" ? Json("manto.json")["config"][id] : null;
                    if (row != null && Number(mine["viewAdCount"]) < Number(row["viewAdLimit"]))
                    {
                        int left = Math.Max(0, Number(mine["unlockTime"]) - now);
                        save = left > Number(row["viewAdMinimumTime"]) ? left * Number(row["minusPercentage"]) / 100 : left;
                        Put(record, c.Change, "manto", id, new JsonObject { ["viewAdCount"] = Number(mine["viewAdCount"]) + 1 });
                    }
                    if (type == "isUsingDollar" || save > 0)
                    {
                        int end = type == "isUsingDollar" ? now : Math.Max(now, Number(mine["unlockTime"]) - save);
                        Put(record, c.Change, "manto", id, new JsonObject { ["unlockTime"] = end });
                    }
                    if (save > 0 && type != "isFbInvite" && row == null)
                    {
                        JsonObject status = Module((JsonObject)record["user"], "socialStatus");
                        status[type] = true;
                        c.Change["user"] = new JsonObject { ["socialStatus"] = status.DeepClone() };
                    }
                    break;
                }
                case "Manto.activateManto":
                {
                    int id = Number(p["mantoId"]);
                    JsonObject config = (JsonObject)Json("manto.json")["config"][id.ToString()];
                    Put(record, c.Change, "manto", id.ToString(), new JsonObject { ["status"] = 5 });
                    foreach (string line in new[] { "goldLine", "oreLine" })
                    {
                        if (Number(config[line]) != 0)
                        {
                            c.AddLine(Number(config[line]), id, now);
                        }
                    }
                    // The next mine is now seen, locked, until the player unlocks it.
                    string next = (id + 1).ToString();
                    if (Json("manto.json")["config"][next] != null && Number(Entry(record, "manto", next)["status"]) == 0)
                    {
                        Put(record, c.Change, "manto", next, new JsonObject { ["id"] = id + 1, ["status"] = 2 });
                    }
                    c.Reward(Number(config["activateRewardId"]), 1);
                    c.OpenByMine(id);
                    break;
                }
                case "Manto.collect":
                    // Each line's count, as the client counted it, goes into its object's count;
                    // the line then starts over from its last whole unit of time.
                    foreach (JsonNode manto in List(p["mantos"]))
                    {
                        foreach (JsonNode item in List(manto["lines"]))
                        {
                            string instanceId = Text(item["instanceId"]);
                            JsonObject line = Entry(record, "productLine", instanceId);
                            JsonNode config = Json("productLine.json")["config"][Text(line["configId"]) ?? "0"];
                            if (config == null)
                            {
                                continue;
                            }
                            c.Give(Text(config["key"]), Long(item["count"]));
                            Mileage(c, Text(manto["mantoId"]), Text(config["key"]) == "resourceGold" ? Long(item["count"]) : 0, 0);
                            int settle = Number(line["settleTime"]);
                            int unit = Math.Max(1, Number(line["unitTime"]));
                            int end = Number(line["effectTime"]) > 0 ? Math.Min(now, Number(line["effectTime"])) : now;
                            Put(record, c.Change, "productLine", instanceId, new JsonObject
                            {
                                ["settleTime"] = settle + Math.Max(0, end - settle) / unit * unit,
                                ["current"] = 0,
                            });
                        }
                    }
                    break;
                case "Manto.getMileageReward":
                {
                    // A mine's mileage reward (manto.json's mileageRewards) claimed: its id kept, its reward given once.
                    string id = Text(p["mantoId"]);
                    int claimId = Number(p["claimId"]);
                    JsonNode reward = Json("manto.json")["mileageRewards"]?[id]?[claimId.ToString()];
                    if (reward != null && Mileage(c, id, 0, claimId))
                    {
                        c.Reward(Number(reward["rewardId"]), 1);
                    }
                    break;
                }

                case "Foreman.assignForeman":
                {
                    string mantoId = Text(p["mantoId"]);
                    foreach (KeyValuePair<string, JsonNode> other in Main(record, "foreman").ToList())
                    {
                        if (Text(other.Value["mantoId"]) == mantoId && other.Key != Text(p["foremanId"]))
                        {
                            Put(record, c.Change, "foreman", other.Key, new JsonObject { ["mantoId"] = 0 });
                        }
                    }
                    Put(record, c.Change, "foreman", Text(p["foremanId"]), new JsonObject { ["mantoId"] = Number(mantoId) });
                    break;
                }
                case "Foreman.removeForeman":
                    Put(record, c.Change, "foreman", Text(p["foremanId"]), new JsonObject { ["mantoId"] = 0 });
                    break;
                case "Foreman.triggerSkill":
                    // The skill works and then cools down for the times that the ability's growth
                    // table gives for the cowboy's grade, tier and level.
                    foreach (int id in List(p["foremanId"]).Select(n => Number(n)))
                    {
                        JsonObject foreman = Entry(record, "foreman", id.ToString());
                        JsonObject level = Row(Row(Row(Table("ability"), "abilityGrowthConfig", Text(foreman["grade"])), "tiers",
                            Number(foreman["tier"]).ToString()), "levels", Math.Max(1, Number(foreman["level"])).ToString());
                        Put(record, c.Change, "foreman", id.ToString(), new JsonObject
                        {
                            ["effectTime"] = now + Number(level?["effectTime"]),
                            ["cooldown"] = now + Number(level?["cooldown"]),
                        });
                    }
                    break;
                case "Foreman.speedUpSkillCooldown":
                    Put(record, c.Change, "foreman", Text(p["foremanId"]), new JsonObject { ["cooldown"] = now });
                    break;

                case "Order.complete":
                {
                    // The order's count (its sequence's) times the count completed is handed in;
                    // its reward and points are as many times the unit's, as the order shows them.
                    string oreId = Text(p["oreId"]);
                    JsonObject order = Row(Table("order"), "config", oreId);
                    int sequenceId = Number(Entry(record, "order", oreId)["sequenceId"]);
                    List<JsonNode> sequence = All(order, "sequence").ToList();
                    int valid = sequenceId == 0 ? Number(order["start"])
                        : sequence.Any(s => Number(s["key"]) == sequenceId) ? sequenceId : Number(order["loopStart"]);
                    long count = Long(sequence.FirstOrDefault(s => Number(s["key"]) == valid)?["value"]);
                    long times = Math.Max(1, Long(p["completeCount"]));
                    int nextId = valid + 1 > Number(order["loopEnd"]) ? Number(order["loopStart"]) : valid + 1;
                    Put(record, c.Change, "order", oreId, new JsonObject { ["id"] = Number(oreId), ["sequenceId"] = nextId });
                    c.Give("ore" + oreId, -count * times);
                    JsonObject unit = Row(Table("order"), "unitTradeRewardId", oreId);
                    c.Reward(Number(unit?["rewardId"]), count * times);
                    reply = c.OrderPoints(Long(unit?["rewardPoints"]) * count * times);
                    break;
                }
                case "Trade.refreshTrade":
                    // Every trade gets its pool's first trade for the player's level; an exchange
                    // is open once the exchange system is.
                    foreach (JsonNode trade in All(Table("trade"), "config").Select(t => t["value"]))
                    {
                        c.NewTrade(Text(trade["id"]), Text(trade["type"]), 0);
                    }
                    c.Top("trade", "exchangeGroup", new JsonObject { ["refreshTime"] = now, ["nextRefreshTime"] = 0 });
                    break;
                case "Trade.completeTrade":
                {
                    string tradeId = Text(p["tradeId"]);
                    JsonObject held = Entry(record, "trade", tradeId);
                    string type = Text(Row(Table("trade"), "config", tradeId)["type"]);
                    JsonObject pool = c.TradePool(type, Number(held["createLevel"]), Text(held["configId"]));
                    long times = Number(held["superTradeEndTime"]) > now ? Math.Max(1, Number(held["superTradeMultiple"])) : 1;
                    foreach (JsonNode wanted in All(pool, "list"))
                    {
                        c.Give(Text(wanted["key"]), -Long(wanted["count"]));
                    }
                    foreach (JsonNode reward in All(pool, "rewards"))
                    {
                        c.Give(Text(reward["key"]), Long(reward["count"]) * times);
                    }
                    c.Reward(Number(pool?["rewardId"]), times);
                    c.NewTrade(tradeId, type, Number(held["configId"]));
                    break;
                }

                case "Composite.executeComposite":
                {
                    // The first empty open slot takes the fuse; its goods go in.
                    string complexId = Text(p["complexId"]);
                    JsonObject config = (JsonObject)Json("complex.json")["config"][complexId];
                    string slot = c.EmptySlot();
                    Put(record, c.Change, "fuseSlot", slot, new JsonObject
                    {
                        ["id"] = Number(slot), ["complexId"] = Number(complexId), ["completeTime"] = now + Number(config["fuseTime"]),
                    });
                    foreach (JsonNode good in All(Row(Table("cost"), "config", Text(config["costId"])), "list"))
                    {
                        c.Give(Text(good["key"]), -Long(good["count"]));
                    }
                    break;
                }
                case "Composite.collectComplex":
                {
                    string slot = Text(p["fuseSlotId"]);
                    string complexId = Text(Entry(record, "fuseSlot", slot)["complexId"]);
                    JsonNode config = Json("complex.json")["config"][complexId ?? "0"];
                    if (config != null)
                    {
                        c.Reward(Number(config["rewardId"]), 1);
                    }
                    Put(record, c.Change, "fuseSlot", slot, new JsonObject { ["complexId"] = 0, ["completeTime"] = 0 });
                    break;
                }
                case "Composite.unlockSlot":
                    c.Unlocked("fuseSlot", Text(p["fuseSlotId"]));
                    break;
                case "Composite.speedComposite":
                    Put(record, c.Change, "fuseSlot", Text(p["fuseSlotId"]), new JsonObject { ["completeTime"] = now });
                    break;

                case "Alliance.startTrade":
                {
                    // The train's orders are its pools', each with no donation yet; the round runs
                    // (cools down) until its deadline.
                    JsonObject alliance = players.Alliance(Number(p["allianceId"]));
                    if (alliance == null)
                    {
                        return false;
                    }
                    JsonObject orders = new JsonObject();
                    foreach (JsonNode pool in All(Table("allianceTrade"), "pools").Select(t => t["value"]))
                    {
                        orders[Text(pool["id"])] = new JsonObject { ["configId"] = Number(pool["id"]), ["donate"] = new JsonObject(), ["claim"] = new JsonArray() };
                    }
                    JsonObject trade = c.Child(c.Child(alliance, "activity"), "trade");
                    trade["last"] = trade["current"]?.DeepClone();
                    trade["current"] = new JsonObject { ["order"] = orders, ["deadline"] = now + TrainSeconds, ["cooldown"] = now + TrainSeconds };
                    reply = new JsonObject { ["activity"] = new JsonObject { ["trade"] = trade.DeepClone() }, ["changeObject"] = c.Change };
                    return true;
                }
                case "Alliance.donateTrade":
                {
                    JsonObject order = c.TrainOrder(players, p);
                    long donated = Long(p["donateCount"]);
                    if (order == null || donated <= 0)
                    {
                        reply = new JsonObject { ["changeObject"] = c.Change, ["donateCount"] = 0 };
                        return true;
                    }
                    JsonObject donate = c.Child(order, "donate");
                    donate[userId.ToString()] = Long(donate[userId.ToString()]) + donated;
                    JsonObject pool = Row(Table("allianceTrade"), "pools", Text(p["tradeConfigId"]));
                    c.Give(Text(All(pool, "list").First()["key"]), -donated);
                    reply = new JsonObject { ["changeObject"] = c.Change, ["donateCount"] = donated };
                    return true;
                }
                case "Alliance.claimTradeReward":
                {
                    // Every donor's reward; the extra one by rank is the real server's rule.
                    JsonObject order = c.TrainOrder(players, p);
                    JsonArray claim = order == null ? new JsonArray() : order["claim"] as JsonArray ?? new JsonArray();
                    JsonArray rewards = new JsonArray();
                    if (order != null && !claim.Any(u => Number(u) == userId))
                    {
                        claim.Add(userId);
                        order["claim"] = claim;
                        int rewardId = Number(Row(Table("allianceTrade"), "pools", Text(p["tradeConfigId"]))?["baseRewardId"]);
                        foreach (JsonNode item in All(Row(Table("reward"), "config", rewardId.ToString()), "list"))
                        {
                            rewards.Add(new JsonObject { ["key"] = Text(item["key"]), ["count"] = Long(item["count"]) });
                        }
                        c.Reward(rewardId, 1);
                    }
                    reply = new JsonObject { ["changeObject"] = c.Change, ["claim"] = claim.DeepClone(), ["rewardList"] = rewards };
                    return true;
                }

                case "Storage.upgradeStorage":
                {
                    string id = Text(p["id"]);
                    Put(record, c.Change, "storage", id, new JsonObject { ["id"] = Number(id), ["level"] = Math.Max(1, Number(Entry(record, "storage", id)["level"])) + 1 });
                    break;
                }

                case "Sell.sellProduct":
                {
                    // The goods go; their price is the first item of the object's reward, a unit each.
                    string key = Text(p["productKey"]);
                    long count = Long(p["productCount"]);
                    c.Give(key, -count);
                    c.Price(Row(Table("object"), "config", key), count);
                    break;
                }
                case "Sell.sellWeapon":
                case "Sell.sellArmor":
                {
                    string module = name == "Sell.sellWeapon" ? "weapon" : "armor";
                    string id = Text(p[module + "InstanceId"]);
                    JsonObject item = Entry(record, module, id);
                    Main(record, module).Remove(id);
                    c.Price(Row(Table("object"), "config", module + Text(item["configId"])), 1);
                    break;
                }

                case "SpeedUpProps.use":
                    c.UseProp(Text(p["speedUpPropsId"]), now);
                    break;

                default:
                    return OrderSections(record, name, p, out reply);
            }
            if (reply == null)
            {
                reply = new JsonObject { ["changeObject"] = c.Change };
            }
            return true;
        }

        /// <summary>
        /// A mine's mileage, manto's "mileage" by mine, into the record and the answer: maxGold, the gold
        /// its lines brought in (as the collect counted it), and claimIds, its mileage rewards claimed.
        /// True when claimId is claimed now.
        /// </summary>
        private static bool Mileage(Changes c, string mantoId, long gold, int claimId)
        {
            JsonObject mine = c.Child(c.Child(Module(c.Record, "manto"), "mileage"), mantoId);
            if (!(mine["claimIds"] is JsonArray claimed))
            {
                mine["claimIds"] = claimed = new JsonArray();
            }
            mine["maxGold"] = Long(mine["maxGold"]) + gold;
            bool claims = claimId != 0 && !claimed.Any(claim => Number(claim) == claimId);
            if (claims)
            {
                claimed.Add(claimId);
            }
            JsonObject changed = c.Child(c.Change, "manto");
            c.Child(changed, "main");
            c.Child(changed, "mileage")[mantoId] = mine.DeepClone();
            return claims;
        }

        /// <summary>Now, in Unix seconds, as the client's clock counts.</summary>
        private static int Now
        {
            get { return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
        }

        /// <summary>A param that is a list, sent as a list or as its JSON text.</summary>
        private static IEnumerable<JsonNode> List(JsonNode node)
        {
            if (node != null && node.GetValueKind() == JsonValueKind.String)
            {
                node = JsonNode.Parse(node.GetValue<string>());
            }
            return node as JsonArray ?? new JsonArray();
        }

        private static long Long(JsonNode node)
        {
            string text = Text(node);
            long value;
            double number;
            return long.TryParse(text, out value) ? value
                : double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out number) ? (long)number : 0;
        }

        /// <summary>The changes of one request, written into the record and the answer's changeObject (Put).</summary>
        private sealed class Changes
        {
            public readonly JsonObject Record;
            public readonly JsonObject Change = new JsonObject();

            public Changes(JsonObject record)
            {
                Record = record;
            }

            public JsonObject Child(JsonObject parent, string key)
            {
                if (!(parent[key] is JsonObject child))
                {
                    parent[key] = child = new JsonObject();
                }
                return child;
            }

            /// <summary>A module-level field (next to main).</summary>
            public void Top(string module, string key, JsonNode value)
            {
                Module(Record, module)[key] = value?.DeepClone();
                JsonObject changed = Child(Change, module);
                Child(changed, "main");
                changed[key] = value?.DeepClone();
            }

            /// <summary>Adds count (less than 0 takes) of the object of key, in the module that keeps its type.</summary>
            public void Give(string key, long count)
            {
                JsonObject config = key == null ? null : Row(Table("object"), "config", key);
                string type = Text(config?["type"]);
                string fid = Text(config?["fid"]);
                if (type == "resource" && fid == "3")
                {
                    AddExp(Record, Change, (int)count);
                }
                else if (type == "foreman")
                {
                    for (long i = 0; i < count; i++)
                    {
                        AddForeman(Record, Change, Number(fid));
                    }
                }
                else if (type == "resource" || type == "ore" || type == "material" || type == "complex" || type == "food"
                    || type == "speedUpProps" || type == "cowboyPiece" || type == "cowboyPackage")
                {
                    long have = Long(Entry(Record, type, fid)["count"]);
                    Put(Record, Change, type, fid, new JsonObject { ["id"] = Number(fid), ["count"] = Math.Max(0, have + count) });
                }
                else
                {
                    Console.WriteLine("game server stand-in: no count kept for " + key);
                }
            }

            /// <summary>The items of a reward of the tables, times a count.</summary>
            public void Reward(int rewardId, long times)
            {
                foreach (JsonNode item in All(Row(Table("reward"), "config", rewardId.ToString()), "list"))
                {
                    Give(Text(item["key"]), Long(item["count"]) * times);
                }
            }

            /// <summary>A sale's price: the first item of the object's reward, per unit sold.</summary>
            public void Price(JsonObject objectConfig, long count)
            {
                JsonNode first = All(Row(Table("reward"), "config", Text(objectConfig?["rewardId"]) ?? "0"), "list").FirstOrDefault();
                if (first != null)
                {
                    Give(Text(first["key"]), Long(first["count"]) * count);
                }
            }

            /// <summary>A system's numbered child opened (unlockSystem.json's form).</summary>
            public void Unlocked(string system, string child)
            {
                Child(Module(Record, "unlockSystem"), system)[child] = true;
                Child(Child(Change, "unlockSystem"), system)[child] = true;
            }

            /// <summary>
            /// The systems (and numbered children) whose unlock condition (unlockSystem.json) is this
            /// mine, opened with it: its ore, a tab.
            /// </summary>
            public void OpenByMine(int mantoId)
            {
                JsonObject config = Json("unlockSystem.json");
                Func<JsonNode, bool> opens = entry => entry is JsonObject && entry["unlockId"] != null
                    && Number(config["unlock"][Text(entry["unlockId"])]?["mantoId"]) == mantoId;
                foreach (KeyValuePair<string, JsonNode> system in (JsonObject)config["config"])
                {
                    if (opens(system.Value))
                    {
                        Module(Record, "unlockSystem")[system.Key] = true;
                        Child(Change, "unlockSystem")[system.Key] = true;
                    }
                    else if (system.Value is JsonObject children && system.Value["unlockId"] == null)
                    {
                        foreach (KeyValuePair<string, JsonNode> child in children.Where(ch => opens(ch.Value)).ToList())
                        {
                            Unlocked(system.Key, child.Key);
                        }
                    }
                }
            }

            /// <summary>A new product line of a mine, producing from now.</summary>
            public void AddLine(int configId, int mantoId, int now)
            {
                JsonObject config = (JsonObject)Json("productLine.json")["config"][configId.ToString()];
                int id = Number(Module(Record, "productLine")["maxId"]) + 1;
                Top("productLine", "maxId", id);
                Put(Record, Change, "productLine", id.ToString(), new JsonObject
                {
                    ["id"] = id, ["configId"] = configId, ["mantoId"] = mantoId, ["type"] = 0,
                    ["unitTime"] = Number(config["time"]), ["activated"] = true, ["settleTime"] = now,
                    ["current"] = 0, ["effectTime"] = 0, ["speed"] = 1,
                });
            }

            /// <summary>
            /// Order points into the order chest; each chest whose points are met is opened (its
            /// reward given, its id answered in boxRewardId) and the next one comes up.
            /// </summary>
            public JsonObject OrderPoints(long points)
            {
                JsonObject box = Child(Module(Record, "order"), "rewardBox");
                JsonObject sequence = Table("order")["rewardBox"]?["sequence"] as JsonObject;
                long total = Long(box["pointsCount"]) + points;
                int sequenceId = box["sequence"] == null ? Number(sequence?["start"]) : Number(box["sequence"]["sequenceId"]);
                int index = box["sequence"] == null ? 0 : Number(box["sequence"]["sequenceIndex"]);
                JsonArray opened = new JsonArray();
                for (JsonObject chest = Chest(sequence, ref sequenceId, ref index); chest != null && Number(chest["costPoints"]) > 0
                    && total >= Number(chest["costPoints"]); chest = Chest(sequence, ref sequenceId, ref index))
                {
                    total -= Number(chest["costPoints"]);
                    Reward(Number(chest["rewardId"]), 1);
                    opened.Add(Number(chest["rewardId"]));
                    index++;
                }
                JsonObject changed = new JsonObject
                {
                    ["pointsCount"] = total,
                    ["sequence"] = new JsonObject { ["sequenceId"] = sequenceId, ["sequenceIndex"] = index },
                };
                Top("order", "rewardBox", changed);
                return new JsonObject { ["changeObject"] = Change, ["boxRewardId"] = opened };
            }

            /// <summary>The chest at a place of the chests' sequence, as the client walks it (OrderConfig).</summary>
            private static JsonObject Chest(JsonObject sequence, ref int sequenceId, ref int index)
            {
                if (sequence == null)
                {
                    return null;
                }
                int start = Number(sequence["start"]), end = Number(sequence["end"]);
                int loopStart = Number(sequence["loopStart"]), loopEnd = Number(sequence["loopEnd"]);
                for (int guard = 0; guard < 100; guard++)
                {
                    int id = sequenceId;
                    JsonNode items = Row(sequence, "list", id.ToString());
                    List<JsonNode> list = All(items, "list").ToList();
                    if (index < list.Count)
                    {
                        return (JsonObject)list[index];
                    }
                    index = 0;
                    sequenceId = start <= id && id < end ? id + 1 : id >= loopStart && id < loopEnd ? id + 1 : loopStart;
                }
                return null;
            }

            /// <summary>The pool entry of a trade: orderPools for a trade, exchangePools for an exchange.</summary>
            public JsonObject TradePool(string type, int level, string configId)
            {
                JsonObject pools = Row(Table("trade"), type == "exchange" ? "exchangePools" : "orderPools", Math.Max(1, level).ToString());
                return Row(pools, "config", configId ?? "0");
            }

            /// <summary>A trade's next one: its pool's entry after the one it had, for the player's level.</summary>
            public void NewTrade(string tradeId, string type, int after)
            {
                int level = Math.Max(1, Number(Record["user"]["level"]));
                JsonObject pools = Row(Table("trade"), type == "exchange" ? "exchangePools" : "orderPools", level.ToString());
                List<int> ids = All(pools, "config").Select(e => Number(e["key"])).OrderBy(i => i).ToList();
                if (ids.Count == 0)
                {
                    return;
                }
                int next = ids.FirstOrDefault(i => i > after);
                JsonObject unlocked = Module(Record, "unlockSystem");
                Put(Record, Change, "trade", tradeId, new JsonObject
                {
                    ["id"] = Number(tradeId), ["configId"] = next != 0 ? next : ids[0], ["createLevel"] = level,
                    ["unlocked"] = type != "exchange" || unlocked["exchangeTrade"] is JsonValue,
                    ["superTradeMultiple"] = 0, ["superTradeEndTime"] = 0,
                });
            }

            /// <summary>The first open fuse slot with nothing in it.</summary>
            public string EmptySlot()
            {
                JsonObject open = Module(Record, "unlockSystem")["fuseSlot"] as JsonObject ?? new JsonObject();
                foreach (KeyValuePair<string, JsonNode> slot in (JsonObject)Json("fuseSlot.json")["config"])
                {
                    if (open[slot.Key] != null && Number(Entry(Record, "fuseSlot", slot.Key)["complexId"]) == 0)
                    {
                        return slot.Key;
                    }
                }
                return "1";
            }

            /// <summary>The player's alliance's current train order that the request names.</summary>
            public JsonObject TrainOrder(Players players, JsonObject p)
            {
                JsonObject alliance = players.Alliance(Number(p["allianceId"]));
                return alliance?["activity"]?["trade"]?["current"]?["order"]?[Text(p["tradeConfigId"])] as JsonObject;
            }

            /// <summary>
            /// A prop used: one fewer (a recovering prop that has recovered holds its full count
            /// besides), and its effect for the time that its growth gives at the last active mine.
            /// </summary>
            public void UseProp(string id, int now)
            {
                JsonObject config = Row(Table("speedUpProps"), "config", id);
                JsonObject held = Entry(Record, "speedUpProps", id);
                bool recovers = config?["canRecover"]?.GetValue<bool>() == true;
                int recoverTime = Number(held["recoverTime"]);
                long count = Long(held["count"]) + (recovers && recoverTime > 0 && recoverTime <= now ? Long(config["recoverMaxCount"]) : 0);
                int lastMine = Main(Record, "manto").Where(m => Number(m.Value["status"]) == 5).Select(m => int.Parse(m.Key)).DefaultIfEmpty(0).Max();
                JsonNode growth = Row(config, "propsGrowth", lastMine.ToString());
                int effect = id == "6" || growth == null ? Number(config?["defaultEffectTime"]) : Number(growth["effectTimeGrowth"]);
                int end = Number(held["endTime"]);
                JsonObject fields = new JsonObject
                {
                    ["id"] = Number(id), ["count"] = Math.Max(0, count - 1),
                    ["startTime"] = end > now ? Number(held["startTime"]) : now, ["endTime"] = Math.Max(end, now) + effect,
                };
                if (recovers)
                {
                    fields["recoverTime"] = now + Number(config["recoverIntervalTime"]);
                }
                Put(Record, Change, "speedUpProps", id, fields);
            }
        }
    }
}
