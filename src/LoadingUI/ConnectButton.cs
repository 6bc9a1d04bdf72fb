/*
 * Types the LoadingUI connect button, a GButton that binds one controller and six children once
 * the base class has built them. One child is a nested LoadingRewardNode.
 */
namespace LoadingUI
{
	using FairyGUI;
	using FairyGUI.Utils;

	public class ConnectButton : GButton
	{
		public Controller status;
		public GImage background;
		public GImage facebookIcon;
		public GImage safeIcon;
		public GTextField safeTitle;
		public GGroup safe;
		public LoadingRewardNode rewardNode;
		public const string URL = "ui://qzw832sif7nid";

		public static ConnectButton CreateInstance()
		{
			return (ConnectButton)UIPackage.CreateObject("LoadingUI", "ConnectButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// This takes controller index 1, not 0. Child index 5 is skipped, and child 6 must be
			// a registered LoadingRewardNode.
			status = GetControllerAt(1);
			background = (GImage)GetChildAt(0);
			facebookIcon = (GImage)GetChildAt(1);
			safeIcon = (GImage)GetChildAt(2);
			safeTitle = (GTextField)GetChildAt(3);
			safe = (GGroup)GetChildAt(4);
			rewardNode = (LoadingRewardNode)GetChildAt(6);
		}
	}
}
