/*
 * Runs the game's social features end to end from test code. Each test opens a GuestLogin session
 * and calls the game's own singleton data handlers, windows and raw WebSocket requests. It then
 * asserts on cached state, held object counts and how many times the server received each module
 * and action pair. Register and LogIn move the one client between players, so state from the
 * previous player is re-fetched (for example with Alliance getInfo) before it is read. Posted
 * captures a notification's payload, Count reads a held object count, and Shown searches the
 * display tree under GRoot.
 */
using System.Collections.Generic;
using System.Linq;
using GameHTTP;
using FairyGUI;
using GameLib.NotificationCenter;
using Xunit;
using static GuestLogin;

/// <summary>
/// The social jobs through the game's own data handlers, windows and requests, against the game
/// server's stand-in with guests registered as the guest button registers them (GuestLogin): the
/// alliance, the west shop and decorations, mail, chat, friends and invites, share, settings and
/// the test tools; then the rules that those jobs rest on.
/// </summary>
[Collection("EngineHost")]
public class SocialJobsTests
{
    /// <summary>
    /// Read from the singleton on each access rather than kept in a field.
    /// </summary>
    private static AllianceDataHandler Alliances
    {
        get { return DataHandler<AllianceDataHandler>.Instance; }
    }

    /// <summary>How many of the object key the player holds.</summary>
    private static long Count(string key)
    {
        // The config is looked up by its object key, such as resourceGold or food1.
        ObjectConfig config = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(key);
        // The cache is cleared first so the count comes from the config's current state, not from
        // a value kept since an earlier read.
        config.CleanCache();
        // A key the player holds none of has no numerable instance and reads as 0, so a first gain
        // still shows as a difference (speedUpProps2 goes from 0 to 1 after the alliance shop
        // purchase).
        return config.numerableInst == null ? 0 : config.numerableInst.count;
    }

    /// <summary>The test tools' reward (TestAddRewardWindow's request).</summary>
    private static void AddReward(GuestLogin game, int rewardId)
    {
        game.Send("Test", "addReward", () =>
        {
            // The answer's changeObject dictionary goes to ModuleManager.SetObjects, the path by
            // which the gained objects reach what Count reads; reward 2095, for example, raises
            // resourceGold by 100000.
            WebSocketRequest request = WebSocketRequest.CreateRequest("Test", "addReward", (r, m) =>
                ConfigHandler<ModuleManager>.Instance.SetObjects(m.Data.toDictionary().dictionaryValue("changeObject")));
            request.SetParams("rewardId", rewardId);
            request.RequestStart();
        });
    }

    /// <summary>What the notification carried when next posted while run.</summary>
    private static object Posted(string notification, System.Action run)
    {
        object info = null;
        bool posted = false;
        // A fresh observer object, so the RemoveRegister call below with this observer takes off
        // only this registration.
        object observer = new object();
        // Registered before run is called, so a post raised while run itself executes is caught as
        // well as one raised in later frames.
        NotificationCenter.Default.Register(notification, observer, m => { info = m.UserInfo; posted = true; });
        try
        {
            run();
            // The condition stops the wait as soon as the handler has fired once; the value
            // captured is that post's UserInfo.
            GuestLogin.RunUntil(() => posted, 200);
        }
        finally
        {
            // Removed in finally, so even when run throws, no handler of this call is left writing
            // into these locals on later posts.
            NotificationCenter.Default.RemoveRegister(notification, observer, null);
        }
        // Checked after deregistration so that a missing post fails with the notification's name;
        // a post with null UserInfo still passes here and returns null.
        Assert.True(posted, notification + " was not posted");
        return info;
    }

