using FairyGUI;

namespace NextDayRewardTipsUI
{
	/// <summary>
	/// Registers NextDayRewardTipsNode for its URL. Call this before creating it.
	/// </summary>
	public class NextDayRewardTipsUIBinder
	{
		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension(NextDayRewardTipsNode.URL, typeof(NextDayRewardTipsNode));
		}
	}
}
