// The game server's stand-in: the players' records, kept in memory while the server runs. A
// record is what login hands back as "userData": {"userId": id, "user": {...}, <module>: {...}}.
// A new player's modules start as userDefaults.json gives them: a module named with a config file
// takes that file's "initData" (the game's own tables, which a server shares with its client).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    internal sealed class Players
    {
        private readonly Dictionary<int, JsonObject> _records = new Dictionary<int, JsonObject>();
        private readonly Dictionary<string, int> _tokens = new Dictionary<string, int>();
        private readonly Dictionary<int, JsonObject> _alliances = new Dictionary<int, JsonObject>();
        private static readonly JsonObject UserDefaults = ReadUserDefaults();
        private int _lastUserId = 100000;
        private int _lastAllianceId;
        private int _lastMailId = LastLocalMailId();

        /// <summary>Messages that actions push to players: (userId, mod, act, data), sent after the answer.</summary>
        public readonly List<Tuple<int, string, string, JsonNode>> Outbox = new List<Tuple<int, string, string, JsonNode>>();

        public void Push(int userId, string mod, string act, JsonNode data)
        {
            Outbox.Add(Tuple.Create(userId, mod, act, data));
        }

        public int NextMailId()
        {
            return ++_lastMailId;
        }

        public IEnumerable<JsonObject> Records
        {
            get { return _records.Values; }
        }

        public IEnumerable<JsonObject> Alliances
        {
            get { return _alliances.Values; }
        }

        /// <summary>A new alliance: its settings as given, the founder its one member and its leader.</summary>
        public JsonObject AddAlliance(JsonObject settings, int founder)
        {
            _lastAllianceId++;
            settings["allianceId"] = _lastAllianceId;
            settings["allUserId"] = new JsonArray(founder);
            settings["effective"] = 1;
            settings["createTime"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            settings["role"] = new JsonObject { ["leader"] = new JsonObject { ["userId"] = founder }, ["coLeader"] = new JsonObject(), ["mayor"] = new JsonObject() };
            settings["application"] = new JsonObject();
            _alliances[_lastAllianceId] = settings;
            return settings;
        }

        /// <summary>An alliance whose last member left is dismissed.</summary>
        public void RemoveAlliance(int allianceId)
        {
            _alliances.Remove(allianceId);
        }

        public JsonObject Alliance(int allianceId)
        {
            JsonObject alliance;
            _alliances.TryGetValue(allianceId, out alliance);
            return alliance;
        }

        public int Add(JsonObject user)
        {
            _lastUserId++;
            user["userId"] = _lastUserId;
            // The id shown to players (settings, feedback, chat): plainly the user id.
            user["hashId"] = _lastUserId;
            JsonObject record = new JsonObject();
            foreach (KeyValuePair<string, JsonNode> module in UserDefaults)
            {
                string file = module.Value.GetValueKind() == JsonValueKind.String ? module.Value.GetValue<string>() : null;
                record[module.Key] = file == null ? module.Value.DeepClone() : JsonNode.Parse(File.ReadAllText(Path.Combine(StreamingAssets, file)))["initData"].DeepClone();
            }
            record["userId"] = _lastUserId;
            record["user"] = user;
            // The player's invite code: his id.
            if (record["inviteFriends"] is JsonObject invites)
            {
                invites["myCode"] = _lastUserId.ToString();
            }
            _records[_lastUserId] = record;
            return _lastUserId;
        }

        /// <summary>The game's Assets/StreamingAssets, looked for upwards from here and from the program.</summary>
        internal static readonly string StreamingAssets = FindStreamingAssets(Directory.GetCurrentDirectory()) ?? FindStreamingAssets(AppContext.BaseDirectory);

        private static string FindStreamingAssets(string start)
        {
            for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
            {
                string candidate = Path.Combine(dir.FullName, "Assets", "StreamingAssets");
                if (Directory.Exists(candidate))
                {
                    return candidate;
                }
            }
            return null;
        }

        /// <summary>
        /// The highest id of the game's own mails (localEmail.json): the server's mails are numbered
        /// after them, so that no id names both a local mail and a server mail.
        /// </summary>
        private static int LastLocalMailId()
        {
            int last = 0;
            foreach (KeyValuePair<string, JsonNode> mail in (JsonObject)JsonNode.Parse(File.ReadAllText(Path.Combine(StreamingAssets, "localEmail.json")))["config"])
            {
                last = Math.Max(last, int.Parse(mail.Key));
            }
            return last;
        }

        private static JsonObject ReadUserDefaults()
        {
            using (Stream stream = typeof(Players).Assembly.GetManifestResourceStream("userDefaults.json"))
            {
                return (JsonObject)JsonNode.Parse(stream);
            }
        }

        public JsonObject Record(int userId)
        {
            JsonObject record;
            _records.TryGetValue(userId, out record);
            return record;
        }

        /// <summary>The player whose user entry holds value under key (a platform id), or 0.</summary>
        public int FindByUserField(string key, string value)
        {
            foreach (KeyValuePair<int, JsonObject> pair in _records)
            {
                JsonNode field = pair.Value["user"][key];
                if (field != null && Actions.Text(field) == value)
                {
                    return pair.Key;
                }
            }
            return 0;
        }

        /// <summary>A new token for the player; the player's older tokens stay good.</summary>
        public string NewToken(int userId)
        {
            string token = Guid.NewGuid().ToString("N");
            _tokens[token] = userId;
            return token;
        }

        public int UserOfToken(string token)
        {
            int userId;
            _tokens.TryGetValue(token ?? string.Empty, out userId);
            return userId;
        }
    }
}
