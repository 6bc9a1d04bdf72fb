/*
 * Typed FairyGUI binding for a delete popup exposing a list, a title label, an image and two
 * buttons.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	public class TradeDeleteNode : GComponent
	{
		public GList list;

		public GLabel popupTitle;

		public GImage bottom;

		public GButton deleteButton;

		public GButton closeButton;

		public const string URL = "ui://i5c3g3lsxj2atadis7";

		public TradeDeleteNode()
		{
		}

		public static TradeDeleteNode CreateInstance()
		{
			return (TradeDeleteNode)UIPackage.CreateObject("EducationUI", "TradeDeleteNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			list = (GList)GetChildAt(1);
			popupTitle = (GLabel)GetChildAt(2);
			bottom = (GImage)GetChildAt(3);
			deleteButton = (GButton)GetChildAt(4);
			// Child 0 is skipped, and both buttons share one type, so swapping children 4 and 5
			// swaps them silently.
			closeButton = (GButton)GetChildAt(5);
		}
	}
}
