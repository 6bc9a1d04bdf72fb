/// <summary>
/// Keys of the server's redis data in its replies.
/// </summary>
public class RedisKey
{
    public const string RedisData = "redisData";
}
