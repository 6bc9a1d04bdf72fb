/*
 * Types the reward body panel, binding five children in display order once the base class has
 * built them. The GList at index 4 holds the reward entries.
 */
namespace MantoRewardUI
{
	using FairyGUI;
	using FairyGUI.Utils;

	public class MantoRewardNode : GComponent
	{
		public GLabel bgNode;
		public GImage boxIcon;
		public GTextField titleLabel;
		public GImage bg2;
		public GList list;
		public const string URL = "ui://m035lfwasgs18";

		public static MantoRewardNode CreateInstance()
		{
			return (MantoRewardNode)UIPackage.CreateObject("MantoRewardUI", "MantoRewardNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Child 0 is cast to GLabel, so it must be a label component in the package.
			bgNode = (GLabel)GetChildAt(0);
			boxIcon = (GImage)GetChildAt(1);
			titleLabel = (GTextField)GetChildAt(2);
			bg2 = (GImage)GetChildAt(3);
			list = (GList)GetChildAt(4);
		}
	}
}
