// The game server's stand-in, the social side: alliances (applications, roles, mail), the
// alliance shop, the west shop, decorations, mail, friends and their mate points, invite codes,
// share rewards and the test tools. As in Actions.cs nothing that only the real server's rules
// decide is computed: the product, slot, decoration, mail, friend or member that a request names
// is applied to the records, with the reward and cost rows that the game's own tables give it
// (read and applied with the cowboys' and mines' helpers: Table, Json, Row, Changes); a draw is
// answered plainly (the west shop's slots are its first set's groups in turn). What a player does
// to another (a friend request, a join, an application, an alliance mail) reaches the other as
// the pushed message that the client handles, at once if connected, else at the next login.
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    internal static partial class Actions
    {
        private const int AuditJoin = 1;
        /// <summary>Mail types as the client's mail window lays them out.</summary>
        private const int AllianceMailType = 300004;
        private const int InviteAllianceMailType = 300009;

        /// <summary>The social actions' answers; false for an action that is not one of them.</summary>
        private static bool Social(Players players, int userId, JsonObject record, string name, JsonObject p, ref ServerErrorCode ret, out JsonNode answer)
        {
            Changes c = new Changes(record);
            JsonObject change = c.Change;
            answer = new JsonObject { ["changeObject"] = change };
            JsonObject reply = (JsonObject)answer;
            switch (name)
            {
                // Alliances: the alliance's own record holds its members, roles and applications.
                case "Alliance.confirmApplication":
                {
                    JsonObject alliance = players.Alliance(Number(p["allianceId"]));
                    int target = Number(p["targetUserId"]);
                    if (alliance == null)
                    {
                        return true;
                    }
                    ((JsonObject)alliance["application"]).Remove(target.ToString());
                    JsonObject applicant = players.Record(target);
                    if (Number(p["confirm"]) == 1 && applicant != null && Number(Module(applicant, "alliance")["allianceId"]) == 0)
                    {
                        Members(alliance).Add(target);
                        Module(applicant, "alliance")["allianceId"] = Number(alliance["allianceId"]);
                        players.Push(target, "AllianceMessage", "confirmApplication", new JsonObject
                        {
                            ["userAllianceData"] = new JsonObject { ["allianceId"] = Number(alliance["allianceId"]) },
                            ["alliance"] = alliance.DeepClone(),
                        });
                        PushToMembers(players, alliance, userId, "join", new JsonObject { ["userId"] = target, ["allianceData"] = alliance.DeepClone() });
                    }
                    reply["allianceData"] = alliance.DeepClone();
                    return true;
                }
                case "Alliance.changeRole":
                {
                    JsonObject alliance = players.Alliance(Number(p["allianceId"]));
                    int target = Number(p["targetUserId"]);
                    string role = Text(p["role"]);
                    if (alliance == null)
                    {
                        return true;
                    }
                    JsonObject roles = Module(alliance, "role");
                    string before = RoleOf(alliance, target);
                    RemoveRole(alliance, target);
                    if (role == "leader")
                    {
                        // The leader hands over: the old leader takes the place the new one had.
                        int leader = Number(Module(roles, "leader")["userId"]);
                        RemoveRole(alliance, leader);
                        SetRole(alliance, leader, before);
                    }
                    SetRole(alliance, target, role);
                    reply["allianceData"] = alliance.DeepClone();
                    PushToMembers(players, alliance, userId, "managerRole", new JsonObject { ["userId"] = target, ["allianceData"] = alliance.DeepClone() });
                    return true;
                }
                case "Alliance.sendMail":
                {
                    JsonObject alliance = players.Alliance(Number(p["allianceId"]));
                    if (alliance == null)
                    {
                        return true;
                    }
                    // The sender's next mail waits the config's interval.
                    int interval = Number(Table("alliance")["config"]["emailInterval"]);
                    string role = RoleOf(alliance, userId);
                    JsonObject holder = role == "leader" ? Module(Module(alliance, "role"), "leader")
                        : role == "member" ? null : Module(Module(Module(alliance, "role"), role), userId.ToString());
                    if (holder != null)
                    {
                        holder["sendMailTime"] = Now + interval;
                    }
                    string author = Text(record["user"]["name"]);
                    foreach (JsonNode member in Members(alliance))
                    {
                        SendMail(players, Number(member), AllianceMailType, Text(p["title"]), Text(p["content"]), new JsonArray(), new JsonObject
                        {
                            ["allianceInfo"] = new JsonObject { ["symbol"] = Number(alliance["symbol"]), ["name"] = Text(alliance["name"]), ["authorName"] = author },
                            ["allianceName"] = Text(alliance["name"]),
                            ["authorName"] = author,
                        });
                    }
                    reply["allianceData"] = alliance.DeepClone();
                    return true;
                }
                case "AllianceShop.buyProduct":
                {
                    int productId = Number(p["productId"]);
                    JsonObject product = Json("shopProduct.json")["config"][productId.ToString()] as JsonObject;
                    JsonObject entry = Module(Module(Module(record, "allianceShop"), "main"), productId.ToString());
                    entry["id"] = productId;
                    entry["currentCount"] = Number(entry["currentCount"]) + 1;
                    Module(Module(change, "allianceShop"), "main")[productId.ToString()] = entry.DeepClone();
                    if (product != null)
                    {
                        Take(c, Number(product["costId"]));
                        c.Reward(Number(product["rewardId"]), 1);
                    }
                    return true;
                }

                // The west shop: slot i of the player's group in its set.
                case "WestShop.refresh":
                {
                    JsonObject shop = Module(record, "westShop");
                    if (Text(p["type"]) == "resource")
                    {
                        Take(c, Number(Table("westShop")["refreshCostId"]));
                    }
                    int interval = Number(Table("westShop")["intervalTime"]);
                    // The next group of the set, as a plain stand-in for the server's draw.
                    shop["groupId"] = Number(shop["groupId"]) % 2 + 1;
                    shop["refreshTime"] = Now + interval;
                    shop["refreshCount"] = Number(shop["refreshCount"]) + 1;
                    JsonObject main = new JsonObject();
                    for (int slot = 1; slot <= 6; slot++)
                    {
                        main[slot.ToString()] = new JsonObject { ["id"] = slot, ["bought"] = false, ["backupObjectId"] = 0 };
                    }
                    shop["main"] = main;
                    change["westShop"] = shop.DeepClone();
                    return true;
                }
                case "WestShop.buy":
                {
                    JsonObject shop = Module(record, "westShop");
                    int slot = Number(p["slotId"]);
                    JsonObject entry = Module(Module(shop, "main"), slot.ToString());
                    JsonObject item = WestShopItem(Number(shop["setId"]), Number(shop["groupId"]), slot, Number(entry["backupObjectId"]));
                    entry["bought"] = true;
                    Module(Module(change, "westShop"), "main")[slot.ToString()] = entry.DeepClone();
                    if (item != null)
                    {
                        if (Number(p["buyByAds"]) == 0)
                        {
                            Take(c, Number(item["costId"]));
                        }
                        c.Reward(Number(item["rewardId"]), 1);
                    }
                    return true;
                }

                // Decorations: instances by id (maxId the last), bought counts by config id.
                case "Decoration.buyDecoration":
                {
                    int configId = Number(p["decorationConfigId"]);
                    JsonObject config = Json("decoration.json");
                    JsonObject decoration = Module(record, "decoration");
                    JsonObject bought = Module(Module(decoration, "configMain"), configId.ToString());
                    bool free = false;
                    foreach (JsonNode count in (JsonArray)config["freeCountList"])
                    {
                        free |= configId == Number(config["freeDecorationId"]) && Number(count) == Number(bought["buyCount"]);
                    }
                    if (!free)
                    {
                        Take(c, Number(config["config"][configId.ToString()]["costId"]));
                    }
                    int id = Number(decoration["maxId"]) + 1;
                    decoration["maxId"] = id;
                    JsonObject instance = new JsonObject { ["id"] = id, ["configId"] = configId, ["mantoId"] = 0 };
                    Module(decoration, "main")[id.ToString()] = instance;
                    bought["buyCount"] = Number(bought["buyCount"]) + 1;
                    JsonObject changed = Module(change, "decoration");
                    changed["maxId"] = id;
                    changed["main"] = new JsonObject { [id.ToString()] = instance.DeepClone() };
                    changed["configMain"] = new JsonObject { [configId.ToString()] = bought.DeepClone() };
                    return true;
                }
                case "Decoration.assignDecoration":
                case "Decoration.removeDecoration":
                {
                    int mantoId = Number(p["mantoId"]);
                    JsonObject main = Module(Module(record, "decoration"), "main");
                    JsonObject changed = Module(Module(change, "decoration"), "main");
                    foreach (KeyValuePair<string, JsonNode> pair in main)
                    {
                        JsonObject instance = (JsonObject)pair.Value;
                        bool chosen = pair.Key == Text(p["decorationInstanceId"]);
                        // One decoration a mine: the one there before goes back to the store.
                        if (chosen || Number(instance["mantoId"]) == mantoId && name == "Decoration.assignDecoration")
                        {
                            int before = Number(instance["mantoId"]);
                            instance["mantoId"] = chosen && name == "Decoration.assignDecoration" ? mantoId : 0;
                            changed[pair.Key] = instance.DeepClone();
                            // The mine the decoration leaves, then the mine it is set on (its cell shows it).
                            if (before != 0 && before != mantoId)
                            {
                                Put(record, change, "manto", before.ToString(), new JsonObject { ["decorationId"] = 0 });
                            }
                        }
                    }
                    bool assign = name == "Decoration.assignDecoration";
                    Put(record, change, "manto", mantoId.ToString(), new JsonObject { ["decorationId"] = assign ? Number(p["decorationInstanceId"]) : 0 });
                    return true;
                }

                // Mail: the player's mail box, kept by id in the record.
                case "Mail.checkMail":
                case "Mail.getMailReward":
                case "Mail.delMail":
                {
                    JsonObject mails = Module(record, "mailBox");
                    JsonObject mail = mails[Text(p["mailId"])] as JsonObject;
                    if (mail == null)
                    {
                        return true;
                    }
                    if (name == "Mail.checkMail")
                    {
                        mail["isNew"] = false;
                    }
                    else if (name == "Mail.delMail")
                    {
                        mails.Remove(Text(p["mailId"]));
                    }
                    else if (mail["rewardStatus"]?.GetValue<bool>() == true)
                    {
                        mail["rewardStatus"] = false;
                        foreach (JsonNode item in (JsonArray)mail["rewardList"])
                        {
                            c.Give(Text(item["key"]), Long(item["count"]));
                        }
                    }
                    return true;
                }
                case "User.getSocialReward":
                {
                    // The welcome mail's rewards for following the game's pages (localEmail.json),
                    // once each: the user's socialRewardStatus says which are taken.
                    JsonArray rewards = Json("localEmail.json")["initDatas"]["main"]["-1"]["rewardList"] as JsonArray;
                    JsonObject taken = Module((JsonObject)record["user"], "socialRewardStatus");
                    string type = Text(p["socialRewardType"]);
                    int index = type == "fbAttentionReward" ? 0 : type == "insAttentionReward" ? 1 : -1;
                    if (index >= 0 && index < rewards.Count && taken[type] == null)
                    {
                        taken[type] = true;
                        c.Give(Text(rewards[index]["key"]), Long(rewards[index]["count"]));
                        change["user"] = new JsonObject { ["socialRewardStatus"] = taken.DeepClone() };
                    }
                    return true;
                }

                // Friends: a request is a pending entry of its sender and a request entry of its
                // receiver, a friendship a main entry of both.
                case "Friend.addFriend":
                    foreach (int id in Ids(p["friendId"]))
                    {
                        JsonObject other = players.Record(id);
                        if (other == null || id == userId)
                        {
                            continue;
                        }
                        FriendEntry(record, change, "pendings", id);
                        JsonObject pushed = new JsonObject();
                        FriendEntry(other, pushed, "requests", userId);
                        Module(other, "friend")["hasNewFriendRequest"] = true;
                        players.Push(id, "FriendMessage", "addFriend", new JsonObject { ["changeObject"] = pushed });
                    }
                    return true;
                case "Friend.confirmFriend":
                {
                    bool agree = Number(p["agree"]) == 1;
                    foreach (int id in Ids(p["friendId"]))
                    {
                        JsonObject other = players.Record(id);
                        RemoveFriendEntry(record, "requests", id);
                        JsonObject pushed = new JsonObject();
                        if (other != null)
                        {
                            RemoveFriendEntry(other, "pendings", userId);
                            if (agree)
                            {
                                FriendEntry(record, change, "main", id);
                                FriendEntry(other, pushed, "main", userId);
                            }
                            players.Push(id, "FriendMessage", "confirmFriend", new JsonObject { ["agree"] = agree, ["friendId"] = userId, ["changeObject"] = pushed });
                        }
                    }
                    return true;
                }
                case "Friend.cancelRequest":
                case "Friend.deleteFriend":
                {
                    int id = Number(p["friendId"]);
                    bool cancel = name == "Friend.cancelRequest";
                    RemoveFriendEntry(record, cancel ? "pendings" : "main", id);
                    if (players.Record(id) != null)
                    {
                        RemoveFriendEntry(players.Record(id), cancel ? "requests" : "main", userId);
                        players.Push(id, "FriendMessage", cancel ? "cancelRequest" : "deleteFriend", new JsonObject { ["friendId"] = userId });
                    }
                    return true;
                }
                case "Friend.updateNewFriendStatus":
                    Module(record, "friend")["hasNewFriendRequest"] = false;
                    Module(change, "friend")["hasNewFriendRequest"] = false;
                    return true;
                case "Friend.donateAll":
                case "Friend.receiveAll":
                {
                    // Mate points: the giver's donate log, the friend's receive log (redis data).
                    bool donate = name == "Friend.donateAll";
                    JsonObject points = FriendshipPoint(record);
                    JsonObject friendConfig = (JsonObject)Json("friend.json")["config"][donate ? "donate" : "receive"];
                    foreach (int id in Ids(p["friendId"]))
                    {
                        JsonArray log = (JsonArray)points[donate ? "donateLog" : "receiveLog"];
                        if (donate)
                        {
                            log.Add(id);
                            JsonObject other = players.Record(id);
                            if (other != null)
                            {
                                ((JsonArray)FriendshipPoint(other)["receiveLog"]).Add(userId);
                                players.Push(id, "FriendMessage", "donateRequest", new JsonObject { ["receiveLog"] = new JsonArray(userId) });
                            }
                        }
                        else
                        {
                            for (int i = log.Count - 1; i >= 0; i--)
                            {
                                if (Number(log[i]) == id)
                                {
                                    log.RemoveAt(i);
                                }
                            }
                        }
                        points[donate ? "donateCount" : "receiveCount"] = Number(points[donate ? "donateCount" : "receiveCount"]) + 1;
                        c.Reward(Number(friendConfig["rewardId"]), 1);
                    }
                    return true;
                }
                case "Friend.inviteFriendJoinAlliance":
                {
                    JsonObject alliance = players.Alliance(Number(Module(record, "alliance")["allianceId"]));
                    JsonArray invited = new JsonArray();
                    foreach (int id in Ids(p["friendId"]))
                    {
                        invited.Add(id);
                        if (alliance != null && players.Record(id) != null)
                        {
                            SendMail(players, id, InviteAllianceMailType, Text(alliance["name"]), Text(alliance["desc"]), new JsonArray(), new JsonObject
                            {
                                ["userId"] = userId,
                                ["allianceId"] = Number(alliance["allianceId"]),
                                ["allianceSymbol"] = Number(alliance["symbol"]),
                                ["allianceName"] = Text(alliance["name"]),
                            });
                        }
                    }
                    JsonArray list = Module(record, "friend")["inviteJoinAllianceFriendIdList"] as JsonArray;
                    foreach (JsonNode id in invited)
                    {
                        list?.Add(id.DeepClone());
                    }
                    Module(change, "friend")["inviteJoinAllianceFriendIdList"] = invited;
                    return true;
                }

                // Invite codes: a player's code is his id; entering another's code counts one
                // invite for its owner.
                case "InviteFriends.inputCode":
                {
                    int owner = 0;
                    foreach (JsonObject other in players.Records)
                    {
                        if (Text(Module(other, "inviteFriends")["myCode"]) == Text(p["code"]) && Number(other["userId"]) != userId)
                        {
                            owner = Number(other["userId"]);
                        }
                    }
                    JsonObject mine = Module(record, "inviteFriends");
                    if (owner == 0 || mine["getCodeReward"]?.GetValue<bool>() == true)
                    {
                        ret = ServerErrorCode.ILLEGAL_INVITE_CODE;
                        answer = null;
                        return true;
                    }
                    mine["getCodeReward"] = true;
                    JsonObject item = InviteItem(record, 1);
                    c.Reward(InviteRewardId(1), 1);
                    change["inviteFriends"] = new JsonObject { ["getCodeReward"] = true, ["main"] = new JsonObject { ["1"] = item.DeepClone() } };
                    JsonObject ownerInvites = Module(players.Record(owner), "inviteFriends");
                    ownerInvites["inviteCount"] = Number(ownerInvites["inviteCount"]) + 1;
                    players.Push(owner, "InviteFriendsMessage", "update", new JsonObject
                    {
                        ["changeObject"] = new JsonObject { ["inviteFriends"] = new JsonObject { ["inviteCount"] = Number(ownerInvites["inviteCount"]) } },
                    });
                    return true;
                }
                case "InviteFriends.getReward":
                {
                    int itemId = Number(p["itemId"]);
                    JsonObject item = InviteItem(record, itemId);
                    c.Reward(InviteRewardId(itemId), 1);
                    change["inviteFriends"] = new JsonObject { ["main"] = new JsonObject { [itemId.ToString()] = item.DeepClone() } };
                    return true;
                }

                // Share: the reward of share.json and the day's count of paid shares.
                case "Share.getShareWantedReward":
                case "Share.getShareReward":
                case "Share.getShareWantedRewardCount":
                {
                    JsonObject share = Module(Module(record, "redisData"), "share");
                    string key = name == "Share.getShareReward" ? "shareRewardCount" : "shareWantedRewardCount";
                    if (name != "Share.getShareWantedRewardCount")
                    {
                        share[key] = Number(share[key]) + 1;
                        c.Reward(Number(Json("share.json")["config"]["shareRewardId"]), 1);
                    }
                    reply["shareRewardCount"] = Number(share["shareRewardCount"]);
                    reply["shareWantedRewardCount"] = Number(share["shareWantedRewardCount"]);
                    return true;
                }

                // The test tools.
                case "Test.addReward":
                    c.Reward(Number(p["rewardId"]), 1);
                    return true;
                case "Test.updateUserInfo":
                    Module(record, "user")[Text(p["updateField"])] = Text(p["updateValue"]);
                    change["user"] = new JsonObject { [Text(p["updateField"])] = Text(p["updateValue"]) };
                    return true;
                case "Test.saveMail":
                {
                    JsonArray rewardList = new JsonArray();
                    foreach (int rewardId in Ids(p["rewards"]))
                    {
                        foreach (JsonNode item in All(Row(Table("reward"), "config", rewardId.ToString()), "list"))
                        {
                            rewardList.Add(new JsonObject { ["key"] = Text(item["key"]), ["count"] = Long(item["count"]) });
                        }
                    }
                    SendMail(players, Number(p["receiveId"]), Number(p["mailContentId"]), "Test mail", "A mail of the test tools.", rewardList, null);
                    return true;
                }
            }
            answer = null;
            return false;
        }

        /// <summary>The items of a cost of the tables, taken.</summary>
        private static void Take(Changes c, int costId)
        {
            foreach (JsonNode item in All(Row(Table("cost"), "config", costId.ToString()), "list"))
            {
                c.Give(Text(item["key"]), -Long(item["count"]));
            }
        }

        /// <summary>A new mail in the player's box, pushed to him as MailMessage.pushMail.</summary>
        private static void SendMail(Players players, int receiver, int mailType, string title, string content, JsonArray rewardList, JsonObject extraData)
        {
            JsonObject record = players.Record(receiver);
            if (record == null)
            {
                return;
            }
            int mailId = players.NextMailId();
            JsonObject mail = new JsonObject
            {
                ["mailId"] = mailId,
                ["mailType"] = mailType,
                ["title"] = title,
                ["content"] = content,
                ["time"] = Now.ToString(),
                ["isNew"] = true,
                ["rewardStatus"] = rewardList.Count > 0,
                ["rewardList"] = rewardList,
                ["extraData"] = extraData,
            };
            Module(record, "mailBox")[mailId.ToString()] = mail;
            players.Push(receiver, "MailMessage", "pushMail", new JsonObject { [mailId.ToString()] = mail.DeepClone() });
        }

        private static void PushToMembers(Players players, JsonObject alliance, int except, string act, JsonObject data)
        {
            foreach (JsonNode member in Members(alliance))
            {
                if (Number(member) != except)
                {
                    players.Push(Number(member), "AllianceMessage", act, data.DeepClone());
                }
            }
        }

        private static string RoleOf(JsonObject alliance, int userId)
        {
            JsonObject roles = Module(alliance, "role");
            if (Number(Module(roles, "leader")["userId"]) == userId)
            {
                return "leader";
            }
            foreach (string role in new[] { "coLeader", "mayor" })
            {
                if (Module(roles, role)[userId.ToString()] != null)
                {
                    return role;
                }
            }
            return "member";
        }

        private static void RemoveRole(JsonObject alliance, int userId)
        {
            JsonObject roles = Module(alliance, "role");
            Module(roles, "coLeader").Remove(userId.ToString());
            Module(roles, "mayor").Remove(userId.ToString());
        }

        private static void SetRole(JsonObject alliance, int userId, string role)
        {
            JsonObject roles = Module(alliance, "role");
            if (role == "leader")
            {
                roles["leader"] = new JsonObject { ["userId"] = userId };
            }
            else if (role == "coLeader" || role == "mayor")
            {
                Module(roles, role)[userId.ToString()] = new JsonObject { ["userId"] = userId };
            }
        }

        private static void FriendEntry(JsonObject record, JsonObject change, string list, int id)
        {
            JsonObject entry = new JsonObject { ["id"] = id, ["time"] = Now };
            Module(Module(record, "friend"), list)[id.ToString()] = entry;
            Module(Module(change, "friend"), list)[id.ToString()] = entry.DeepClone();
        }

        private static void RemoveFriendEntry(JsonObject record, string list, int id)
        {
            Module(Module(record, "friend"), list).Remove(id.ToString());
        }

        private static JsonObject FriendshipPoint(JsonObject record)
        {
            JsonObject points = Module(Module(Module(record, "redisData"), "friend"), "friendshipPoint");
            foreach (string log in new[] { "donateLog", "receiveLog" })
            {
                if (!(points[log] is JsonArray))
                {
                    points[log] = new JsonArray();
                }
            }
            return points;
        }

        /// <summary>The invite item's taken count, one more.</summary>
        private static JsonObject InviteItem(JsonObject record, int itemId)
        {
            JsonObject item = Module(Module(Module(record, "inviteFriends"), "main"), itemId.ToString());
            item["id"] = itemId;
            item["count"] = Number(item["count"]) + 1;
            return item;
        }

        private static int InviteRewardId(int itemId)
        {
            return Number(Row(Table("inviteFriends"), "config.item", itemId.ToString())?["rewardId"]);
        }

        /// <summary>The object pool entry (rewardId, costId) of a west shop slot, or of its backup object.</summary>
        private static JsonObject WestShopItem(int setId, int groupId, int slot, int backupObjectId)
        {
            JsonObject set = Row(Table("westShop"), "siftPool", setId.ToString());
            if (backupObjectId != 0)
            {
                return Row(set, "backupPool", backupObjectId.ToString());
            }
            JsonObject entry = Row(Row(set, "groups", groupId.ToString()), "objects", slot.ToString());
            return entry == null ? null : Row(Table("westShop"), "objectPool", Text(entry["objectId"]));
        }
    }
}
