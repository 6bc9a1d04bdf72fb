// The game server's stand-in: the cowboys' side. Card packs bought and opened, cowboy pieces
// composed, cowboys upgraded, promoted and ascended, weapons and armor put on and taken off and
// forged, challenge rewards claimed. What a request states (the pack, the piece, the cowboy and
// the food or cowboys it consumes, the equipment and its wearer) is applied to the player's
// record and answered in "changeObject" by module. What follows from it the game's own tables
// fix (Assets/StreamingAssets: a new cowboy's grade and skills, the exp that food and consumed
// cowboys or equipment give and each level needs, a claimed challenge's reward): those are read
// from the tables' readable text sources. Costs are not taken (only the real server's rules
// decide them), and a pack's random draw is answered plainly: the lowest grade the pack's weights
// name, its cowboy the player holds fewest of, the lowest id first. A challenge's progress is kept
// for the kinds that are a plain count of the record: the player's level, cowboys of a grade.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace GameServerStandIn
{
    internal static partial class Actions
    {
        private const ServerErrorCode CowboyPackageNotEnough = (ServerErrorCode)12;

        /// <summary>The cowboys' actions; false for any other.</summary>
        private static bool Cowboys(JsonObject record, string name, JsonObject p, ref ServerErrorCode ret, out JsonNode reply)
        {
            JsonObject change = new JsonObject();
            reply = new JsonObject { ["changeObject"] = change };
            switch (name)
            {
                case "CowboyPackage.buyCowboyPackage":
                {
                    JsonObject pack = Entry(record, "cowboyPackage", Text(p["cowboyPackageId"]));
                    int count = Math.Max(1, Number(p["count"]));
                    Put(record, change, "cowboyPackage", Text(p["cowboyPackageId"]), new JsonObject
                    {
                        ["id"] = Number(p["cowboyPackageId"]),
                        ["count"] = Number(pack["count"]) + count,
                        ["buyCount"] = Number(pack["buyCount"]) + count,
                    });
                    return true;
                }
                case "CowboyPackage.useCowboyPackage":
                {
                    string id = Text(p["cowboyPackageId"]);
                    JsonObject pack = Entry(record, "cowboyPackage", id);
                    if (Number(pack["count"]) <= 0)
                    {
                        ret = CowboyPackageNotEnough;
                        reply = null;
                        return true;
                    }
                    Put(record, change, "cowboyPackage", id, new JsonObject { ["id"] = Number(id), ["count"] = Number(pack["count"]) - 1 });
                    JsonObject weights = Json("cowboyPackage.json")["config"][id]["gradeWeightConfig"] as JsonObject;
                    AddForeman(record, change, Draw(record, weights.Select(w => int.Parse(w.Key)).Min()));
                    return true;
                }
                case "CowboyPiece.compose":
                {
                    // A piece of one cowboy makes that cowboy; a grade piece one of its grade.
                    JsonObject piece = Row("cowboyPiece", "config", Text(p["cowboyPieceId"]));
                    int foremanId = Number(piece["foremanId"]);
                    AddForeman(record, change, foremanId != 0 ? foremanId : Draw(record, Number(piece["grade"])));
                    return true;
                }
                case "Foreman.upgradeForeman":
                {
                    string id = Text(p["foremanInstanceId"]);
                    JsonObject foreman = Entry(record, "foreman", id);
                    long exp = Feed(record, change, p["consumeFoodId"]);
                    exp += Consume(record, change, "foreman", p["consumeForeman"], (g, l) => Number(Level("foreman", "growthConfig.provideExpConfig", g, l)?["exp"]));
                    int grade = Number(foreman["grade"]);
                    JsonObject gradeRow = Row("foreman", "growthConfig.gradeConfig", grade.ToString());
                    int maxLevel = Number(Row(gradeRow, "tiers", Number(foreman["tier"]).ToString())?["maxLevel"]);
                    Put(record, change, "foreman", id, Grow(foreman, exp, maxLevel, level => Number(Level("foreman", "growthConfig.upgradeExpConfig", grade, level)?["exp"])));
                    return true;
                }
                case "Foreman.upgradeStar":
                {
                    string id = Text(p["foremanInstanceId"]);
                    Feed(record, change, p["consumeFoodId"]);
                    // As the promote window shows it: the next grade from its first level.
                    Put(record, change, "foreman", id, new JsonObject { ["grade"] = Number(Entry(record, "foreman", id)["grade"]) + 1, ["level"] = 1, ["tier"] = 0, ["exp"] = 0 });
                    Consume(record, change, "foreman", p["consumeForeman"], (g, l) => 0);
                    return true;
                }
                case "Foreman.upgradeTier":
                {
                    string id = Text(p["foremanInstanceId"]);
                    Put(record, change, "foreman", id, new JsonObject { ["tier"] = Number(Entry(record, "foreman", id)["tier"]) + 1 });
                    return true;
                }
                case "Foreman.addWeapon":
                case "Foreman.removeWeapon":
                case "Foreman.addArmor":
                case "Foreman.removeArmor":
                {
                    string module = name.EndsWith("Weapon") ? "weapon" : "armor";
                    Equip(record, change, module, Text(p["foremanId"]), Text(p[module + "InstanceId"]), name.StartsWith("Foreman.add"));
                    return true;
                }
                case "Weapon.upgradeLevel":
                case "Armor.upgradeLevel":
                case "Weapon.upgradeGrade":
                case "Armor.upgradeGrade":
                {
                    string module = name.StartsWith("Weapon") ? "weapon" : "armor";
                    string id = Text(p[module + "Id"]);
                    JsonObject item = Entry(record, module, id);
                    int grade = Number(item["grade"]);
                    if (name.EndsWith("upgradeGrade"))
                    {
                        Put(record, change, module, id, new JsonObject { ["grade"] = grade + 1, ["level"] = 1, ["exp"] = 0 });
                        return true;
                    }
                    long exp = Consume(record, change, module, p[module == "weapon" ? "consumeWeapons" : "consumeArmors"], (g, l) => Number(Level("equipmentGrowth", "config.provideExpConfig", g, l)?["exp"]));
                    int maxLevel = Number(Row("equipmentGrowth", "config.gradeConfig", grade.ToString())?["maxLevel"]);
                    Put(record, change, module, id, Grow(item, exp, maxLevel, level => Number(Level("equipmentGrowth", "config.upgradeExpConfig", grade, level)?["exp"])));
                    return true;
                }
                case "Challenge.getReward":
                {
                    string challengeId = Text(p["challengeId"]);
                    string conditionId = Text(p["conditionId"]);
                    Put(record, change, "challenge", challengeId, new JsonObject
                    {
                        ["id"] = Number(challengeId),
                        ["condition"] = new JsonObject { [conditionId] = new JsonObject { ["claim"] = true } },
                    });
                    Grant(record, change, Number(Row(Row("challenge", "config", challengeId), "condition", conditionId)["rewardId"]));
                    return true;
                }
            }
            reply = null;
            return false;
        }

        /// <summary>The cowboy of grade the player holds fewest of, the lowest id first.</summary>
        private static int Draw(JsonObject record, int grade)
        {
            IEnumerable<JsonNode> held = Main(record, "foreman").Select(f => f.Value);
            return All(Table("foreman"), "config").Select(c => c["value"])
                .Where(c => Number(c["defaultGrade"]) == grade)
                .OrderBy(c => held.Count(f => Number(f["configId"]) == Number(c["id"]))).ThenBy(c => Number(c["id"]))
                .Select(c => Number(c["id"])).First();
        }

        /// <summary>A new cowboy as its config row makes it: its grade, first level and skills.</summary>
        private static void AddForeman(JsonObject record, JsonObject change, int configId)
        {
            JsonObject config = Row("foreman", "config", configId.ToString());
            JsonObject skills = new JsonObject();
            foreach (JsonNode skill in All(config, "skills"))
            {
                skills[Text(skill["key"])] = new JsonObject { ["level"] = Number(skill["value"]["defaultLevel"]) };
            }
            int id = Math.Max(Number(Module(record, "foreman")["maxId"]), Main(record, "foreman").Select(f => int.Parse(f.Key)).DefaultIfEmpty(0).Max()) + 1;
            Put(record, change, "foreman", id.ToString(), new JsonObject
            {
                ["id"] = id, ["configId"] = configId, ["grade"] = Number(config["defaultGrade"]),
                ["level"] = 1, ["exp"] = 0, ["tier"] = 0, ["skillIds"] = skills,
            });
            Module(record, "foreman")["maxId"] = id;
            ((JsonObject)change["foreman"])["maxId"] = id;
            Progress(record, change);
        }

        /// <summary>
        /// Takes the food that a request feeds ({"foodId": count}, as JSON text) out of the record;
        /// answers the exp that food.json gives it.
        /// </summary>
        private static long Feed(JsonObject record, JsonObject change, JsonNode foods)
        {
            long exp = 0;
            foreach (KeyValuePair<string, JsonNode> food in Parsed(foods) as JsonObject ?? new JsonObject())
            {
                int count = Number(food.Value);
                Put(record, change, "food", food.Key, new JsonObject { ["id"] = Number(food.Key), ["count"] = Number(Entry(record, "food", food.Key)["count"]) - count });
                exp += (long)Number(Json("food.json")["config"][food.Key]?["exp"]) * count;
            }
            return exp;
        }

        /// <summary>
        /// Takes the consumed instances (a JSON list of ids) out of the record, as the client takes
        /// them out of its own; answers the exp they give by their grade and level.
        /// </summary>
        private static long Consume(JsonObject record, JsonObject change, string module, JsonNode ids, Func<int, int, int> provides)
        {
            long exp = 0;
            foreach (int id in Ids(ids))
            {
                JsonObject item = Main(record, module)[id.ToString()] as JsonObject;
                if (item != null)
                {
                    exp += provides(Number(item["grade"]), Number(item["level"]));
                    Main(record, module).Remove(id.ToString());
                }
            }
            if (module == "foreman")
            {
                Progress(record, change);
            }
            return exp;
        }

        /// <summary>Exp added level by level as each level's need is met, up to maxLevel.</summary>
        private static JsonObject Grow(JsonObject item, long exp, int maxLevel, Func<int, int> needs)
        {
            int level = Math.Max(1, Number(item["level"]));
            long current = Number(item["exp"]) + exp;
            while (level < maxLevel && needs(level) > 0 && current >= needs(level))
            {
                current -= needs(level);
                level++;
            }
            return new JsonObject { ["level"] = level, ["exp"] = current };
        }

        /// <summary>Puts the equipment on the cowboy (off whoever had either) or takes it off.</summary>
        private static void Equip(JsonObject record, JsonObject change, string module, string foremanId, string itemId, bool on)
        {
            string slot = module + "InstanceId";
            JsonObject item = Entry(record, module, itemId);
            string wearer = Text(item["foremanInstanceId"]);
            if (on && wearer != null && wearer != "0" && wearer != foremanId)
            {
                Put(record, change, "foreman", wearer, new JsonObject { [slot] = 0 });
            }
            string worn = Text(Entry(record, "foreman", foremanId)[slot]);
            if (on && worn != null && worn != "0" && worn != itemId)
            {
                Put(record, change, module, worn, new JsonObject { ["foremanInstanceId"] = 0 });
            }
            Put(record, change, "foreman", foremanId, new JsonObject { [slot] = on ? Number(itemId) : 0 });
            Put(record, change, module, itemId, new JsonObject { ["foremanInstanceId"] = on ? Number(foremanId) : 0 });
        }

        /// <summary>
        /// A reward's items (the reward table's list, each by the object table's type and fid) put
        /// into their modules: exp as the level table raises the player's level.
        /// </summary>
        private static void Grant(JsonObject record, JsonObject change, int rewardId)
        {
            foreach (JsonNode item in All(Row("reward", "config", rewardId.ToString()), "list"))
            {
                JsonObject obj = Row("object", "config", Text(item["key"]));
                string type = Text(obj["type"]);
                string fid = Text(obj["fid"]);
                int count = Number(item["count"]);
                if (type == "foreman")
                {
                    AddForeman(record, change, Number(fid));
                }
                else if (type == "resource" && fid == "3")
                {
                    AddExp(record, change, count);
                }
                else if (type == "resource" || type == "food" || type == "cowboyPiece" || type == "cowboyPackage" || type == "material")
                {
                    Put(record, change, type, fid, new JsonObject { ["id"] = Number(fid), ["count"] = Number(Entry(record, type, fid)["count"]) + count });
                }
            }
        }

        /// <summary>
        /// Exp given to the player: each level's needExp (user.json) that it reaches raises the
        /// level and the rest stays as the new level's exp; the level and exp reached open their
        /// systems, and a raised level counts for the level challenges.
        /// </summary>
        private static void AddExp(JsonObject record, JsonObject change, int count)
        {
            JsonObject levels = Json("user.json")["config"]["levels"] as JsonObject;
            JsonObject user = (JsonObject)record["user"];
            int level = Math.Max(1, Number(user["level"]));
            long exp = Number(Entry(record, "resource", "3")["count"]) + count;
            for (long need; levels[(level + 1).ToString()] != null && (need = Number(levels[level.ToString()]["needExp"])) > 0 && exp >= need; level++)
            {
                exp -= need;
            }
            Put(record, change, "resource", "3", new JsonObject { ["id"] = 3, ["count"] = exp });
            if (level != Number(user["level"]))
            {
                user["level"] = level;
                change["user"] = new JsonObject { ["level"] = level };
                Progress(record, change);
            }
            Unlock(record, change, level, exp);
        }

        /// <summary>
        /// The systems (and a system's numbered children) that unlockSystem.json opens at a level
        /// the player has reached (with a condition's exp, at that much exp in the level), put in
        /// the record's unlockSystem and the answer.
        /// </summary>
        private static void Unlock(JsonObject record, JsonObject change, int level, long exp)
        {
            JsonObject config = Json("unlockSystem.json");
            Func<JsonNode, bool> reached = entry =>
            {
                JsonObject condition = config["unlock"][Text(entry["unlockId"])] as JsonObject;
                return condition != null && condition.Count == (condition["exp"] == null ? 2 : 3) && condition["level"] != null && Number(condition["level"]) <= level
                    && (Number(condition["level"]) < level || exp >= Number(condition["exp"]));
            };
            JsonObject unlocked = Module(record, "unlockSystem");
            JsonObject opened = new JsonObject();
            foreach (KeyValuePair<string, JsonNode> system in (JsonObject)config["config"])
            {
                if (system.Value["unlockId"] != null)
                {
                    if (reached(system.Value) && !(unlocked[system.Key] is JsonValue))
                    {
                        opened[system.Key] = true;
                    }
                    continue;
                }
                JsonObject children = new JsonObject();
                foreach (KeyValuePair<string, JsonNode> child in (JsonObject)system.Value)
                {
                    if (child.Value is JsonObject && reached(child.Value) && (unlocked[system.Key] as JsonObject)?[child.Key] == null)
                    {
                        children[child.Key] = true;
                    }
                }
                if (children.Count > 0)
                {
                    opened[system.Key] = children;
                }
            }
            if (opened.Count > 0)
            {
                Merge(unlocked, opened);
                change["unlockSystem"] = opened;
            }
            if (opened["exchangeTrade"] != null)
            {
                // The exchanges given while the exchange was shut come anew, open, for this level.
                Changes c = new Changes(record);
                foreach (JsonNode trade in All(Table("trade"), "config").Select(t => t["value"]).Where(t => Text(t["type"]) == "exchange"))
                {
                    c.NewTrade(Text(trade["id"]), "exchange", 0);
                }
                Merge(change, c.Change);
            }
        }

        /// <summary>
        /// The counts of the challenges that count what the record holds: the player's level, the
        /// cowboys of at least a condition's grade.
        /// </summary>
        private static void Progress(JsonObject record, JsonObject change)
        {
            foreach (JsonNode challenge in All(Table("challenge"), "config").Select(c => c["value"]))
            {
                string type = Text(challenge["type"]);
                if (type != "userLevel" && type != "foremanGradeCount")
                {
                    continue;
                }
                JsonObject conditions = new JsonObject();
                foreach (JsonNode condition in All(challenge, "condition").Select(c => c["value"]))
                {
                    int count = type == "userLevel" ? Number(record["user"]["level"])
                        : Main(record, "foreman").Count(f => Number(f.Value["grade"]) >= Number(condition["grade"]));
                    conditions[Text(condition["id"])] = new JsonObject { ["count"] = count };
                }
                Put(record, change, "challenge", Text(challenge["id"]), new JsonObject { ["id"] = Number(challenge["id"]), ["condition"] = conditions });
            }
        }

        // ---- the player's record, by module ----

        private static JsonObject Module(JsonObject record, string module)
        {
            if (!(record[module] is JsonObject stored))
            {
                record[module] = stored = new JsonObject();
            }
            return stored;
        }

        private static JsonObject Main(JsonObject record, string module)
        {
            JsonObject stored = Module(record, module);
            if (!(stored["main"] is JsonObject main))
            {
                stored["main"] = main = new JsonObject();
            }
            return main;
        }

        /// <summary>The module's entry under main, an empty one if the record holds none.</summary>
        private static JsonObject Entry(JsonObject record, string module, string id)
        {
            return Main(record, module)[id ?? string.Empty] as JsonObject ?? new JsonObject();
        }

        /// <summary>Merges fields into the record's entry and into the answer's changeObject.</summary>
        private static void Put(JsonObject record, JsonObject change, string module, string id, JsonObject fields)
        {
            JsonObject main = Main(record, module);
            if (!(main[id] is JsonObject entry))
            {
                main[id] = entry = new JsonObject();
            }
            Merge(entry, fields);
            if (!(change[module] is JsonObject changed))
            {
                change[module] = changed = new JsonObject { ["main"] = new JsonObject() };
            }
            JsonObject changedMain = (JsonObject)changed["main"];
            if (!(changedMain[id] is JsonObject changedEntry))
            {
                changedMain[id] = changedEntry = new JsonObject();
            }
            Merge(changedEntry, fields);
        }

        private static void Merge(JsonObject into, JsonObject fields)
        {
            foreach (KeyValuePair<string, JsonNode> pair in fields)
            {
                if (pair.Value is JsonObject inner && into[pair.Key] is JsonObject existing)
                {
                    Merge(existing, inner);
                }
                else
                {
                    into[pair.Key] = pair.Value == null ? null : pair.Value.DeepClone();
                }
            }
        }

        private static JsonNode Parsed(JsonNode node)
        {
            return node != null && node.GetValueKind() == JsonValueKind.String ? JsonNode.Parse(node.GetValue<string>()) : node;
        }

        // ---- the game's tables ----

        private static readonly Dictionary<string, JsonObject> TableCache = new Dictionary<string, JsonObject>();

        private static JsonObject Json(string file)
        {
            lock (TableCache)
            {
                if (!TableCache.TryGetValue(file, out JsonObject table))
                {
                    TableCache[file] = table = (JsonObject)JsonNode.Parse(File.ReadAllText(Path.Combine(Players.StreamingAssets, file)));
                }
                return table;
            }
        }

        /// <summary>A protobuf config's readable source name.txtpb with its parts name.*.txtpb.</summary>
        private static JsonObject Table(string name)
        {
            lock (TableCache)
            {
                if (!TableCache.TryGetValue(name, out JsonObject table))
                {
                    string text = string.Concat(Directory.GetFiles(Players.StreamingAssets, name + ".*txtpb").OrderBy(f => f.Length)
                        .Where(f => Regex.IsMatch(Path.GetFileName(f), "^" + name + @"(\.\w+)?\.txtpb$")).Select(f => File.ReadAllText(f) + "\n"));
                    int at = 0;
                    TableCache[name] = table = TextMessage(Regex.Matches(Regex.Replace(text, "#[^\n]*", string.Empty), "\"(?:\\\\.|[^\"\\\\])*\"|[{}:\\[\\],]|[^\\s{}:\\[\\],\"]+")
                        .Select(m => m.Value).ToList(), ref at);
                }
                return table;
            }
        }

        /// <summary>Protobuf text form as JSON: a field given more than once becomes an array.</summary>
        private static JsonObject TextMessage(List<string> tokens, ref int at)
        {
            JsonObject message = new JsonObject();
            while (at < tokens.Count && tokens[at] != "}")
            {
                string field = tokens[at++];
                if (tokens[at] == ":")
                {
                    at++;
                }
                JsonNode value;
                if (tokens[at] == "{")
                {
                    at++;
                    value = TextMessage(tokens, ref at);
                    at++;
                }
                else if (tokens[at] == "[")
                {
                    // A repeated scalar field's short form: [a, b, ...].
                    JsonArray values = new JsonArray();
                    for (at++; tokens[at] != "]"; at++)
                    {
                        if (tokens[at] != ",")
                        {
                            values.Add(Scalar(tokens[at]));
                        }
                    }
                    at++;
                    value = values;
                }
                else
                {
                    value = Scalar(tokens[at++]);
                }
                JsonNode before = message[field];
                if (before == null)
                {
                    message[field] = value;
                }
                else
                {
                    if (!(before is JsonArray list))
                    {
                        message.Remove(field);
                        message[field] = list = new JsonArray(before);
                    }
                    list.Add(value);
                }
            }
            return message;
        }

        private static JsonNode Scalar(string token)
        {
            return token.StartsWith("\"") ? JsonValue.Create(Regex.Unescape(token.Substring(1, token.Length - 2)))
                : double.TryParse(token, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double number) ? JsonValue.Create(number)
                : JsonValue.Create(token == "true");
        }

        /// <summary>A field's values, whether it was given once or more.</summary>
        private static IEnumerable<JsonNode> All(JsonNode message, string field)
        {
            JsonNode node = message?[field];
            return node is JsonArray list ? list : node == null ? Enumerable.Empty<JsonNode>() : new[] { node };
        }

        /// <summary>The row of a map (or list) field whose key is key: the map entry's value, or the row itself.</summary>
        private static JsonObject Row(JsonNode message, string path, string key)
        {
            string[] fields = path.Split('.');
            for (int i = 0; i < fields.Length - 1 && message != null; i++)
            {
                message = message[fields[i]];
            }
            JsonNode row = All(message, fields[fields.Length - 1]).FirstOrDefault(r => Text(r["key"]) == key || Number(r["key"]).ToString() == key);
            return (row?["value"] ?? row) as JsonObject;
        }

        private static JsonObject Row(string table, string path, string key)
        {
            return Row(Table(table), path, key);
        }

        /// <summary>A growth table's row for a grade and a level (its levels map).</summary>
        private static JsonObject Level(string table, string path, int grade, int level)
        {
            return Row(Row(table, path, grade.ToString()), "levels", level.ToString());
        }
    }
}
