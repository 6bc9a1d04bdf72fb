/*
 * Types the offline reward ad button, a GButton subclass that binds its first controller and two
 * loading-state children.
 */
namespace OfflineRewardUI
{
	using FairyGUI;
	using FairyGUI.Utils;

	public class OfflineRewardAdButton : GButton
	{
		public Controller status;
		public GImage loadingBg;
		public GTextField loadingLabel;
		public const string URL = "ui://3ziko0axicjhc";

		public static OfflineRewardAdButton CreateInstance()
		{
			return (OfflineRewardAdButton)UIPackage.CreateObject("OfflineRewardUI", "OfflineRewardAdButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			status = GetControllerAt(0);
			// Children 0 through 3 are not bound here; the loading image and label sit at indices
			// 4 and 5.
			loadingBg = (GImage)GetChildAt(4);
			loadingLabel = (GTextField)GetChildAt(5);
		}
	}
}
