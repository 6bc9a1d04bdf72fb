/*
 * Wraps the GreenPlusButton item of the ButtonUI package. After the base build, ConstructFromXML
 * caches children 0 and 1, both GImage, as plusIcon and redPoint.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace ButtonUI
{
	public class GreenPlusButton : GButton
	{
		public GImage plusIcon;
		public GImage redPoint;
		public const string URL = "ui://1urp4ybgstuta2x";

		public GreenPlusButton()
		{
		}

		public static GreenPlusButton CreateInstance()
		{
			return (GreenPlusButton)UIPackage.CreateObject("ButtonUI", "GreenPlusButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			plusIcon = (GImage)GetChildAt(0);
			redPoint = (GImage)GetChildAt(1);
		}
	}
}
