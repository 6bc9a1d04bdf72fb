// The game server's stand-in: the result codes it answers, numbered as the client's
// ServerErrorCode (src/GameHTTP/ServerErrorCode.cs) numbers them.
namespace GameServerStandIn
{
    internal enum ServerErrorCode
    {
        NO_ERROR = 0,
        NOT_FOUND_USER = 3,
        ILLEGAL_NAME = 5,
        GOLD_NOT_ENOUGH = 6,
        DOLLAR_NOT_ENOUGH = 7,
        OBJECT_NOT_ENOUGH = 10,
        ILLEGAL_CD_KEY = 22,
        ILLEGAL_INVITE_CODE = 25,
        PRODUCT_NOT_SELL = 50,
        SPIN_MANTO_REWARD_REACH_LIMIT = 55,
        WATCH_AD_REWARDS_COUNT_REACH_LIMIT = 56,
    }
}
