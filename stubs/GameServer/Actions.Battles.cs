// The game server's stand-in: the battles' side. A battle is fought on the client; what its end
// request states is applied to the player's record and answered in "changeObject" by module: a won
// PVE stage or trial layer opens the next one of the game's tables (pve, trial) and gives its
// reward, a raid fight takes one of the raid's attempts and a won one gives the stage's reward,
// bought raid attempts are added. The champion board (cup rank) and the league match the player
// with the other players the stand-in holds: each rival's defending team is the team its player
// put up for that mode, and its last battle the one its player fought last; a fight leaves a
// defense log entry with the rival, and one won in the league counts the rival as beaten. What
// only the real server's rules decide is answered plainly: no cups, ranks, league moves or season
// rewards change, a cup fight's chest is its pool's first, costs (tickets, dollars) are not taken.
// The adventure's idle output: a won stage's product lines (its abilities' lines, type 2) run from
// then, and Pve.collect brings in what they made, as the productLine table's rates over the time
// since the last collect.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    internal static partial class Actions
    {
        /// <summary>The battle modes' actions; false for any other.</summary>
        private static bool Battles(Players players, JsonObject record, int userId, string name, JsonObject p, out JsonNode reply)
        {
            JsonObject change = new JsonObject();
            reply = new JsonObject { ["changeObject"] = change };
            string mode = name.StartsWith("CupRank.") ? "cupRank" : "league";
            switch (name)
            {
                case "Pve.end":
                {
                    JsonObject pve = Module(record, "pve");
                    if (Number(p["fightResult"]) == 1)
                    {
                        // The stages in the order the chapters and their stages are played.
                        List<JsonObject> stages = All(Table("pve"), "config").OrderBy(c => Number(c["value"]["order"]))
                            .SelectMany(c => All(c["value"], "stage").Select(s => (JsonObject)s["value"]).OrderBy(s => Number(s["stageOrder"]))
                                .Select(s => new JsonObject { ["chapterId"] = Number(c["key"]), ["stageId"] = Number(s["stageId"]), ["rewardId"] = Number(s["passRewardId"]) }))
                            .ToList();
                        int at = stages.FindIndex(s => Number(s["stageId"]) == Number(pve["stageId"]));
                        if (at >= 0 && !(bool)(pve["passed"] ?? false))
                        {
                            Grant(record, change, Number(stages[at]["rewardId"]));
                            PveLines(record, change, Number(stages[at]["stageId"]));
                            JsonObject next = at + 1 < stages.Count ? stages[at + 1] : stages[at];
                            Set(record, change, "pve", new JsonObject { ["chapterId"] = Number(next["chapterId"]), ["stageId"] = Number(next["stageId"]), ["passed"] = at + 1 == stages.Count });
                        }
                    }
                    return true;
                }
                case "Pve.collect":
                {
                    Changes c = new Changes(record);
                    foreach (KeyValuePair<string, JsonNode> line in Main(record, "productLine").Where(l => Number(l.Value["type"]) == 2).ToList())
                    {
                        c.Give(Text(Json("productLine.json")["config"][Text(line.Value["configId"])]?["key"]), Made(record, c.Change, line.Key, (bool)(line.Value["activated"] ?? false)));
                    }
                    reply = new JsonObject { ["changeObject"] = c.Change };
                    return true;
                }
                case "Trial.end":
                {
                    JsonObject trial = Module(record, "trial");
                    List<JsonObject> layers = All(Table("trial"), "config").Select(c => (JsonObject)c["value"]).OrderBy(l => Number(l["layerId"])).ToList();
                    int at = layers.FindIndex(l => Number(l["layerId"]) == Number(trial["layerId"]));
                    if (Number(p["fightResult"]) == 1 && at >= 0 && !(bool)(trial["passed"] ?? false))
                    {
                        Grant(record, change, Number(layers[at]["rewardId"]));
                        Set(record, change, "trial", at + 1 < layers.Count ? new JsonObject { ["layerId"] = Number(layers[at + 1]["layerId"]), ["passed"] = false } : new JsonObject { ["passed"] = true });
                    }
                    return true;
                }
                case "Raid.end":
                {
                    string raidId = Text(p["raidId"]);
                    Put(record, change, "raid", raidId, new JsonObject { ["id"] = Number(raidId), ["count"] = Math.Max(0, Number(Entry(record, "raid", raidId)["count"]) - 1) });
                    if (Number(p["fightResult"]) == 1)
                    {
                        Grant(record, change, Number(Row(Row("raid", "config", raidId), "stage", Text(p["stageId"]))?["rewardId"]));
                    }
                    return true;
                }
                case "Raid.buyRefresh":
                {
                    string raidId = Text(p["raidId"]);
                    JsonObject raid = Entry(record, "raid", raidId);
                    int count = Number(p["buyCount"]);
                    Put(record, change, "raid", raidId, new JsonObject { ["id"] = Number(raidId), ["count"] = Number(raid["count"]) + count, ["refreshCount"] = Number(raid["refreshCount"]) + count });
                    return true;
                }
                case "Raid.refresh":
                {
                    // A new day: each raid's attempts as its table gives them.
                    foreach (JsonNode raid in All(Table("raid"), "config"))
                    {
                        Put(record, change, "raid", Text(raid["key"]), new JsonObject { ["id"] = Number(raid["key"]), ["count"] = Number(raid["value"]["count"]), ["refreshCount"] = 0 });
                    }
                    Module(record, "raid")["refreshTime"] = Now;
                    ((JsonObject)change["raid"])["refreshTime"] = Now;
                    return true;
                }
                case "CupRank.matchEnemy":
                case "CupRank.refreshMatch":
                    reply["matchUserInfo"] = new JsonArray(players.Records.Where(r => Number(r["userId"]) != userId).Select(r => Rival(r, mode)).ToArray());
                    reply["reloadTime"] = 0;
                    return true;
                case "League.getLeagueInfo":
                {
                    // Every player in the first league; the schedule of a league is the client's own
                    // while it is the novice one.
                    JsonArray members = new JsonArray();
                    foreach (JsonObject other in players.Records)
                    {
                        JsonObject member = Rival(other, mode);
                        member["leagueConfigId"] = 1;
                        member["rank"] = members.Count + 1;
                        member["winFromUserId"] = (Battle(other, mode)["winFromUserId"] ?? new JsonArray()).DeepClone();
                        members.Add(member);
                    }
                    reply["leagueInfo"] = members;
                    reply["settling"] = false;
                    return true;
                }
                case "CupRank.battleBegin":
                case "CupRank.revenge":
                case "League.battleBegin":
                case "League.revenge":
                    return true;
                case "CupRank.getEnemyLastBattleInfo":
                case "League.getEnemyLastBattleInfo":
                {
                    // The rival's last battle as it fought it, else its team; nothing when it has
                    // none (the client then fields its local enemies).
                    JsonObject rival = players.Record(Number(p["enemyId"]));
                    JsonNode last = rival == null ? null : Battle(rival, mode)["lastBattle"];
                    JsonArray team = rival == null ? new JsonArray() : Team(rival, mode);
                    reply["replayData"] = last != null ? last.DeepClone() : team.Count > 0 ? new JsonObject { ["battleTeam"] = new JsonObject { ["foreman"] = team } } : new JsonObject();
                    return true;
                }
                case "CupRank.battleEnd":
                case "League.battleEnd":
                {
                    List<int> results = Parsed(p["fightResult"]) is JsonArray list ? list.Select(Number).ToList() : new List<int>();
                    bool won = results.Count(r => r == 1) > results.Count(r => r == 2);
                    JsonObject battle = Battle(record, mode);
                    battle["lastBattle"] = Parsed(p["userBattle"])?.DeepClone();
                    JsonObject count = new JsonObject { ["count"] = Number(Module(record, "battle")["battleCount"]?[mode]?["count"]) + 1 };
                    Merge(Module(record, "battle"), new JsonObject { ["battleCount"] = new JsonObject { [mode] = count.DeepClone() } });
                    change["battle"] = new JsonObject { ["battleCount"] = new JsonObject { [mode] = count } };
                    int logId = Number(p["logId"]);
                    foreach (JsonNode log in Logs(record, mode).Where(l => Number(l["id"]) == logId))
                    {
                        log["revenge"] = false;
                    }
                    if (mode == "cupRank")
                    {
                        // The chest a fight draws from the reward pool: its first one, given for a win.
                        JsonNode pool = All(Table("cupRank"), "rewardPools").FirstOrDefault();
                        int rewardId = Number(All(pool?["value"], "rewards").FirstOrDefault());
                        reply["rewardPoolId"] = Number(pool?["key"]);
                        reply["rewardId"] = rewardId;
                        if (won)
                        {
                            Grant(record, change, rewardId);
                        }
                    }
                    JsonObject rival = players.Record(Number(p["enemyId"]));
                    if (rival != null)
                    {
                        if (won && mode == "league")
                        {
                            JsonArray beaten = battle["winFromUserId"] as JsonArray ?? new JsonArray();
                            battle["winFromUserId"] = beaten;
                            if (!beaten.Any(id => Number(id) == Number(p["enemyId"])))
                            {
                                beaten.Add(Number(p["enemyId"]));
                            }
                        }
                        JsonObject entry = Summary(record);
                        entry["usingTeam"] = Team(record, mode);
                        entry["id"] = Number(Battle(rival, mode)["lastLogId"]) + 1;
                        entry["victory"] = !won;
                        entry["revenge"] = won;
                        entry["isNew"] = true;
                        entry["time"] = Now;
                        entry["victoryCount"] = results.Count(r => r == 1);
                        Battle(rival, mode)["lastLogId"] = Number(entry["id"]);
                        Logs(rival, mode).Add(entry);
                    }
                    return true;
                }
                case "CupRank.getDefenseLog":
                case "League.getDefenseLog":
                    reply = Logs(record, mode).DeepClone();
                    return true;
                case "CupRank.updateDefenseLogStatus":
                case "League.updateDefenseLogStatus":
                {
                    List<int> ids = Parsed(p["logIdList"]) is JsonArray list ? list.Select(Number).ToList() : new List<int>();
                    foreach (JsonNode log in Logs(record, mode).Where(l => ids.Contains(Number(l["id"]))))
                    {
                        log["isNew"] = false;
                    }
                    return true;
                }
            }
            reply = null;
            return false;
        }

        /// <summary>Fields of a module without a main table, into the record and the answer.</summary>
        private static void Set(JsonObject record, JsonObject change, string module, JsonObject fields)
        {
            Merge(Module(record, module), fields);
            change[module] = fields;
        }

        /// <summary>
        /// The won stage's PVE lines: a line of each productLine that its abilities name (pve and
        /// ability tables) runs from now unless one runs already; a line of the stage before that the
        /// won one has not stops, with what it made kept in its current count until a collect.
        /// </summary>
        private static void PveLines(JsonObject record, JsonObject change, int stageId)
        {
            JsonObject stage = All(Table("pve"), "config").SelectMany(c => All(c["value"], "stage"))
                .Select(s => (JsonObject)s["value"]).First(s => Number(s["stageId"]) == stageId);
            List<int> configs = All(stage, "abilities").Select(a => Number(Row("ability", "config", Text(a))["productLineId"])).ToList();
            foreach (KeyValuePair<string, JsonNode> line in Main(record, "productLine").Where(l => Number(l.Value["type"]) == 2).ToList())
            {
                if ((bool)(line.Value["activated"] ?? false) && !configs.Remove(Number(line.Value["configId"])))
                {
                    Put(record, change, "productLine", line.Key, new JsonObject { ["current"] = Made(record, change, line.Key, true), ["activated"] = false });
                }
            }
            foreach (int configId in configs.Where(id => id != 0))
            {
                int id = Number(Module(record, "productLine")["maxId"]) + 1;
                Module(record, "productLine")["maxId"] = id;
                Put(record, change, "productLine", id.ToString(), new JsonObject
                {
                    ["id"] = id, ["configId"] = configId, ["mantoId"] = 0, ["type"] = 2,
                    ["unitTime"] = Number(Json("productLine.json")["config"][configId.ToString()]["time"]), ["activated"] = true,
                    ["settleTime"] = Now, ["current"] = 0, ["effectTime"] = 0, ["speed"] = 1,
                });
                ((JsonObject)change["productLine"])["maxId"] = id;
            }
        }

        /// <summary>
        /// What a PVE line made since its settle time (its count, a count each whole unit of time
        /// while it runs), added to its current count: the line settled to now, its current count 0.
        /// </summary>
        private static long Made(JsonObject record, JsonObject change, string id, bool running)
        {
            JsonObject line = Entry(record, "productLine", id);
            int settle = Number(line["settleTime"]);
            int unit = Math.Max(1, Number(line["unitTime"]));
            int units = running ? Math.Max(0, Now - settle) / unit : 0;
            long made = Long(line["current"]) + units * Long(Json("productLine.json")["config"][Text(line["configId"])]?["count"]);
            Put(record, change, "productLine", id, new JsonObject { ["settleTime"] = settle + units * unit, ["current"] = 0 });
            return made;
        }

        /// <summary>What the stand-in keeps of a player's battles in a mode: not a module of the client's.</summary>
        private static JsonObject Battle(JsonObject record, string mode)
        {
            return Module(Module(record, "battles"), mode);
        }

        private static JsonArray Logs(JsonObject record, string mode)
        {
            JsonObject battle = Battle(record, mode);
            if (!(battle["defenseLog"] is JsonArray logs))
            {
                battle["defenseLog"] = logs = new JsonArray();
            }
            return logs;
        }

        /// <summary>A player as a rival: who it is, its cups and its defending team.</summary>
        private static JsonObject Rival(JsonObject record, string mode)
        {
            JsonObject rival = Summary(record);
            rival["cup"] = Number(record["user"]["cup"]);
            rival["usingTeam"] = Team(record, mode);
            return rival;
        }

        /// <summary>The cowboys a player put up for a mode, as a battle team lists them.</summary>
        private static JsonArray Team(JsonObject record, string mode)
        {
            JsonArray team = new JsonArray();
            foreach (JsonNode id in Parsed(Module(record, "battlePrepare")[mode]) as JsonArray ?? new JsonArray())
            {
                JsonObject foreman = Entry(record, "foreman", Text(id));
                if (foreman.Count == 0)
                {
                    continue;
                }
                JsonObject member = new JsonObject
                {
                    ["foremanId"] = Number(foreman["configId"]),
                    ["foremanInstanceId"] = Number(id),
                    ["grade"] = Number(foreman["grade"]),
                    ["level"] = Math.Max(1, Number(foreman["level"])),
                    ["tier"] = Number(foreman["tier"]),
                    ["skillIds"] = foreman["skillIds"]?.DeepClone(),
                };
                foreach (string slot in new[] { "weapon", "armor" })
                {
                    JsonObject item = Entry(record, slot, Text(foreman[slot + "InstanceId"]));
                    if (item.Count > 0)
                    {
                        member[slot] = item.DeepClone();
                    }
                }
                team.Add(member);
            }
            return team;
        }
    }
}
