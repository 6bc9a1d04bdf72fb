// The game server's stand-in, the order sections' side (OrderSection.*): a section's sets, a set's
// groups in its sequence, a group's trades in the slots that the order-section table's
// unitGroupTradeCount gives. As in Actions.cs, what a request states is applied to the player's
// record and answered in "changeObject" by module: the trade handed in, the trades deleted, the
// cooldown skipped. The game's own tables (orderSection, reward and object in Assets/StreamingAssets)
// give what follows from them: a trade's goods (mantoOreProduct's ore and count of the player's
// active mines, as many kinds as its group type's oreTypeCount), its reward (each good's unit
// reward times the level's and the section's modulus, as the client shows it), a slot's cooldown
// after a delete, a set's finish reward and its wait before the next set, the foremen that the next
// section needs. No cost is taken (the cooldown's skip), nothing is drawn at random: a group's
// trades take the mines in turn from the slot's place, and no super trade comes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    internal static partial class Actions
    {
        /// <summary>Answers the order sections' actions; false for any other.</summary>
        private static bool OrderSections(JsonObject record, string name, JsonObject p, out JsonNode reply)
        {
            Changes c = new Changes(record);
            JsonObject held = Module(record, "orderSection");
            JsonObject common = (JsonObject)Table("orderSection")["config"]["common"];
            int now = Now;
            reply = null;
            switch (name)
            {
                case "OrderSection.refreshTradeGroup":
                {
                    // From the unlock on, the first section's first set; then each slot emptied by
                    // a delete gets its group's trade again once its cooldown is over.
                    if (Number(held["currentSectionId"]) == 0)
                    {
                        int first = Keys(Table("orderSection")["config"], "section").First();
                        StartSet(c, first, Keys(SectionConfig(first), "set").First());
                        break;
                    }
                    for (int slot = 1; slot <= Number(common["unitGroupTradeCount"]) && Number(held["refreshSetTime"]) == 0; slot++)
                    {
                        JsonObject trade = Entry(record, "orderSection", slot.ToString());
                        if (trade["finished"]?.GetValue<bool>() != true && !All(trade, "list").Any() && Number(trade["cooldown"]) <= now)
                        {
                            Deal(c, slot);
                        }
                    }
                    break;
                }
                case "OrderSection.completeTrade":
                {
                    string id = Text(p["tradeId"]);
                    JsonObject section = SectionConfig(Number(held["currentSectionId"]));
                    int level = Math.Max(1, Number(record["user"]["level"]));
                    foreach (JsonNode good in List(Entry(record, "orderSection", id)["list"]).ToList())
                    {
                        string key = Text(good["key"]);
                        long count = Long(good["count"]);
                        c.Give(key, -count);
                        float modulus = Modulus(Row(Table("object"), "config", key), section, level);
                        int rewardId = Number(All(common, "unitTradeRewardId").FirstOrDefault(r => Text(r["key"]) == key)?["value"]);
                        foreach (JsonNode item in All(Row(Table("reward"), "config", rewardId.ToString()), "list"))
                        {
                            c.Give(Text(item["key"]), (long)Math.Ceiling((double)Long(item["count"]) * modulus * count));
                        }
                    }
                    Put(record, c.Change, "orderSection", id, new JsonObject { ["tradeConfigId"] = 0, ["list"] = new JsonArray(), ["finished"] = true });
                    if (Main(record, "orderSection").Any(t => t.Value["finished"]?.GetValue<bool>() != true))
                    {
                        break;
                    }
                    // The group is done: the set's next group, or the set's reward and its wait.
                    int setId = Number(held["currentSetId"]);
                    JsonObject set = Row(section, "set", setId.ToString());
                    int next = Keys(set, "groupSequence").FirstOrDefault(g => g > Number(held["currentGroupId"]));
                    c.Top("orderSection", "currentGroupFinishCount", Number(held["currentGroupFinishCount"]) + 1);
                    if (next != 0)
                    {
                        c.Top("orderSection", "currentGroupId", next);
                        DealGroup(c);
                        break;
                    }
                    c.Reward(Number(set["finishRewardId"]), 1);
                    int wait = Number(All(common, "setFinishCd").FirstOrDefault(r => Number(r["key"]) == setId)?["value"]);
                    c.Top("orderSection", "refreshSetTime", now + Math.Max(1, wait));
                    break;
                }
                case "OrderSection.refreshTrade":
                {
                    // Once the set's wait is over: the section's next set, or the next section's
                    // first when the foremen on the mines have its grades and levels, or this
                    // section's first again.
                    int refresh = Number(held["refreshSetTime"]);
                    if (refresh == 0 || refresh > now)
                    {
                        break;
                    }
                    int sectionId = Number(held["currentSectionId"]);
                    int setId = Keys(SectionConfig(sectionId), "set").FirstOrDefault(s => s > Number(held["currentSetId"]));
                    int nextSection = Keys(Table("orderSection")["config"], "section").FirstOrDefault(s => s > sectionId);
                    List<JsonNode> foremen = Main(record, "foreman").Select(f => f.Value).Where(f => Number(f["mantoId"]) != 0).ToList();
                    if (setId == 0 && nextSection != 0 && foremen.Sum(f => Number(f["grade"])) >= Number(SectionConfig(nextSection)["onMantoCowboyGrade"])
                        && foremen.Sum(f => Number(f["level"])) >= Number(SectionConfig(nextSection)["onMantoCowboyLevel"]))
                    {
                        sectionId = nextSection;
                    }
                    c.Top("orderSection", "refreshSetCount", Number(held["refreshSetCount"]) + 1);
                    StartSet(c, sectionId, setId != 0 ? setId : Keys(SectionConfig(sectionId), "set").First());
                    break;
                }
                case "OrderSection.deleteTrade":
                    foreach (JsonNode id in List(p["tradeIds"]))
                    {
                        Put(record, c.Change, "orderSection", Text(id), new JsonObject
                        {
                            ["tradeConfigId"] = 0, ["list"] = new JsonArray(), ["cooldown"] = now + Number(common["cooldown"]),
                        });
                    }
                    break;
                case "OrderSection.speedUpCoolDown":
                    Put(record, c.Change, "orderSection", Text(p["tradeId"]), new JsonObject { ["cooldown"] = now });
                    break;
                default:
                    return false;
            }
            reply = new JsonObject { ["changeObject"] = c.Change };
            return true;
        }

        private static JsonObject SectionConfig(int sectionId)
        {
            return Row(Table("orderSection"), "config.section", sectionId.ToString());
        }

        /// <summary>A map field's keys, lowest first.</summary>
        private static List<int> Keys(JsonNode message, string field)
        {
            return All(message, field).Select(e => Number(e["key"])).OrderBy(k => k).ToList();
        }

        /// <summary>A set begun at its first group, with the group's trades dealt.</summary>
        private static void StartSet(Changes c, int sectionId, int setId)
        {
            c.Top("orderSection", "currentSectionId", sectionId);
            c.Top("orderSection", "currentSetId", setId);
            c.Top("orderSection", "currentGroupId", Keys(Row(SectionConfig(sectionId), "set", setId.ToString()), "groupSequence").First());
            c.Top("orderSection", "currentGroupFinishCount", 0);
            c.Top("orderSection", "refreshSetTime", 0);
            DealGroup(c);
        }

        private static void DealGroup(Changes c)
        {
            JsonObject common = (JsonObject)Table("orderSection")["config"]["common"];
            for (int slot = 1; slot <= Number(common["unitGroupTradeCount"]); slot++)
            {
                Deal(c, slot);
            }
        }

        /// <summary>
        /// The current group's trade in a slot: its group type's oreTypeCount kinds of the active
        /// mines' ores (mantoOreProduct), from the slot's place on, each at its count.
        /// </summary>
        private static void Deal(Changes c, int slot)
        {
            JsonObject held = Module(c.Record, "orderSection");
            JsonObject common = (JsonObject)Table("orderSection")["config"]["common"];
            JsonObject set = Row(SectionConfig(Number(held["currentSectionId"])), "set", Text(held["currentSetId"]));
            int typeId = Number(Row(set, "groupSequence", Text(held["currentGroupId"]))["groupTypeId"]);
            HashSet<int> active = new HashSet<int>(Main(c.Record, "manto").Where(m => Number(m.Value["status"]) == 5).Select(m => int.Parse(m.Key)));
            List<JsonObject> ores = All(common, "mantoOreProduct").Select(r => (JsonObject)r["value"])
                .Where(r => active.Contains(Number(r["mantoId"]))).OrderBy(r => Number(r["mantoId"])).ToList();
            JsonArray list = new JsonArray();
            for (int i = 0; i < Math.Min(ores.Count, Math.Max(1, Number(Row(common, "groupType", typeId.ToString())?["oreTypeCount"]))); i++)
            {
                JsonObject ore = ores[(slot - 1 + i) % ores.Count];
                list.Add(new JsonObject { ["key"] = "ore" + Number(ore["oreId"]), ["count"] = Number(ore["count"]) });
            }
            Put(c.Record, c.Change, "orderSection", slot.ToString(), new JsonObject
            {
                ["id"] = slot, ["tradeConfigId"] = typeId, ["cooldown"] = 0, ["list"] = list, ["finished"] = false,
            });
        }

        /// <summary>
        /// A good's reward modulus as the client's OrderSectionDataHandler reads it: the lowest
        /// level tier at or above the player's (else the first) times the section's, in floats.
        /// </summary>
        private static float Modulus(JsonObject objectConfig, JsonObject section, int level)
        {
            bool ore = Text(objectConfig?["type"]) == "ore";
            string table = ore ? "oreRewardModulus" : "complexRewardModulus";
            List<JsonObject> tiers = All(Table("orderSection")["config"], table).Select(r => (JsonObject)r["value"]).OrderBy(r => Number(r["userLevel"])).ToList();
            JsonObject tier = tiers.FirstOrDefault(t => level <= Number(t["userLevel"])) ?? tiers.FirstOrDefault();
            JsonObject good = Row(tier, ore ? "oreModulus" : "complexModulus", Text(objectConfig?["fid"]));
            return (float)(good?["modulus"]?.GetValue<double>() ?? 0) * (float)(section[table]?.GetValue<double>() ?? 0);
        }
    }
}
