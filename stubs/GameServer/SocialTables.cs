// The game server's stand-in, social side: the game's own tables, which a server shares with its
// client, read from Assets/StreamingAssets: the protobuf text sources (*.txtpb, a table's main
// file and its parts <table>.<part>.txtpb) and the JSON configs. Only what the social actions look up: an
// object's type and id (object), the items of a reward and of a cost (reward, cost), and JSON
// configs as they are. Items are given to or taken from a player's record as the client's modules
// keep them (<type>.main.<id>.count) and written into the answer's changeObject.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    internal static class SocialTables
    {
        /// <summary>Object types that a module keeps as counts by id; others are not given here.</summary>
        private static readonly HashSet<string> CountTypes = new HashSet<string>
        {
            "resource", "ore", "material", "food", "complex", "speedUpProps", "cowboyPiece",
        };

        private static Dictionary<string, KeyValuePair<string, int>> _objects;
        private static Dictionary<int, List<KeyValuePair<string, long>>> _rewards;
        private static Dictionary<int, List<KeyValuePair<string, long>>> _costs;
        private static readonly Dictionary<string, JsonNode> Configs = new Dictionary<string, JsonNode>();

        /// <summary>A JSON config (e.g. "friend.json"), or a text source parsed ("alliance.txtpb").</summary>
        public static JsonNode Config(string file)
        {
            lock (Configs)
            {
                JsonNode config;
                if (!Configs.TryGetValue(file, out config))
                {
                    string path = Path.Combine(Players.StreamingAssets, file);
                    config = file.EndsWith(".txtpb") ? ParseText(File.ReadAllText(path)) : JsonNode.Parse(File.ReadAllText(path));
                    Configs[file] = config;
                }
                return config;
            }
        }

        /// <summary>The items of a reward row; none for an unknown id.</summary>
        public static List<KeyValuePair<string, long>> Reward(int rewardId)
        {
            Load();
            List<KeyValuePair<string, long>> items;
            return _rewards.TryGetValue(rewardId, out items) ? items : new List<KeyValuePair<string, long>>();
        }

        public static List<KeyValuePair<string, long>> Cost(int costId)
        {
            Load();
            List<KeyValuePair<string, long>> items;
            return _costs.TryGetValue(costId, out items) ? items : new List<KeyValuePair<string, long>>();
        }

        public static void Take(JsonObject record, JsonObject change, int costId)
        {
            foreach (KeyValuePair<string, long> item in Cost(costId))
            {
                Add(record, change, item.Key, -item.Value);
            }
        }

        /// <summary>Adds count of the object key to the record's module and to change.</summary>
        public static void Add(JsonObject record, JsonObject change, string key, long count)
        {
            Load();
            KeyValuePair<string, int> obj;
            if (!_objects.TryGetValue(key, out obj) || !CountTypes.Contains(obj.Key))
            {
                return;
            }
            string id = obj.Value.ToString();
            JsonObject main = Child(Child(record, obj.Key), "main");
            JsonObject entry = main[id] as JsonObject;
            if (entry == null)
            {
                entry = new JsonObject { ["id"] = obj.Value, ["count"] = 0 };
                main[id] = entry;
            }
            entry["count"] = Math.Max(0, Long(entry["count"]) + count);
            Child(Child(change, obj.Key), "main")[id] = entry.DeepClone();
        }

        /// <summary>The object under key, made when missing.</summary>
        public static JsonObject Child(JsonObject parent, string key)
        {
            JsonObject child = parent[key] as JsonObject;
            if (child == null)
            {
                child = new JsonObject();
                parent[key] = child;
            }
            return child;
        }

        public static long Long(JsonNode node)
        {
            long value;
            return long.TryParse(Actions.Text(node), out value) ? value : Actions.Number(node);
        }

        private static void Load()
        {
            lock (Configs)
            {
                if (_objects != null)
                {
                    return;
                }
                Dictionary<string, KeyValuePair<string, int>> objects = new Dictionary<string, KeyValuePair<string, int>>();
                foreach (JsonNode row in Rows("object"))
                {
                    objects[First(row, "key")] = new KeyValuePair<string, int>(First(row, "type"), Actions.Number(First(row, "fid")));
                }
                _rewards = Items("reward");
                _costs = Items("cost");
                _objects = objects;
            }
        }

        private static Dictionary<int, List<KeyValuePair<string, long>>> Items(string table)
        {
            Dictionary<int, List<KeyValuePair<string, long>>> rows = new Dictionary<int, List<KeyValuePair<string, long>>>();
            foreach (JsonNode row in Rows(table))
            {
                List<KeyValuePair<string, long>> items = new List<KeyValuePair<string, long>>();
                JsonObject value = ((JsonArray)row["value"])[0] as JsonObject;
                if (value["list"] is JsonArray list)
                {
                    foreach (JsonNode item in list)
                    {
                        items.Add(new KeyValuePair<string, long>(First(item, "key"), Long(JsonValue.Create(First(item, "count")))));
                    }
                }
                rows[Actions.Number(JsonValue.Create(First(row, "key")))] = items;
            }
            return rows;
        }

        /// <summary>The config rows of a shared table: its main file and every part.</summary>
        private static IEnumerable<JsonNode> Rows(string table)
        {
            List<string> files = new List<string> { Path.Combine(Players.StreamingAssets, table + ".txtpb") };
            string[] parts = Directory.GetFiles(Players.StreamingAssets, table + ".*.txtpb");
            Array.Sort(parts, StringComparer.Ordinal);
            files.AddRange(parts);
            foreach (string file in files)
            {
                if (ParseText(File.ReadAllText(file))["config"] is JsonArray rows)
                {
                    foreach (JsonNode row in rows)
                    {
                        yield return row;
                    }
                }
            }
        }

        private static string First(JsonNode message, string field)
        {
            JsonArray values = message[field] as JsonArray;
            return values == null || values.Count == 0 ? null : Actions.Text(values[0]);
        }

        /// <summary>
        /// Protobuf text format as JSON: a message is an object whose every field is an array of its
        /// values (repeated or not), a nested message an object again; numbers, strings and
        /// identifiers (true, false, enum names) as scalars.
        /// </summary>
        public static JsonObject ParseText(string text)
        {
            int i = 0;
            return Fields(text, ref i);
        }

        private static JsonObject Fields(string s, ref int i)
        {
            JsonObject message = new JsonObject();
            while (true)
            {
                Skip(s, ref i);
                if (i >= s.Length || s[i] == '}')
                {
                    i++;
                    return message;
                }
                string name = Word(s, ref i);
                Skip(s, ref i);
                if (s[i] == ':')
                {
                    i++;
                    Skip(s, ref i);
                }
                JsonNode value;
                if (s[i] == '{')
                {
                    i++;
                    value = Fields(s, ref i);
                }
                else if (s[i] == '"')
                {
                    StringBuilder sb = new StringBuilder();
                    for (i++; s[i] != '"'; i++)
                    {
                        if (s[i] == '\\')
                        {
                            i++;
                            sb.Append(s[i] == 'n' ? '\n' : s[i]);
                        }
                        else
                        {
                            sb.Append(s[i]);
                        }
                    }
                    i++;
                    value = JsonValue.Create(sb.ToString());
                }
                else
                {
                    string word = Word(s, ref i);
                    double number;
                    value = word == "true" || word == "false" ? JsonValue.Create(word == "true")
                        : double.TryParse(word, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out number)
                            ? (number == Math.Floor(number) && Math.Abs(number) < 1e15 ? JsonValue.Create((long)number) : JsonValue.Create(number))
                            : JsonValue.Create(word);
                }
                JsonArray values = message[name] as JsonArray;
                if (values == null)
                {
                    values = new JsonArray();
                    message[name] = values;
                }
                values.Add(value);
            }
        }

        private static string Word(string s, ref int i)
        {
            int start = i;
            while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '.' || s[i] == '-' || s[i] == '+'))
            {
                i++;
            }
            return s.Substring(start, i - start);
        }

        /// <summary>Past white space, separators and # comments.</summary>
        private static void Skip(string s, ref int i)
        {
            while (i < s.Length)
            {
                if (s[i] == '#')
                {
                    while (i < s.Length && s[i] != '\n')
                    {
                        i++;
                    }
                }
                else if (char.IsWhiteSpace(s[i]) || s[i] == ',' || s[i] == ';')
                {
                    i++;
                }
                else
                {
                    return;
                }
            }
        }
    }
}
