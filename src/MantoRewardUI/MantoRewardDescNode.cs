/*
 * Types the reward description item. Child 1 must be a DescLabelNode, and MantoRewardUIBinder must
 * have registered that type, or the cast throws.
 */
namespace MantoRewardUI
{
	using FairyGUI;
	using FairyGUI.Utils;

	public class MantoRewardDescNode : GComponent
	{
		public GImage bg;
		public DescLabelNode descLabelNode;
		public const string URL = "ui://m035lfwasgs16";

		public static MantoRewardDescNode CreateInstance()
		{
			return (MantoRewardDescNode)UIPackage.CreateObject("MantoRewardUI", "MantoRewardDescNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			bg = (GImage)GetChildAt(0);
			descLabelNode = (DescLabelNode)GetChildAt(1);
		}
	}
}
