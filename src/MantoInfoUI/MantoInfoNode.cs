/*
 * Types the MantoInfoUI panel, binding its five children in display order after the base class has
 * built them.
 */
namespace MantoInfoUI
{
	using FairyGUI;
	using FairyGUI.Utils;

	public class MantoInfoNode : GComponent
	{
		public GLabel bgNode;
		public GImage infoBg;
		public GButton closeButton;
		public GTextField tips;
		public GList productList;
		public const string URL = "ui://htyy3i0mpps11";

		public static MantoInfoNode CreateInstance()
		{
			return (MantoInfoNode)UIPackage.CreateObject("MantoInfoUI", "MantoInfoNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Child 0 is cast to GLabel, so it must be a label component in the package, not a
			// plain image.
			bgNode = (GLabel)GetChildAt(0);
			infoBg = (GImage)GetChildAt(1);
			closeButton = (GButton)GetChildAt(2);
			tips = (GTextField)GetChildAt(3);
			productList = (GList)GetChildAt(4);
		}
	}
}
