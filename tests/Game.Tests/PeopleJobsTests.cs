using Xunit;
using static GuestLogin;

/// <summary>
/// Rules of the friends and invites job (J28) that playing it from the host found broken, through
/// the game's own data handlers against the game server's stand-in.
/// </summary>
[Collection("EngineHost")]
public class PeopleJobsTests
{
    [Fact]
    public void InviteCodeLeftEmptyIsRefusedAndAFriendsCodeIsStillTakenAfter()
    {
        using GuestLogin game = new GuestLogin();
        InviteFriendsDataHandler invites = DataHandler<InviteFriendsDataHandler>.Instance;
        string annCode = invites.MyCode;
        game.Register();
        Assert.Equal(ServerErrorCode.INVITE_CODE_NULL, invites.InputCode(" "));
        game.Send("InviteFriends", "inputCode", () => Assert.Equal(ServerErrorCode.NO_ERROR, invites.InputCode(annCode)));
        Assert.True(invites.GetCodeReward);
    }
}
