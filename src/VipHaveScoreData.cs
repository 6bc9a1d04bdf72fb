/// <summary>
/// What the shop cells read of the membership score: its config (the score a purchase gives).
/// VipScoreData is this with the player's score.
/// </summary>
public class VipHaveScoreData
{
	public VipScoreConfig ConfigData { get; protected set; }

	public VipHaveScoreData()
	{
		ConfigData = new VipScoreConfig();
	}
}
