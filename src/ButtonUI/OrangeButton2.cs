/*
 * Wraps the OrangeButton2 item of the ButtonUI package. After the base build, ConstructFromXML
 * caches child 0, cast to Btn_C1, as background.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace ButtonUI
{
	public class OrangeButton2 : GButton
	{
		public Btn_C1 background;
		public const string URL = "ui://1urp4ybg9x39a5r";

		public OrangeButton2()
		{
		}

		public static OrangeButton2 CreateInstance()
		{
			return (OrangeButton2)UIPackage.CreateObject("ButtonUI", "OrangeButton2");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			background = (Btn_C1)GetChildAt(0);
		}
	}
}
