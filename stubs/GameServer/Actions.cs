// The game server's stand-in: the answer to each mod/act. No game rule is computed here: a
// request's params that set a value of the player (a name, an avatar, a bound platform id, the
// guide steps) are written to the player's record and come back in "changeObject" and at the next
// login; lists are made from the records (the champion board's with its season's end from the
// cupRank table); every other action answers ret 0 with an empty "changeObject", which is what its
// handler reads. Alliances are kept as made by their create request's settings, with their
// members' ids, roles and applications; the social side's other actions are in Actions.Social.cs.
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    internal static partial class Actions
    {
        /// <summary>Params every request carries; they are not the player's values.</summary>
        private static readonly HashSet<string> CommonParams = new HashSet<string>
        {
            "mod", "act", "appVer", "system", "requestTime", "userId",
        };

        /// <summary>Actions whose handler reads a list.</summary>
        private static readonly HashSet<string> EmptyLists = new HashSet<string>
        {
            "CdKey.getAll", "CupRank.getDefenseLog", "League.getDefenseLog",
        };

        public static JsonNode Handle(Players players, int userId, string mod, string act, JsonObject p, out ServerErrorCode ret)
        {
            ret = ServerErrorCode.NO_ERROR;
            string name = mod + "." + act;

            if (name == "User.register")
            {
                JsonObject user = new JsonObject();
                foreach (KeyValuePair<string, JsonNode> pair in p)
                {
                    if (!CommonParams.Contains(pair.Key) && pair.Value != null)
                    {
                        user[pair.Key] = pair.Value.DeepClone();
                    }
                }
                // A new player: level 1 and every count at zero; the environment a login compares.
                user["level"] = 1;
                user["exp"] = 0;
                user["renameCount"] = 0;
                user["env"] = "Release";
                return LoginData(players, players.Add(user));
            }

            if (name == "User.login")
            {
                int id = FindPlayer(players, p);
                if (id == 0)
                {
                    ret = ServerErrorCode.NOT_FOUND_USER;
                    return null;
                }
                if (p["timeZone"] != null)
                {
                    players.Record(id)["user"]["timeZone"] = p["timeZone"].DeepClone();
                }
                return LoginData(players, id);
            }

            JsonObject record = players.Record(userId);
            if (record == null)
            {
                ret = ServerErrorCode.NOT_FOUND_USER;
                return null;
            }
            JsonNode shop = Shop(players, userId, name, p, out ret); if (shop != null || ret != ServerErrorCode.NO_ERROR) return shop;

            if (Cowboys(record, name, p, ref ret, out JsonNode cowboys)) return cowboys;
            if (Battles(players, record, userId, name, p, out JsonNode battles)) return battles;
            if (Mines(players, userId, record, name, p, out JsonNode mines)) return mines;
            switch (name)
            {
                case "User.rename":
                    return Change(record, "user", new JsonObject { ["name"] = Text(p["name"]) });
                case "User.updateAvatar":
                    return Change(record, "user", new JsonObject { ["avatar"] = Text(p["avatar"]) });
                case "User.updateIpCountry":
                    return Change(record, "user", new JsonObject { ["ipCountry"] = Text(p["ipCountry"]) });
                case "User.bindThirdId":
                    return Change(record, "user", new JsonObject { [Text(p["type"])] = Text(p["thirdId"]) });
                case "Guide.update":
                    return Change(record, "guide", JsonNode.Parse(Text(p["data"])) as JsonObject);
                case "User.summary":
                {
                    JsonArray list = new JsonArray();
                    foreach (int id in Ids(p["playerId"]))
                    {
                        JsonObject other = players.Record(id);
                        if (other != null)
                        {
                            list.Add(Summary(other, players));
                        }
                    }
                    return list;
                }
                case "User.visit":
                {
                    JsonObject other = players.Record(Number(p["playerId"]));
                    if (other == null)
                    {
                        ret = ServerErrorCode.NOT_FOUND_USER;
                        return null;
                    }
                    JsonObject visit = Summary(other, players);
                    visit["userData"] = other.DeepClone();
                    return visit;
                }
                case "Friend.searchUser":
                case "Friend.recommendFriend":
                {
                    string key = Text(p["key"]);
                    JsonArray list = new JsonArray();
                    foreach (JsonObject other in players.Records)
                    {
                        int id = Number(other["userId"]);
                        if (id != userId && (key == null || key == id.ToString() || key == Text(other["user"]["name"])))
                        {
                            list.Add(Summary(other, players));
                        }
                    }
                    return list;
                }
                case "BattlePrepare.uploadBattleTeam":
                    return Change(record, "battlePrepare", new JsonObject { [Text(p["mode"])] = JsonNode.Parse(Text(p["teams"])) });
                case "CupRank.getRankInfo":
                {
                    // Every player, in the order they joined, with the cups their record holds and the
                    // team it put up for the champion board.
                    JsonArray rankInfo = new JsonArray();
                    JsonObject userInfo = new JsonObject { ["rank"] = 0, ["cup"] = 0 };
                    foreach (JsonObject other in players.Records)
                    {
                        JsonObject entry = Summary(other, players);
                        entry["rank"] = rankInfo.Count + 1;
                        entry["cup"] = Number(other["user"]["cup"]);
                        entry["usingTeam"] = Team(other, "cupRank");
                        if (Number(other["userId"]) == userId)
                        {
                            userInfo = new JsonObject { ["rank"] = rankInfo.Count + 1, ["cup"] = Number(other["user"]["cup"]) };
                        }
                        rankInfo.Add(entry);
                    }
                    return new JsonObject { ["rankInfo"] = rankInfo, ["userInfo"] = userInfo, ["endTime"] = SeasonEnd };
                }
                case "Alliance.create":
                {
                    if (string.IsNullOrWhiteSpace(Text(p["name"])))
                    {
                        // An alliance needs a name: the client sends what was typed.
                        ret = ServerErrorCode.ILLEGAL_NAME;
                        return null;
                    }
                    JsonObject settings = new JsonObject();
                    foreach (string key in new[] { "name", "desc", "symbol", "joinType", "minLevel" })
                    {
                        settings[key] = p[key] == null ? null : p[key].DeepClone();
                    }
                    JsonObject alliance = players.AddAlliance(settings, userId);
                    JsonObject reply = Change(record, "alliance", new JsonObject { ["allianceId"] = Number(alliance["allianceId"]) });
                    reply["allianceData"] = alliance.DeepClone();
                    // The creation cost of the alliance config.
                    Changes cost = new Changes(record);
                    Take(cost, Number(Table("alliance")["config"]["createCostId"]));
                    Merge((JsonObject)reply["changeObject"], cost.Change);
                    return reply;
                }
                case "Alliance.getInfo":
                {
                    JsonObject alliance = players.Alliance(Number(p["allianceId"]));
                    return alliance == null ? new JsonObject() : alliance.DeepClone();
                }
                case "Alliance.join":
                case "Alliance.joinByShareLink":
                {
                    JsonObject alliance = players.Alliance(Number(p["allianceId"]));
                    if (alliance == null)
                    {
                        return new JsonObject { ["changeObject"] = new JsonObject(), ["allianceData"] = new JsonObject() };
                    }
                    if (Number(alliance["joinType"]) == AuditJoin && name == "Alliance.join")
                    {
                        // An application, which the alliance's managers confirm.
                        JsonObject application = new JsonObject { [userId.ToString()] = new JsonObject { ["userId"] = userId, ["info"] = Text(p["info"]), ["applyTime"] = Now } };
                        ((JsonObject)alliance["application"])[userId.ToString()] = application[userId.ToString()].DeepClone();
                        PushToMembers(players, alliance, userId, "application", application);
                        return new JsonObject { ["changeObject"] = new JsonObject(), ["allianceData"] = alliance.DeepClone() };
                    }
                    Members(alliance).Add(userId);
                    PushToMembers(players, alliance, userId, "join", new JsonObject { ["userId"] = userId, ["allianceData"] = alliance.DeepClone() });
                    JsonObject reply = Change(record, "alliance", new JsonObject { ["allianceId"] = Number(alliance["allianceId"]) });
                    reply["allianceData"] = alliance.DeepClone();
                    return reply;
                }
                case "Alliance.quit":
                case "Alliance.kickMember":
                {
                    JsonObject alliance = players.Alliance(Number(p["allianceId"]));
                    int leaving = name == "Alliance.quit" ? userId : Number(p["kickUserId"]);
                    if (alliance != null)
                    {
                        JsonArray members = Members(alliance);
                        for (int i = members.Count - 1; i >= 0; i--)
                        {
                            if (Number(members[i]) == leaving)
                            {
                                members.RemoveAt(i);
                            }
                        }
                        RemoveRole(alliance, leaving);
                        if (members.Count == 0)
                        {
                            players.RemoveAlliance(Number(alliance["allianceId"]));
                        }
                        PushToMembers(players, alliance, userId, name == "Alliance.quit" ? "quit" : "kickMember", name == "Alliance.quit"
                            ? new JsonObject { ["userId"] = leaving, ["allianceData"] = alliance.DeepClone() }
                            : new JsonObject { ["kickUserId"] = leaving, ["allianceData"] = alliance.DeepClone() });
                        if (leaving != userId)
                        {
                            players.Push(leaving, "AllianceMessage", "kickMember", new JsonObject { ["kickUserId"] = leaving, ["allianceData"] = alliance.DeepClone() });
                        }
                    }
                    JsonObject left = players.Record(leaving);
                    JsonObject reply = left == null ? new JsonObject { ["changeObject"] = new JsonObject() }
                        : Change(left, "alliance", new JsonObject { ["allianceId"] = 0 });
                    if (leaving != userId)
                    {
                        reply["changeObject"] = new JsonObject();
                    }
                    reply["allianceData"] = alliance == null ? new JsonObject() : alliance.DeepClone();
                    return reply;
                }
                case "Alliance.modifySettings":
                {
                    JsonObject alliance = players.Alliance(Number(p["allianceId"]));
                    if (alliance != null)
                    {
                        foreach (string key in new[] { "desc", "symbol", "joinType", "minLevel" })
                        {
                            alliance[key] = p[key] == null ? null : p[key].DeepClone();
                        }
                    }
                    return new JsonObject
                    {
                        ["changeObject"] = new JsonObject(),
                        ["result"] = alliance != null,
                        ["allianceData"] = alliance == null ? new JsonObject() : alliance.DeepClone(),
                    };
                }
                case "Alliance.recommend":
                case "Alliance.search":
                {
                    string key = Text(p["name"]);
                    JsonArray list = new JsonArray();
                    foreach (JsonObject alliance in players.Alliances)
                    {
                        if (key == null || (Text(alliance["name"]) ?? string.Empty).Contains(key))
                        {
                            JsonObject entry = (JsonObject)alliance.DeepClone();
                            entry["memberCount"] = Members(alliance).Count;
                            list.Add(entry);
                        }
                    }
                    return list;
                }
                case "GiftPack.checkCanBuyPack":
                    // The stand-in keeps no pack limits: the pack the request names may be bought by
                    // the player whose record it holds.
                    return new JsonObject { ["canBuy"] = Number(p["giftPackId"]) != 0 };
                case "Mail.checkMailBox":
                    // The reply is the mail box itself, mails by id.
                    return record["mailBox"]?.DeepClone() ?? new JsonObject();
                case "Alliance.getInviteShareLink":
                case "Friend.getInviteShareLink":
                    return "http://127.0.0.1/share/" + mod + "/" + userId;
            }

            if (Social(players, userId, record, name, p, ref ret, out JsonNode social)) return social;
            if (EmptyLists.Contains(name))
            {
                return new JsonArray();
            }
            return new JsonObject { ["changeObject"] = new JsonObject() };
        }

        /// <summary>What register and login hand back: the whole record and a new token.</summary>
        private static JsonObject LoginData(Players players, int userId)
        {
            // When the player was last seen, as others' lists of him show it.
            players.Record(userId)["user"]["lastLoginTime"] = Now;
            return new JsonObject
            {
                ["userData"] = players.Record(userId).DeepClone(),
                ["redisData"] = players.Record(userId)["redisData"]?.DeepClone() ?? new JsonObject(),
                ["server"] = new JsonObject { ["status"] = 0 },
                ["offline"] = new JsonObject(),
                // The player's league: none decided yet, so the client starts at its first.
                ["league"] = new JsonObject(),
                // The champion board's season end; no season is settled, so no rank or reward status.
                ["cupRank"] = new JsonObject { ["endTime"] = SeasonEnd },
                ["socketToken"] = players.NewToken(userId),
            };
        }

        /// <summary>
        /// The season ends with the current period of cupRank's finalTime (seconds) counted from the
        /// Unix epoch, as daily states start again each UTC day.
        /// </summary>
        private static int SeasonEnd
        {
            get
            {
                int season = Number(Table("cupRank")["config"]["finalTime"]);
                return (Now / season + 1) * season;
            }
        }

        /// <summary>By the userId param, else by a platform id param (e.g. facebookId) that a user entry holds.</summary>
        private static int FindPlayer(Players players, JsonObject p)
        {
            if (p["userId"] != null)
            {
                int id = Number(p["userId"]);
                return players.Record(id) != null ? id : 0;
            }
            foreach (KeyValuePair<string, JsonNode> pair in p)
            {
                if (!CommonParams.Contains(pair.Key) && pair.Key != "timeZone" && pair.Value != null)
                {
                    int id = players.FindByUserField(pair.Key, Text(pair.Value));
                    if (id != 0)
                    {
                        return id;
                    }
                }
            }
            return 0;
        }

        /// <summary>Writes fields into the record's module and answers them as its changeObject.</summary>
        private static JsonObject Change(JsonObject record, string module, JsonObject fields)
        {
            JsonObject stored = record[module] as JsonObject;
            if (stored == null)
            {
                stored = new JsonObject();
                record[module] = stored;
            }
            if (fields != null)
            {
                foreach (KeyValuePair<string, JsonNode> pair in fields)
                {
                    stored[pair.Key] = pair.Value == null ? null : pair.Value.DeepClone();
                }
            }
            return new JsonObject
            {
                ["changeObject"] = new JsonObject { [module] = fields ?? new JsonObject() },
            };
        }

        private static JsonArray Members(JsonObject alliance)
        {
            return (JsonArray)alliance["allUserId"];
        }

        private static JsonObject Summary(JsonObject record, Players players = null)
        {
            JsonObject user = record["user"] as JsonObject;
            JsonObject alliance = players?.Alliance(Number(record["alliance"]?["allianceId"]));
            return new JsonObject
            {
                ["id"] = Number(record["userId"]),
                ["userId"] = Number(record["userId"]),
                ["alliance"] = alliance == null ? null : new JsonObject
                {
                    ["allianceId"] = Number(alliance["allianceId"]),
                    ["name"] = Text(alliance["name"]),
                    ["memberCount"] = Members(alliance).Count,
                    ["symbol"] = Number(alliance["symbol"]),
                    ["role"] = RoleOf(alliance, Number(record["userId"])),
                },
                ["userName"] = Text(user["name"]),
                ["userLevel"] = Number(user["level"]),
                ["lastLoginTime"] = Number(user["lastLoginTime"]),
                ["avatar"] = Text(user["avatar"]),
                ["nationalFlag"] = Text(user["nationalFlag"]),
            };
        }

        private static IEnumerable<int> Ids(JsonNode node)
        {
            if (node != null && node.GetValueKind() == JsonValueKind.String)
            {
                node = JsonNode.Parse(node.GetValue<string>());
            }
            JsonArray array = node as JsonArray;
            if (array == null)
            {
                if (node != null)
                {
                    yield return Number(node);
                }
                yield break;
            }
            foreach (JsonNode item in array)
            {
                yield return Number(item);
            }
        }

        /// <summary>A param as text, whether it came as a string or a number.</summary>
        public static string Text(JsonNode node)
        {
            if (node == null)
            {
                return null;
            }
            return node.GetValueKind() == JsonValueKind.String ? node.GetValue<string>() : node.ToJsonString();
        }

        public static int Number(JsonNode node)
        {
            int value;
            string text = Text(node);
            if (text == null)
            {
                return 0;
            }
            if (int.TryParse(text, out value))
            {
                return value;
            }
            double number;
            return double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out number) ? (int)number : 0;
        }
    }
}