    /// <summary>The first node of type T on the screen (in a window the game showed).</summary>
    private static T Shown<T>(GComponent parent = null) where T : GObject
    {
        // A null parent starts the search at GRoot. Calls in this class use this Shown, not the
        // statically imported GuestLogin one, because a type's own members are found before using
        // static imports.
        foreach (GObject child in (parent ?? GRoot.inst).GetChildren())
        {
            // Depth first: a child is tested itself, then its whole subtree, before the next
            // sibling, so the first match in display order is returned and null when none exists.
            T found = child as T ?? (child is GComponent c ? Shown<T>(c) : null);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    [Fact]
    public void AllianceIsCreatedFoundAppliedToJoinedAndItsShopAndMailUsed()
    {
        using GuestLogin game = new GuestLogin();
        int founder = game.UserId;
        // The test tools' reward pays for the founding, whose cost the gold check below measures.
        AddReward(game, 2095);
        long gold = Count("resourceGold");
        game.Send("Alliance", "create", () =>
            Assert.Equal(ServerErrorCode.NO_ERROR, Alliances.CreateAlliance("Dusty Riders", "Riders of the plain", 2, AllianceJoinType.AuditJoin, 1)));
        Assert.True(Alliances.HadAlliance);
        int allianceId = Alliances.MyAllianceData.AllianceId;
        Assert.Equal("Dusty Riders", Alliances.MyAllianceData.Name);
        Assert.True(Alliances.MyAllianceData.isLeader(founder));
        // Founding costs 500 gold: the count read after the reward drops by exactly that.
        Assert.Equal(gold - 500, Count("resourceGold"));

        // Another player finds it by name and applies, as it asks for an application.
        int joiner = game.Register();
        // Search results come back through the notification, not a return value; the payload is
        // the array of recommended alliances, here exactly one.
        AllianceRecommendData[] found = (AllianceRecommendData[])Posted("AllianceSearchNotification", () => Alliances.SearchAlliance("Dusty"));
        Assert.Equal(allianceId, Assert.Single(found).AllianceId);
        game.Send("Alliance", "join", () => Alliances.JoinAlliance(allianceId, "Let me ride with you"));
        // An audit-join alliance only records the application, so the applicant holds no alliance
        // yet.
        Assert.False(Alliances.HadAlliance);

        // The leader sees the application, accepts it, buys in the alliance shop and sends mail.
        game.LogIn(founder);
        // Fetched first because after a new login the handler knows the alliance by id only.
        game.Send("Alliance", "getInfo", () => Alliances.GetAllianceInfo(allianceId));
        // As the applicants' tab does: their summaries, then the list of those it knows.
        Posted(UserDataNotification.PlayerSummaryResult, () => Alliances.MyAllianceData.GetApplicationIdSummary());
        Alliances.MyAllianceData.ReloadApplicationList();
        Assert.Equal(joiner, Assert.Single(Alliances.MyAllianceData.getAllianceApplicationDatas()).UserId);
        game.Send("Alliance", "confirmApplication", () =>
            Assert.Equal(ServerErrorCode.NO_ERROR, Alliances.ConfirmAllianceApplication(joiner, AllianceConfirmType.Accept)));
        // The member list keeps the founder first and the accepted applicant after him.
        Assert.Equal(new[] { founder, joiner }, Alliances.MyAllianceData.AllUserIds);
        game.Send("AllianceShop", "buyProduct", () =>
            Assert.Equal(ServerErrorCode.NO_ERROR, DataHandler<AllianceShopDataHandler>.Instance.WebBuyProduct(601)));
        // The shop keeps a per-product bought count, which the limit in the rules test is checked
        // against.
        Assert.Equal(1, DataHandler<AllianceShopDataHandler>.Instance.GetCacheData(601).CurrentCount);
        Assert.Equal(1, Count("speedUpProps2"));
        game.Send("Alliance", "sendMail", () =>
            Assert.Equal(ServerErrorCode.NO_ERROR, Alliances.SendAllianceMail("Meeting", "At the saloon tonight")));

        // The new member is in, and finds the alliance's mail in his box.
        game.LogIn(joiner);
        Assert.True(Alliances.HadAlliance);
        Assert.Equal(allianceId, Alliances.AllianceUserData.AllianceId);
        // The alliance mail reaches the member's box as a push some time after login, so the list
        // is polled by title before Assert.Single reads it.
        GuestLogin.RunUntil(() => DataHandler<EmailDataHandler>.Instance.getShowEmailList().Any(m => m.title == "Meeting"), 200);
        EmailData mail = Assert.Single(DataHandler<EmailDataHandler>.Instance.getShowEmailList(), m => m.title == "Meeting");
        Assert.Equal("At the saloon tonight", mail.content);
        // The mail's extra data carries the sending alliance's name.
        Assert.Equal("Dusty Riders", mail.extraData.stringValue("allianceName"));

        // And leaves it.
        game.Send("Alliance", "getInfo", () => Alliances.GetAllianceInfo(allianceId));
        game.Send("Alliance", "quit", () => Alliances.QuitAlliance());
        Assert.False(Alliances.HadAlliance);
    }

    [Fact]
    public void AllianceRulesRefuseAnEmptyNameALackOfGoldAMemberWithoutRightsAndAShopLimit()
    {
        using GuestLogin game = new GuestLogin();
        // Founded and left twice, the new player's gold pays no third founding: refused before
        // sending; with gold a later try goes through (the first try's web status does not hold it).
        for (int i = 0; i < 2; i++)
        {
            game.Send("Alliance", "create", () => Alliances.CreateAlliance("Mesa " + i, string.Empty, 1, AllianceJoinType.Join, 1));
            game.Send("Alliance", "quit", () => Alliances.QuitAlliance());
        }
        // A third founding is refused on the client: the server's create count stays at the two
        // sent.
        Assert.Equal(ServerErrorCode.GOLD_NOT_ENOUGH, Alliances.CreateAlliance("Mesa", string.Empty, 1, AllianceJoinType.Join, 1));
        Assert.Equal(2, game.Server.Received("Alliance", "create"));
        AddReward(game, 2095);
        // An empty name is sent but founds nothing.
        game.Send("Alliance", "create", () => Alliances.CreateAlliance(string.Empty, string.Empty, 1, AllianceJoinType.Join, 1));
        Assert.False(Alliances.HadAlliance);
        // With the reward's gold the next founding succeeds even though an earlier try was refused
        // for gold.
        game.Send("Alliance", "create", () => Alliances.CreateAlliance("Mesa", string.Empty, 1, AllianceJoinType.Join, 1));
        Assert.True(Alliances.HadAlliance);
        int allianceId = Alliances.MyAllianceData.AllianceId;
        int leader = game.UserId;

        // An open alliance takes a member at once; he may neither mail nor change roles.
        int member = game.Register();
        // A join-type alliance takes the member in at once, with no application to accept.
        game.Send("Alliance", "join", () => Alliances.JoinAlliance(allianceId, string.Empty));
        Assert.True(Alliances.HadAlliance);
        // A member without rights is refused on the client: mail, kicking the leader and changing
        // his own role send nothing, as the summed received count below shows.
        Assert.Equal(ServerErrorCode.OPERATING_INSUFFICIENT_AUTHORITY, Alliances.SendAllianceMail("Hi", "All"));
        Assert.Equal(ServerErrorCode.OPERATING_INSUFFICIENT_AUTHORITY, Alliances.KickMember(leader));
        Assert.Equal(ServerErrorCode.ILLEGAL_CHANGE_ROLE, Alliances.ChangeAllianceRole(member, false));
        Assert.Equal(0, game.Server.Received("Alliance", "sendMail") + game.Server.Received("Alliance", "kickMember"));

        // The leader promotes him to mayor, then sends him off.
        game.LogIn(leader);
        // After the switch back, the alliance is fetched before its roles are changed.
        game.Send("Alliance", "getInfo", () => Alliances.GetAllianceInfo(allianceId));
        // true promotes the member, and isMayor then reports it.
        game.Send("Alliance", "changeRole", () => Assert.Equal(ServerErrorCode.NO_ERROR, Alliances.ChangeAllianceRole(member, true)));
        Assert.True(Alliances.MyAllianceData.isMayor(member));
        game.Send("Alliance", "kickMember", () => Assert.Equal(ServerErrorCode.NO_ERROR, Alliances.KickMember(member)));
        // After the kick, the leader is the only member.
        Assert.Equal(new[] { leader }, Alliances.MyAllianceData.AllUserIds);

        // A product bought up to its limit is refused the next time, before sending.
        AllianceShopDataHandler shop = DataHandler<AllianceShopDataHandler>.Instance;
        game.Send("AllianceShop", "buyProduct", () => Assert.Equal(ServerErrorCode.NO_ERROR, shop.WebBuyProduct(603)));
        // Product 603 takes one purchase: the second is refused before sending, and the server saw
        // only one buyProduct.
        Assert.Equal(ServerErrorCode.ALLIANCE_SHOP_BUY_COUNT_IS_OVER_LIMIT, shop.WebBuyProduct(603));
        Assert.Equal(1, game.Server.Received("AllianceShop", "buyProduct"));
        game.LogIn(member);
        // The kicked member's next login shows no alliance.
        Assert.False(Alliances.HadAlliance);
    }

    [Fact]
    public void AlliancePushedBeforeItsInfoIsFetchedIsNotShownToAPlayerWithoutOne()
    {
        using GuestLogin game = new GuestLogin();
        game.Send("Alliance", "create", () => Alliances.CreateAlliance("Red Mesa", string.Empty, 1, AllianceJoinType.Join, 1));
        int allianceId = Alliances.MyAllianceData.AllianceId;
        // A new login knows the alliance by id only; a member's quit is pushed before a fetch.
        game.LogIn(game.UserId);
        // A push handler called directly with a payload shaped like the server's: another user id
        // quits, and the member list left holds only this player.
        Alliances.MessageActionAllianceQuit(new Dictionary<string, object> { { "userId", game.UserId + 1 }, { "allianceData", new Dictionary<string, object>
            { { "allianceId", allianceId }, { "name", "Red Mesa" }, { "allUserId", new List<object> { game.UserId } }, { "effective", 1 } } } });
        // Registered as a new player with no alliance, the handler must not take the alliance or
        // its name from that earlier push.
        game.Register();
        Assert.False(Alliances.HadAlliance);
        Assert.NotEqual("Red Mesa", Alliances.MyAllianceData.Name);
    }

    [Fact]
    public void WestShopSellsItsSlotsForTheirCostAndARefreshBringsTheNextGroup()
    {
        using GuestLogin game = new GuestLogin();
        WestShopDataHandler shop = DataHandler<WestShopDataHandler>.Instance;
        ObjectDataHandler objects = ConfigHandler<ObjectDataHandler>.Instance;
        WestShopData beans = shop.GetCacheData(1);
        WestShopData bacon = shop.GetCacheData(2);
        // The beans slot's object config is found through its reward's first key, the object
        // WebBuy is given.
        ObjectConfig beansConfig = objects.GetObjectConfig(ConfigHandler<RewardDataHandler>.Instance.GetFirstReward(beans.RewardId).Key);
        // Bacon costs more gold than a new player has: refused before sending.
        Assert.Equal(ServerErrorCode.GOLD_NOT_ENOUGH, shop.WebBuy(bacon.Id, bacon.CostId, objects.GetObjectConfig("food2")));
        long gold = Count("resourceGold");
        long food = Count("food1");
        // The beans slot gives 5 food1 for 500 gold and is marked bought.
        game.Send("WestShop", "buy", () => Assert.Equal(ServerErrorCode.NO_ERROR, shop.WebBuy(beans.Id, beans.CostId, beansConfig)));
        Assert.True(shop.GetCacheData(1).Bought);
        Assert.Equal(food + 5, Count("food1"));
        Assert.Equal(gold - 500, Count("resourceGold"));
        // The slot that an ad pays for.
        WestShopData badge = shop.GetCacheData(6);
        // Slot 6 can be paid for by an ad.
        Assert.True(shop.GetCanBuyByAds(6, 0));
        long badges = Count("food401");
        // The last argument pays by ad, so gold stays at its level after the beans purchase while
        // 2 food401 are added.
        game.Send("WestShop", "buy", () => shop.WebBuy(badge.Id, badge.CostId, objects.GetObjectConfig("food401"), true));
        Assert.Equal(badges + 2, Count("food401"));
        Assert.Equal(gold - 500, Count("resourceGold"));

        long dollars = Count("resourceDollar");
        // A refresh paid with resources costs 5 dollars. It moves the shop to group 2, whose first
        // slot is unbought with reward 407, and starts a positive countdown to the next refresh.
        game.Send("WestShop", "refresh", () => Assert.Equal(ServerErrorCode.NO_ERROR, shop.WebRefresh(WestShopDataHandler.refreshByResource)));
        Assert.Equal(2, shop.GroupId);
        Assert.False(shop.GetCacheData(1).Bought);
        Assert.Equal(407, shop.GetCacheData(1).RewardId);
        Assert.Equal(dollars - 5, Count("resourceDollar"));
        Assert.True(shop.remainRefreshTime > 0);
    }

    [Fact]
    public void DecorationIsBoughtFreeOnceThenForItsCostAndSetOnAMine()
    {
        using GuestLogin game = new GuestLogin();
        DecorationDataHandler decorations = DataHandler<DecorationDataHandler>.Instance;
        long gold = Count("resourceGold");
        // The first wheel is free, so gold is unchanged after the purchase.
        Assert.True(decorations.CheckIsFree(1));
        game.Send("Decoration", "buyDecoration", () => Assert.Equal(ServerErrorCode.NO_ERROR, decorations.WebBuyDecoration(1)));
        DecorationData wheel = Assert.Single(decorations.GetInstanceDatasSort());
        Assert.Equal(1, wheel.ConfigId);
        Assert.Equal(gold, Count("resourceGold"));
        // The next wheel is paid for: 2000 gold, more than a new player has.
        Assert.False(decorations.CheckIsFree(1));
        // The second is refused on the client for lack of gold.
        Assert.Equal(ServerErrorCode.GOLD_NOT_ENOUGH, decorations.WebBuyDecoration(1));

        // Set on the first mine, as the placing window's confirm does (SetDecorationNode.SureEvent),
        // then taken off.
        game.Send("Decoration", "assignDecoration", () => Assert.Equal(ServerErrorCode.NO_ERROR, decorations.WebAssignDecoration(1, wheel.Id)));
        // The assignment is kept both in the decoration handler and on the mine's own data.
        Assert.Equal(wheel.Id, decorations.GetDecorationByMantoId(1).Id);
        // The mine's cell on the ground shows the decoration its data names.
        Assert.Equal(wheel.Id, DataHandler<MantoDataHandler>.Instance.GetCacheData(1).decorationId);
        game.Send("Decoration", "removeDecoration", () => Assert.Equal(ServerErrorCode.NO_ERROR, decorations.WebRemoveDecoration(1, wheel.Id)));
        Assert.Null(decorations.GetDecorationByMantoId(1));
        Assert.Equal(0, DataHandler<MantoDataHandler>.Instance.GetCacheData(1).decorationId);
        // Removing a decoration already taken off is refused.
        Assert.Equal(ServerErrorCode.ILLEGAL_DECORATION_ID, decorations.WebRemoveDecoration(1, wheel.Id));
    }

    [Fact]
    public void PlacingWindowStillTakesAMineAfterATapOnItsHeader()
    {
        using GuestLogin game = new GuestLogin(home: true);
        DecorationDataHandler decorations = DataHandler<DecorationDataHandler>.Instance;
        // Mine 1 is activated first so the placing window has a mine to list.
        game.Send("Manto", "activateManto", () => DataHandler<MantoDataHandler>.Instance.WebActivate(1));
        game.Send("Decoration", "buyDecoration", () => decorations.WebBuyDecoration(1));
        // The window is opened for the one decoration bought.
        SetDecorationWindow window = new SetDecorationWindow(Assert.Single(decorations.GetInstanceDatasSort()));
        SingletonData<PopupManager>.Instance.ShowWindow(window);
        Run(30);

        // The header row holds no mine: a tap on it leaves the list to take mine 1's tap.
        GList layers = window.mainNode.mantoList;
        Tap(layers.GetChildAt(0), 30);
        Tap(layers.GetChildAt(1), 30);
        // After the header tap, a tap on mine 1's row still opens the confirm popup.
        Assert.NotNull(Shown<CommonUI.AlertConfirmWindow>());
    }

    [Fact]
    public void MailBoxListsTheLocalAndTheServersMailsWhichAreReadClaimedAndDeleted()
    {
        using GuestLogin game = new GuestLogin();
        EmailDataHandler mails = DataHandler<EmailDataHandler>.Instance;
        // A mail of the server (the test tools' mail, with its reward) reaches the box as a push.
        game.Send("Test", "saveMail", () =>
        {
            // The save request is sent with no answer handler; the mail reaches the box as a push
            // instead.
            WebSocketRequest request = WebSocketRequest.CreateRequest("Test", "saveMail", null);
            request.SetParams("mailContentId", 4);
            // The reward ids go as a JSON-serialized list.
            request.SetParams("rewards", JsonParse.SerializeObject(new List<object> { 50906 }));
            request.SetParams("receiveId", game.UserId);
            request.RequestStart();
        });
        // Polled by title because the push arrives a while after the request.
        GuestLogin.RunUntil(() => mails.getShowEmailList().Any(m => m.title == "Test mail"), 200);
        EmailData mail = Assert.Single(mails.getShowEmailList(), m => m.title == "Test mail");
        // A fresh server mail is both unread and holding an unclaimed reward.
        Assert.True(mail.isNew && mail.rewardStatus);

        EmailBoxWindow box = new EmailBoxWindow();
        SingletonData<PopupManager>.Instance.ShowWindow(box);
        GuestLogin.RunUntil(() => Shown<EmailUI.EmailBoxNode>() != null, 50);
        int local = DataHandler<LocalEmailDataHandler>.Instance.getShowEmailList().Count;
        Assert.Equal(2, local);
        // The box lists the local mails (two) together with every server mail shown.
        Assert.Equal(local + mails.getShowEmailList().Count, Shown<EmailUI.EmailBoxNode>().list.numItems);
        CloseWindows();

        long gold = Count("resourceGold");
        // Reading clears the unread mark; claiming clears the reward mark and gives 1000 gold and
        // one speedUpProps1; deleting removes the mail from the handler.
        game.Send("Mail", "checkMail", () => mails.webCheckMail(mail.mailId));
        Assert.False(mails.getEmailData(mail.mailId).isNew);
        game.Send("Mail", "getMailReward", () => mails.webGetMailReward(mail.mailId));
        Assert.False(mails.getEmailData(mail.mailId).rewardStatus);
        Assert.Equal(gold + 1000, Count("resourceGold"));
        Assert.Equal(1, Count("speedUpProps1"));
        game.Send("Mail", "delMail", () => mails.webDelMail(mail.mailId));
        Assert.Null(mails.getEmailData(mail.mailId));

        // The welcome mail pays for following the game's page: its like button opens the page,
        // and the reward is asked for when the player is back in the game.
        long dollars = Count("resourceDollar");
        // The welcome mail is the local mail with id -1.
        SingletonData<PopupManager>.Instance.ShowWindow(new EmailWelcomeWindow(DataHandler<LocalEmailDataHandler>.Instance.getEmailData(-1)));
        GuestLogin.RunUntil(() => Shown<EmailUI.EmailWelcomeNode>() != null, 50);
        // The like button's click handlers are called directly, and the test expects them to send
        // User getSocialReward.
        game.Send("User", "getSocialReward", () => Shown<EmailUI.EmailWelcomeNode>().facebookLikeBtn.onClick.Call());
        Assert.True(DataHandler<UserDataHandler>.Instance.GameUserData.fbAttentionReward);
        // That reward sets the follow flag and adds 20 dollars.
        Assert.Equal(dollars + 20, Count("resourceDollar"));
        CloseWindows();
    }

    [Fact]
    public void ChatMessageReachesTheChannelsListWithItsBadWordsMasked()
    {
        using GuestLogin game = new GuestLogin();
        ChatDataHandler chat = ConfigHandler<ChatDataHandler>.Instance;
        // Retried until the chat no longer reports connecting; the try that gets through really
        // sends "x", which is why the wait below waits for a last message other than "x".
        GuestLogin.RunUntil(() => GlobalController.Instance.SendNormalChatMessage("x", "global") != ServerErrorCode.CHAT_CONNECTING, 300);
        // A condition that never holds only lets the run go on for a fixed span.
        GuestLogin.RunUntil(() => false, 10);
        // An empty message is refused before sending.
        Assert.Equal(ServerErrorCode.CHAT_INPUT_EMPTY, chat.SendNormalChatMessageForGlobalChat(string.Empty));
        Assert.Equal(ServerErrorCode.NO_ERROR, chat.SendNormalChatMessageForGlobalChat("Howdy, you bastard"));
        GuestLogin.RunUntil(() => chat.GlobalChatDatas.Last().Msg != "x", 100);
        // The masked word keeps its length: each of its seven letters becomes an asterisk.
        Assert.Equal("Howdy, you *******", chat.GlobalChatDatas.Last().Msg);
        // No alliance, no alliance channel.
        Assert.Equal(ServerErrorCode.CHAT_CONNECTING, chat.SendNormalChatMessageForAllianceChat("Anyone?"));
    }

    [Fact]
    public void FriendIsFoundRequestedAcceptedVisitedAndInvitedWithACode()
    {
        using GuestLogin game = new GuestLogin();
        FriendDataHandler friends = DataHandler<FriendDataHandler>.Instance;
        InviteFriendsDataHandler invites = DataHandler<InviteFriendsDataHandler>.Instance;
        // The first player's id and invite code are read before Register, since the handlers speak
        // for the new player after it.
        int ann = game.UserId;
        string annCode = invites.MyCode;
        int bob = game.Register();
        // The search by id string answers through a notification with a dictionary of matching
        // players.
        var found = (Dictionary<string, FriendData>)Posted("SearchUserResult", () => friends.WebSearchUser(ann.ToString()));
        Assert.Equal(ann, Assert.Single(found.Values).userId);
        game.Send("Friend", "addFriend", () => Assert.Equal(ServerErrorCode.NO_ERROR, friends.WebAddFriend(new List<int> { ann })));
        // A request sent shows on the sender's side as pending.
        Assert.Equal(ann, Assert.Single(friends.PendingDatas).userId);
        // Bob enters Ann's invite code: his reward, her invite.
        Assert.Equal(ServerErrorCode.CANT_NO_GET_SELF_INVITE_CODE_REWARD, invites.InputCode(invites.MyCode));
        long dollars = Count("resourceDollar");
        // Entering another player's code marks the reward taken and adds 20 dollars.
        game.Send("InviteFriends", "inputCode", () => Assert.Equal(ServerErrorCode.NO_ERROR, invites.InputCode(annCode)));
        Assert.True(invites.GetCodeReward);
        Assert.Equal(dollars + 20, Count("resourceDollar"));

        game.LogIn(ann);
        // On the receiver's side the same request shows in the request list.
        Assert.Equal(bob, Assert.Single(friends.RequestDatas).userId);
        game.Send("Friend", "confirmFriend", () => Assert.Equal(ServerErrorCode.NO_ERROR, friends.WebConfirmFriend(new List<int> { bob }, true)));
        // Confirming moves the sender into the friend list and empties the requests.
        Assert.Equal(bob, Assert.Single(friends.FriendDatas).userId);
        Assert.Empty(friends.RequestDatas);
        // The code entered earlier counts as one invite. Invite reward 2 becomes claimable, and
        // claiming it gives 5000 gold and marks it got.
        Assert.Equal(1, invites.InviteCount);
        Assert.Equal(InviteFriendsItemRewardStatus.CanGet, invites.GetCacheData(2).CanGetReward);
        long gold = Count("resourceGold");
        game.Send("InviteFriends", "getReward", () => invites.GetReward(2));
        Assert.Equal(gold + 5000, Count("resourceGold"));
        Assert.Equal(InviteFriendsItemRewardStatus.Got, invites.GetCacheData(2).CanGetReward);

        // A visit to the friend's home, and back.
        HTTPMessage visit = (HTTPMessage)Posted(UserDataNotification.PlayerVisitResult, () => DataHandler<UserDataHandler>.Instance.WebVisit(bob));
        Assert.Equal(ServerErrorCode.NO_ERROR, visit.ErrorCode);
        Assert.Equal(bob, DataHandler<UserDataHandler>.Instance.visitData.PlayerData.userId);

        game.LogIn(bob);
        // The friendship holds on both sides, and the sent request is no longer pending.
        Assert.Equal(ann, Assert.Single(friends.FriendDatas).userId);
        Assert.Empty(friends.PendingDatas);
    }

    [Fact]
    public void FriendRulesRefuseAnUnaskedConfirmAFriendTwiceAndDeletingGoesBothWays()
    {
        using GuestLogin game = new GuestLogin();
        FriendDataHandler friends = DataHandler<FriendDataHandler>.Instance;
        int ann = game.UserId;
        int bob = game.Register();
        // Confirming a request never made and cancelling one never sent are both refused.
        Assert.Equal(ServerErrorCode.ILLEGAL_CONFIRM_FRIEND, friends.WebConfirmFriend(new List<int> { ann }, true));
        Assert.Equal(ServerErrorCode.CAN_NOT_FIND_THE_APPLY, friends.WebCancelRequest(ann));
        game.Send("Friend", "addFriend", () => friends.WebAddFriend(new List<int> { ann }));
        game.LogIn(ann);
        game.Send("Friend", "confirmFriend", () => friends.WebConfirmFriend(new List<int> { bob }, true));
        // Adding someone already a friend is refused.
        Assert.Equal(ServerErrorCode.HAS_ALREADY_BEEN_FRIEND, friends.WebAddFriend(new List<int> { bob }));
        // Deleting empties the deleter's list; a second delete is refused, and the other side's
        // list is empty at his next login.
        game.Send("Friend", "deleteFriend", () => Assert.Equal(ServerErrorCode.NO_ERROR, friends.WebDeleteFriend(bob)));
        Assert.Empty(friends.FriendDatas);
        Assert.Equal(ServerErrorCode.NOT_YOUR_FRIEND, friends.WebDeleteFriend(bob));
        game.LogIn(bob);
        Assert.Empty(friends.FriendDatas);
    }

    [Fact]
    public void FacebookLogInIsCancelledAndTheGuestPlaysOn()
    {
        using GuestLogin game = new GuestLogin();
        int guest = game.UserId;
        // A Facebook login that ends in the fail notification leaves the guest logged in as
        // before, and no account binding is sent.
        Posted(UserDataNotification.UserLoginWithFacebookLoginFail, () => DataHandler<FacebookManager>.Instance.Login());
        Assert.Equal(guest, game.UserId);
        Assert.True(DataHandler<UserDataHandler>.Instance.FinishLogin);
        Assert.Equal(0, game.Server.Received("User", "bindThirdId"));
    }

    [Fact]
    public void SharingThePosterPaysItsRewardUpToTheDaysLimit()
    {
        using GuestLogin game = new GuestLogin();
        ShareDataHandler share = DataHandler<ShareDataHandler>.Instance;
        SingletonData<PopupManager>.Instance.ShowWindow(new ShareCriminalWindow());
        GuestLogin.RunUntil(() => Shown<ShareUI.ShareCriminalNode>() != null, 50);
        ShareUI.ShareCriminalNode poster = Shown<ShareUI.ShareCriminalNode>();
        long dollars = Count("resourceDollar");
        // One share per reward the day allows; before each, the share button still shows its
        // reward state.
        for (int i = 1; i <= share.shareConfig.getRewardLimit; i++)
        {
            Assert.Equal("reward", poster.shareBtn.status.selectedPage);
            // Clicking the button sends the reward request, and the day's share count rises by
            // one.
            game.Send("Share", "getShareWantedReward", () => poster.shareBtn.onClick.Call());
            Assert.Equal(i, share.shareRewardWantedCount);
        }
        // Each share pays 10 dollars: with a limit of 3 the dollars would rise by 30.
        Assert.Equal(dollars + 10 * share.shareConfig.getRewardLimit, Count("resourceDollar"));
        Assert.False(share.isShareWantedReward);
        // Once the limit is reached, another click sends nothing, so the server's count stays at
        // the limit.
        poster.shareBtn.onClick.Call();
        GuestLogin.RunUntil(() => false, 30);
        Assert.Equal(share.shareConfig.getRewardLimit, game.Server.Received("Share", "getShareWantedReward"));
        CloseWindows();
    }

    [Fact]
    public void RenameRefusesAnEmptyALongAndABadNameAndTakesAGoodOne()
    {
        using GuestLogin game = new GuestLogin();
        UserDataHandler users = DataHandler<UserDataHandler>.Instance;
        // An empty name and a 21-character name are refused on the client with ILLEGAL_NAME.
        Assert.Equal(ServerErrorCode.ILLEGAL_NAME, users.WebPlayerRename(string.Empty));
        Assert.Equal(ServerErrorCode.ILLEGAL_NAME, users.WebPlayerRename(new string('x', 21)));
        RenameWindow window = new RenameWindow();
        SingletonData<PopupManager>.Instance.ShowWindow(window);
        GuestLogin.RunUntil(() => Shown<GameSettingUI.RenameNode>() != null, 50);
        GameSettingUI.RenameNode rename = Shown<GameSettingUI.RenameNode>();
        // A name with a bad word, confirmed in the window, brings up an alert and sends no rename.
        rename.inputLabel.text = "Bastard Sam";
        rename.confirmBtn.onClick.Call();
        GuestLogin.RunUntil(() => false, 10);
        Assert.NotNull(Shown<CommonUI.AlertSurePopupNode>());
        Assert.Equal(0, game.Server.Received("User", "rename"));
        CloseWindows();

        SingletonData<PopupManager>.Instance.ShowWindow(new RenameWindow());
        GuestLogin.RunUntil(() => Shown<GameSettingUI.RenameNode>() != null, 50);
        rename = Shown<GameSettingUI.RenameNode>();
        rename.inputLabel.text = "Dusty Sam";
        // A good name is sent and becomes the player's name.
        game.Send("User", "rename", () => rename.confirmBtn.onClick.Call());
        Assert.Equal("Dusty Sam", users.GameUserData.userName);
        CloseWindows();

        game.Send("User", "updateAvatar", () => users.WebUpdateAvatar(2));
        // The avatar number is stored as a string.
        Assert.Equal("2", users.GameUserData.avatar);
    }

    [Fact]
    public void TestToolsLogInAsAnotherPlayerByIdAndAddRewards()
    {
        using GuestLogin game = new GuestLogin();
        UserDataHandler users = DataHandler<UserDataHandler>.Instance;
        int first = game.UserId;
        game.Register();
        long gold = Count("resourceGold");
        AddReward(game, 2095);
        Assert.Equal(gold + 100000, Count("resourceGold"));
        // The test node's re-login asks for an id, and the login goes to that player.
        users.LoginType = UserLoginType.Custom;
        try
        {
            // The ask is posted with the current player's id as its payload.
            Assert.Equal(game.UserId, ObjectConvert.toInt(Posted(UserDataNotification.UserShowCustomLoginNotification, () => users.LoginStart()), 0));
            // Logging in by id ends with the login-end notification and switches the session to
            // that player.
            Posted(App.UserLoginEnd, () => users.CustomLogin(first));
            Assert.Equal(first, game.UserId);
        }
        finally
        {
            // Put back in finally, since the handler is shared and the login type would otherwise
            // stay Custom for later logins.
            users.LoginType = UserLoginType.Normal;
        }
    }

    [Fact]
    public void AfterANewLoginTheMatesPageFetchesThePlayersOwnAllianceAndTheMailBoxTheServersMails()
    {
        using GuestLogin game = new GuestLogin(home: true);
        game.Send("Alliance", "create", () => Alliances.CreateAlliance("Red Mesa", string.Empty, 1, AllianceJoinType.Join, 1));
        game.Send("Alliance", "sendMail", () => Alliances.SendAllianceMail("Meeting", "At the saloon tonight"));
        // The alliance mail is awaited before the new login so that it exists on the server.
        RunUntil(() => DataHandler<EmailDataHandler>.Instance.getShowEmailList().Count > 0, 200);

        // A new login knows the alliance by id only, and no mail: the pushes were taken.
        game.LogIn(game.UserId);
        // After ForgetPushes, the name and the mail have to be fetched rather than taken from
        // earlier pushes.
        ForgetPushes();
        Assert.True(Alliances.HadAlliance);
        Assert.NotEqual("Red Mesa", Alliances.MyAllianceData.Name);
        // Creating the mates page is enough to start the fetch of the player's own alliance, which
        // fills in its name.
        EducationUI.MatesNode mates = (EducationUI.MatesNode)UIPackage.CreateObject("EducationUI", "MatesNode");
        RunUntil(() => Alliances.MyAllianceData.Name == "Red Mesa", 300);
        // The page is disposed once the name has arrived.
        mates.Dispose();
        Assert.Equal("Red Mesa", Alliances.MyAllianceData.Name);

        SingletonData<PopupManager>.Instance.ShowWindow(new EmailBoxWindow());
        RunUntil(() => DataHandler<EmailDataHandler>.Instance.getShowEmailList().Any(m => m.title == "Meeting"), 300);
        // The mail box fetches the server's mails when shown: it lists the local mails plus the
        // one alliance mail.
        Assert.Equal(DataHandler<LocalEmailDataHandler>.Instance.getShowEmailList().Count + 1, Shown<EmailUI.EmailBoxNode>().list.numItems);
    }
}
