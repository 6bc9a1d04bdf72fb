// The game server's stand-in, the social side: alliances (applications, roles, mail), the
// alliance shop, the west shop, decorations, mail, friends and their mate points, invite codes,
// share rewards and the test tools. As in Actions.cs nothing that only the real server's rules
// decide is computed: the product, slot, decoration, mail, friend or member that a request names
// is applied to the records, with the reward and cost rows that the game's own tables give it
// (Tables); a draw is answered plainly (the west shop's slots are its first set's groups in
// turn). What a player does to another (a friend request, a join, an application, an alliance
// mail) reaches the other as the pushed message that the client handles, at once if connected,
// else at the next login.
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
            JsonObject change = new JsonObject();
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
                    if (Number(p["confirm"]) == 1 && applicant != null && Number(SocialTables.Child(applicant, "alliance")["allianceId"]) == 0)
                    {
                        Members(alliance).Add(target);
                        SocialTables.Child(applicant, "alliance")["allianceId"] = Number(alliance["allianceId"]);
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
                    JsonObject roles = SocialTables.Child(alliance, "role");
                    string before = RoleOf(alliance, target);
                    RemoveRole(alliance, target);
                    if (role == "leader")
                    {
                        // The leader hands over: the old leader takes the place the new one had.
                        int leader = Number(SocialTables.Child(roles, "leader")["userId"]);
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
                    int interval = Number(JsonValue.Create(FirstText(SocialTables.Config("alliance.txtpb")["config"], "emailInterval")));
                    string role = RoleOf(alliance, userId);
                    JsonObject holder = role == "leader" ? SocialTables.Child(SocialTables.Child(alliance, "role"), "leader")
                        : role == "member" ? null : SocialTables.Child(SocialTables.Child(SocialTables.Child(alliance, "role"), role), userId.ToString());
                    if (holder != null)
                    {
                        holder["sendMailTime"] = Now() + interval;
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
                    JsonObject product = SocialTables.Config("shopProduct.json")["config"][productId.ToString()] as JsonObject;
                    JsonObject entry = SocialTables.Child(SocialTables.Child(SocialTables.Child(record, "allianceShop"), "main"), productId.ToString());
                    entry["id"] = productId;
                    entry["currentCount"] = Number(entry["currentCount"]) + 1;
                    SocialTables.Child(SocialTables.Child(change, "allianceShop"), "main")[productId.ToString()] = entry.DeepClone();
                    if (product != null)
                    {
                        SocialTables.Take(record, change, Number(product["costId"]));
                        GiveReward(record, change, Number(product["rewardId"]));
                    }
                    return true;
                }

                // The west shop: slot i of the player's group in its set.
                case "WestShop.refresh":
                {
                    JsonObject shop = SocialTables.Child(record, "westShop");
                    if (Text(p["type"]) == "resource")
                    {
                        SocialTables.Take(record, change, Number(JsonValue.Create(FirstText(SocialTables.Config("westShop.txtpb"), "refreshCostId"))));
                    }
                    int interval = Number(JsonValue.Create(FirstText(SocialTables.Config("westShop.txtpb"), "intervalTime")));
                    // The next group of the set, as a plain stand-in for the server's draw.
                    shop["groupId"] = Number(shop["groupId"]) % 2 + 1;
                    shop["refreshTime"] = Now() + interval;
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
                    JsonObject shop = SocialTables.Child(record, "westShop");
                    int slot = Number(p["slotId"]);
                    JsonObject entry = SocialTables.Child(SocialTables.Child(shop, "main"), slot.ToString());
                    JsonObject item = WestShopItem(Number(shop["setId"]), Number(shop["groupId"]), slot, Number(entry["backupObjectId"]));
                    entry["bought"] = true;
                    SocialTables.Child(SocialTables.Child(change, "westShop"), "main")[slot.ToString()] = entry.DeepClone();
                    if (item != null)
                    {
                        if (Number(p["buyByAds"]) == 0)
                        {
                            SocialTables.Take(record, change, Number(JsonValue.Create(FirstText(item, "costId"))));
                        }
                        GiveReward(record, change, Number(JsonValue.Create(FirstText(item, "rewardId"))));
                    }
                    return true;
                }

                // Decorations: instances by id (maxId the last), bought counts by config id.
                case "Decoration.buyDecoration":
                {
                    int configId = Number(p["decorationConfigId"]);
                    JsonObject config = (JsonObject)SocialTables.Config("decoration.json");
                    JsonObject decoration = SocialTables.Child(record, "decoration");
                    JsonObject bought = SocialTables.Child(SocialTables.Child(decoration, "configMain"), configId.ToString());
                    bool free = false;
                    foreach (JsonNode count in (JsonArray)config["freeCountList"])
                    {
                        free |= configId == Number(config["freeDecorationId"]) && Number(count) == Number(bought["buyCount"]);
                    }
                    if (!free)
                    {
                        SocialTables.Take(record, change, Number(config["config"][configId.ToString()]["costId"]));
                    }
                    int id = Number(decoration["maxId"]) + 1;
                    decoration["maxId"] = id;
                    JsonObject instance = new JsonObject { ["id"] = id, ["configId"] = configId, ["mantoId"] = 0 };
                    SocialTables.Child(decoration, "main")[id.ToString()] = instance;
                    bought["buyCount"] = Number(bought["buyCount"]) + 1;
                    JsonObject changed = SocialTables.Child(change, "decoration");
                    changed["maxId"] = id;
                    changed["main"] = new JsonObject { [id.ToString()] = instance.DeepClone() };
                    changed["configMain"] = new JsonObject { [configId.ToString()] = bought.DeepClone() };
                    return true;
                }
                case "Decoration.assignDecoration":
                case "Decoration.removeDecoration":
                {
                    int mantoId = Number(p["mantoId"]);
                    JsonObject main = SocialTables.Child(SocialTables.Child(record, "decoration"), "main");
                    JsonObject changed = SocialTables.Child(SocialTables.Child(change, "decoration"), "main");
                    foreach (KeyValuePair<string, JsonNode> pair in main)
                    {
                        JsonObject instance = (JsonObject)pair.Value;
                        bool chosen = pair.Key == Text(p["decorationInstanceId"]);
                        // One decoration a mine: the one there before goes back to the store.
                        if (chosen || Number(instance["mantoId"]) == mantoId && name == "Decoration.assignDecoration")
                        {
                            instance["mantoId"] = chosen && name == "Decoration.assignDecoration" ? mantoId : 0;
                            changed[pair.Key] = instance.DeepClone();
                        }
                    }
                    return true;
                }

                // Mail: the player's mail box, kept by id in the record.
                case "Mail.checkMail":
                case "Mail.getMailReward":
                case "Mail.delMail":
                {
                    JsonObject mails = SocialTables.Child(record, "mailBox");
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
                            GiveItem(record, change, Text(item["key"]), SocialTables.Long(item["count"]));
                        }
                    }
                    return true;
                }
                case "User.getSocialReward":
                {
                    // The welcome mail's rewards for following the game's pages (localEmail.json).
                    JsonArray rewards = SocialTables.Config("localEmail.json")["initDatas"]["main"]["1"]["rewardList"] as JsonArray;
                    JsonObject claimed = SocialTables.Child(record, "socialReward");
                    string type = Text(p["socialRewardType"]);
                    int index = type == "fbAttentionReward" ? 0 : type == "insAttentionReward" ? 1 : -1;
                    if (index >= 0 && index < rewards.Count && claimed[type] == null)
                    {
                        claimed[type] = true;
                        GiveItem(record, change, Text(rewards[index]["key"]), SocialTables.Long(rewards[index]["count"]));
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
                        SocialTables.Child(other, "friend")["hasNewFriendRequest"] = true;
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
                    SocialTables.Child(record, "friend")["hasNewFriendRequest"] = false;
                    SocialTables.Child(change, "friend")["hasNewFriendRequest"] = false;
                    return true;
                case "Friend.donateAll":
                case "Friend.receiveAll":
                {
                    // Mate points: the giver's donate log, the friend's receive log (redis data).
                    bool donate = name == "Friend.donateAll";
                    JsonObject points = FriendshipPoint(record);
                    JsonObject friendConfig = (JsonObject)SocialTables.Config("friend.json")["config"][donate ? "donate" : "receive"];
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
                        GiveReward(record, change, Number(friendConfig["rewardId"]));
                    }
                    return true;
                }
                case "Friend.inviteFriendJoinAlliance":
                {
                    JsonObject alliance = players.Alliance(Number(SocialTables.Child(record, "alliance")["allianceId"]));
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
                    JsonArray list = SocialTables.Child(record, "friend")["inviteJoinAllianceFriendIdList"] as JsonArray;
                    foreach (JsonNode id in invited)
                    {
                        list?.Add(id.DeepClone());
                    }
                    SocialTables.Child(change, "friend")["inviteJoinAllianceFriendIdList"] = invited;
                    return true;
                }

                // Invite codes: a player's code is his id; entering another's code counts one
                // invite for its owner.
                case "InviteFriends.inputCode":
                {
                    int owner = 0;
                    foreach (JsonObject other in players.Records)
                    {
                        if (Text(SocialTables.Child(other, "inviteFriends")["myCode"]) == Text(p["code"]) && Number(other["userId"]) != userId)
                        {
                            owner = Number(other["userId"]);
                        }
                    }
                    JsonObject mine = SocialTables.Child(record, "inviteFriends");
                    if (owner == 0 || mine["getCodeReward"]?.GetValue<bool>() == true)
                    {
                        ret = ServerErrorCode.ILLEGAL_INVITE_CODE;
                        answer = null;
                        return true;
                    }
                    mine["getCodeReward"] = true;
                    JsonObject item = InviteItem(record, 1);
                    GiveReward(record, change, InviteRewardId(1));
                    change["inviteFriends"] = new JsonObject { ["getCodeReward"] = true, ["main"] = new JsonObject { ["1"] = item.DeepClone() } };
                    JsonObject ownerInvites = SocialTables.Child(players.Record(owner), "inviteFriends");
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
                    GiveReward(record, change, InviteRewardId(itemId));
                    change["inviteFriends"] = new JsonObject { ["main"] = new JsonObject { [itemId.ToString()] = item.DeepClone() } };
                    return true;
                }

                // Share: the reward of share.json and the day's count of paid shares.
                case "Share.getShareWantedReward":
                case "Share.getShareReward":
                case "Share.getShareWantedRewardCount":
                {
                    JsonObject share = SocialTables.Child(SocialTables.Child(record, "redisData"), "share");
                    string key = name == "Share.getShareReward" ? "shareRewardCount" : "shareWantedRewardCount";
                    if (name != "Share.getShareWantedRewardCount")
                    {
                        share[key] = Number(share[key]) + 1;
                        GiveReward(record, change, Number(SocialTables.Config("share.json")["config"]["shareRewardId"]));
                    }
                    reply["shareRewardCount"] = Number(share["shareRewardCount"]);
                    reply["shareWantedRewardCount"] = Number(share["shareWantedRewardCount"]);
                    return true;
                }

                // The test tools.
                case "Test.addReward":
                    GiveReward(record, change, Number(p["rewardId"]));
                    return true;
                case "Test.updateUserInfo":
                    SocialTables.Child(record, "user")[Text(p["updateField"])] = Text(p["updateValue"]);
                    change["user"] = new JsonObject { [Text(p["updateField"])] = Text(p["updateValue"]) };
                    return true;
                case "Test.saveMail":
                {
                    JsonArray rewardList = new JsonArray();
                    foreach (int rewardId in Ids(p["rewards"]))
                    {
                        foreach (KeyValuePair<string, long> item in SocialTables.Reward(rewardId))
                        {
                            rewardList.Add(new JsonObject { ["key"] = item.Key, ["count"] = item.Value });
                        }
                    }
                    SendMail(players, Number(p["receiveId"]), Number(p["mailContentId"]), "Test mail", "A mail of the test tools.", rewardList, null);
                    return true;
                }
            }
            answer = null;
            return false;
        }

        /// <summary>A reward row's items given to the player (exp as it raises the level).</summary>
        private static void GiveReward(JsonObject record, JsonObject change, int rewardId)
        {
            foreach (KeyValuePair<string, long> item in SocialTables.Reward(rewardId))
            {
                GiveItem(record, change, item.Key, item.Value);
            }
        }

        private static void GiveItem(JsonObject record, JsonObject change, string key, long count)
        {
            if (key == "resourceExp")
            {
                AddExp(record, change, (int)count);
            }
            else
            {
                SocialTables.Add(record, change, key, count);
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
                ["time"] = Now().ToString(),
                ["isNew"] = true,
                ["rewardStatus"] = rewardList.Count > 0,
                ["rewardList"] = rewardList,
                ["extraData"] = extraData,
            };
            SocialTables.Child(record, "mailBox")[mailId.ToString()] = mail;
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
            JsonObject roles = SocialTables.Child(alliance, "role");
            if (Number(SocialTables.Child(roles, "leader")["userId"]) == userId)
            {
                return "leader";
            }
            foreach (string role in new[] { "coLeader", "mayor" })
            {
                if (SocialTables.Child(roles, role)[userId.ToString()] != null)
                {
                    return role;
                }
            }
            return "member";
        }

        private static void RemoveRole(JsonObject alliance, int userId)
        {
            JsonObject roles = SocialTables.Child(alliance, "role");
            SocialTables.Child(roles, "coLeader").Remove(userId.ToString());
            SocialTables.Child(roles, "mayor").Remove(userId.ToString());
        }

        private static void SetRole(JsonObject alliance, int userId, string role)
        {
            JsonObject roles = SocialTables.Child(alliance, "role");
            if (role == "leader")
            {
                roles["leader"] = new JsonObject { ["userId"] = userId };
            }
            else if (role == "coLeader" || role == "mayor")
            {
                SocialTables.Child(roles, role)[userId.ToString()] = new JsonObject { ["userId"] = userId };
            }
        }

        private static void FriendEntry(JsonObject record, JsonObject change, string list, int id)
        {
            JsonObject entry = new JsonObject { ["id"] = id, ["time"] = Now() };
            SocialTables.Child(SocialTables.Child(record, "friend"), list)[id.ToString()] = entry;
            SocialTables.Child(SocialTables.Child(change, "friend"), list)[id.ToString()] = entry.DeepClone();
        }

        private static void RemoveFriendEntry(JsonObject record, string list, int id)
        {
            SocialTables.Child(SocialTables.Child(record, "friend"), list).Remove(id.ToString());
        }

        private static JsonObject FriendshipPoint(JsonObject record)
        {
            JsonObject points = SocialTables.Child(SocialTables.Child(SocialTables.Child(record, "redisData"), "friend"), "friendshipPoint");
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
            JsonObject item = SocialTables.Child(SocialTables.Child(SocialTables.Child(record, "inviteFriends"), "main"), itemId.ToString());
            item["id"] = itemId;
            item["count"] = Number(item["count"]) + 1;
            return item;
        }

        private static int InviteRewardId(int itemId)
        {
            foreach (JsonNode item in (JsonArray)((JsonArray)SocialTables.Config("inviteFriends.txtpb")["config"])[0]["item"])
            {
                if (FirstText(item, "key") == itemId.ToString())
                {
                    return Number(JsonValue.Create(FirstText(((JsonArray)item["value"])[0], "rewardId")));
                }
            }
            return 0;
        }

        /// <summary>The object pool entry (rewardId, costId) of a west shop slot, or of its backup object.</summary>
        private static JsonObject WestShopItem(int setId, int groupId, int slot, int backupObjectId)
        {
            JsonObject root = (JsonObject)SocialTables.Config("westShop.txtpb");
            JsonNode set = MapValue(root["siftPool"], setId.ToString());
            if (set == null)
            {
                return null;
            }
            if (backupObjectId != 0)
            {
                return MapValue(set["backupPool"], backupObjectId.ToString()) as JsonObject;
            }
            JsonNode objects = MapValue(MapValue(set["groups"], groupId.ToString())?["objects"], slot.ToString());
            return objects == null ? null : MapValue(root["objectPool"], FirstText(objects, "objectId")) as JsonObject;
        }

        /// <summary>The value of a text-format map entry (key: k value {...}).</summary>
        private static JsonNode MapValue(JsonNode entries, string key)
        {
            if (entries is JsonArray list)
            {
                foreach (JsonNode entry in list)
                {
                    if (FirstText(entry, "key") == key)
                    {
                        return ((JsonArray)entry["value"])[0];
                    }
                }
            }
            return null;
        }

        private static string FirstText(JsonNode message, string field)
        {
            if (message is JsonArray array)
            {
                message = array.Count > 0 ? array[0] : null;
            }
            JsonArray values = message?[field] as JsonArray;
            return values == null || values.Count == 0 ? null : Text(values[0]);
        }
    }
}
