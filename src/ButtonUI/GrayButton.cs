/*
 * Wraps the GrayButton item of the ButtonUI package. After the base build, ConstructFromXML caches
 * child 0 as a GImage in bg.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace ButtonUI
{
	public class GrayButton : GButton
	{
		public GImage bg;
		public const string URL = "ui://1urp4ybge1x5a49";

		public GrayButton()
		{
		}

		public static GrayButton CreateInstance()
		{
			return (GrayButton)UIPackage.CreateObject("ButtonUI", "GrayButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			bg = (GImage)GetChildAt(0);
		}
	}
}
