/*
 * Binds the LoadingUI reward item's child 0 as its background image and child 1 as its title text.
 * The binding happens after the base class constructs the component.
 */
namespace LoadingUI
{
	using FairyGUI;
	using FairyGUI.Utils;

	public class LoadingRewardNode : GComponent
	{
		public GImage background;
		public GTextField title;
		public const string URL = "ui://qzw832sidcymg";

		public static LoadingRewardNode CreateInstance()
		{
			return (LoadingRewardNode)UIPackage.CreateObject("LoadingUI", "LoadingRewardNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			background = (GImage)GetChildAt(0);
			title = (GTextField)GetChildAt(1);
		}
	}
}
