/// <summary>
/// What a shared "criminal" poster may tell about the trade it came from. The poster window and
/// node pass it along as given; nothing is read from it yet, and the default (null) stands for a
/// poster without a trade.
/// </summary>
public class TradeConditionInfo
{
}
