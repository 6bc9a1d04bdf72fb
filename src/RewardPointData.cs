/// <summary>
/// 奖励点数据
/// </summary>
public class RewardPointData : IObjectCount
{
    private ObjectConfig _objectConfig;
    private long _count;
    
    public RewardPointData()
    {
        // The points object config is looked up once, when the instance is built.
        _objectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig("orderPoint");
    }
    
    /// <summary>
    /// 物件配置
    /// </summary>
    public ObjectConfig GetObjectData
    {
        get
        {
            return _objectConfig;
        }
    }
    
    /// <summary>
    /// 数量
    /// </summary>
    public long count
    {
        get
        {
            return _count;
        }
    }
    
    /// <summary>
    /// 校验数量
    /// </summary>
    /// <param name="cost"></param>
    /// <returns></returns>
    public bool CheckEnough(long cost)
    {
        return GetLackCount(cost) <= 0;
    }

    /// <summary>
    /// 获取缺少数量
    /// </summary>
    /// <param name="cost"></param>
    /// <returns></returns>
    public long GetLackCount(long cost)
    {
        // This is clamped at 0, so holding more points than the cost reports no shortfall and
        // never a negative one.
        return Mathl.Max(0, cost - count);
    }

    public void ReloadData(long count)
    {
        _count = count;
    }
}
