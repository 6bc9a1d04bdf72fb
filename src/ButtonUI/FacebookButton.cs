/*
 * Wraps the FacebookButton item of the ButtonUI package. After the base build, ConstructFromXML
 * caches its first three children by position: a Btn_C6, a GImage and a GTextField.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace ButtonUI
{
	public class FacebookButton : GButton
	{
		public Btn_C6 background;
		public GImage image;
		public GTextField title2;
		public const string URL = "ui://1urp4ybgq1wba5h";

		public FacebookButton()
		{
		}

		public static FacebookButton CreateInstance()
		{
			return (FacebookButton)UIPackage.CreateObject("ButtonUI", "FacebookButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			background = (Btn_C6)GetChildAt(0);
			image = (GImage)GetChildAt(1);
			title2 = (GTextField)GetChildAt(2);
		}
	}
}
