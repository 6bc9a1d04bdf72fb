/*
 * Tests the friend and invite rules, the cards and rows shown for them, and where a tapped
 * notification leads, using the game's own handlers and UI nodes during a guest session. Each test
 * opens a GuestLogin, drives a handler or builds a node, checks its state and disposes what it
 * made. The Facebook test clears the handler's invitable friends in a finally block, so later
 * tests in the EngineHost collection start without them.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static GuestLogin;

/// <summary>
/// Rules of the friends and invites (an invite code left empty, a friend's code taken after it),
/// through the game's own data handlers against the game server's stand-in; and the notifications' links.
/// </summary>
[Collection("EngineHost")]
public class PeopleJobsTests
{
    [Fact]
    public void InviteCodeLeftEmptyIsRefusedAndAFriendsCodeIsStillTakenAfter()
    {
        using GuestLogin game = new GuestLogin();
        InviteFriendsDataHandler invites = DataHandler<InviteFriendsDataHandler>.Instance;
        // The code is read before Register, and this earlier value is the one entered below.
        string annCode = invites.MyCode;
        game.Register();
        // A code of only whitespace counts as empty.
        Assert.Equal(ServerErrorCode.INVITE_CODE_NULL, invites.InputCode(" "));
        // The valid entry is checked inside game.Send's callback for the InviteFriends inputCode
        // message, and the reward flag must be set after it.
        game.Send("InviteFriends", "inputCode", () => Assert.Equal(ServerErrorCode.NO_ERROR, invites.InputCode(annCode)));
        Assert.True(invites.GetCodeReward);
    }

    [Fact]
    public void MatesCardShowsTheShownPlayersVipBadge()
    {
        using GuestLogin game = new GuestLogin();
        PlayerData other = new PlayerData();
        // A userId one past the signed-in player's makes the card show someone else, and vipLevel
        // 3 is not zero.
        other.ReloadData(new Dictionary<string, object> { { "userId", game.UserId + 1 }, { "vipLevel", 3 } });
        CommonUI.MatesAvatarInfoNode card = CommonUI.MatesAvatarInfoNode.CreateInstance();
        card.Reload(other);
        Assert.True(card.vipIcon.visible);
        card.Dispose();
    }

    [Fact]
    public void FacebookInviteRowsTakeTheFirstMiddleAndLastBackgrounds()
    {
        using GuestLogin game = new GuestLogin();
        FacebookManager facebook = DataHandler<FacebookManager>.Instance;
        facebook.SetInvitableFriends(new List<object> { "Ann", "Bob", "Cid" }.ConvertAll(n => (object)new Dictionary<string, object> { { "id", n }, { "name", n } }));
        try
        {
            FairyGUI.UIPackage.AddPackage("FacebookUI");
            FacebookUI.FacebookInviteNode panel = FacebookUI.FacebookInviteNode.CreateInstance();
            // With three friends the rows read up, none, down: the first and last rows take the
            // edge backgrounds and the middle row takes none.
            Assert.Equal(new[] { "up", "none", "down" }, panel.list.GetChildren().Select(row => ((FacebookUI.FacebookInviteCellNode)row).bgStatus.selectedPage));
            panel.Dispose();
        }
        finally
        {
            // The list lives in the shared handler, so it is cleared even when the test fails.
            facebook._invitableFriends.Clear();
        }
    }

    [Fact]
    public void InviteRowNotYetReachedShowsNoClaimNorCompleted()
    {
        using GuestLogin game = new GuestLogin();
        FairyGUI.UIPackage.AddPackage("InviteFriendsUI");
        InviteFriendsUI.InviteCellNode row = InviteFriendsUI.InviteCellNode.CreateInstance();
        // This is the first item whose reward cannot be claimed yet.
        row.reload(DataHandler<InviteFriendsDataHandler>.Instance.getInviteFriendsItemData().Find(i => i.CanGetReward == InviteFriendsItemRewardStatus.CanNotGet));
        Assert.Equal("none", row.staticStatus.selectedPage);
        row.Dispose();
    }

    [Fact]
    public void TappedNotificationsLinkOpensItsPageOnTheHome()
    {
        HomeTests.WithNewPlayer(() =>
        {
            EducationUI.EducationNode home = EducationUI.EducationNode.educationNode;
            // As NotificationManager.HandleClickNotification hands on a tapped friend request.
            SingletonData<PopupManager>.Instance.AddNotificationId((int)NotificationPush.MatesRequest);
            SingletonData<PopupManager>.Instance.TriggerPopupOption(true);
            // Run(10) gives the engine time to act on the popup before the page is checked.
            Run(10);
            Assert.Equal("mates", home.page.selectedPage);
            Assert.Equal("request", home.subTopBar.matesBar.matesTab.skillType.selectedPage);
        });
    }
}
