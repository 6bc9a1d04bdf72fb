/*
 * Types the MantoRewardUI main window. Child 0 is a nested MantoRewardNode and child 1 is a close
 * button, and both are bound after the base class builds them.
 */
namespace MantoRewardUI
{
	using FairyGUI;
	using FairyGUI.Utils;

	public class MantoRewardMainNode : GComponent
	{
		public MantoRewardNode mainNode;
		public GButton closeButton;
		public const string URL = "ui://m035lfwasgs12";

		public static MantoRewardMainNode CreateInstance()
		{
			return (MantoRewardMainNode)UIPackage.CreateObject("MantoRewardUI", "MantoRewardMainNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			mainNode = (MantoRewardNode)GetChildAt(0);
			closeButton = (GButton)GetChildAt(1);
		}
	}
}
