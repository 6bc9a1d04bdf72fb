/*
 * Wraps the OrangeButton1 item of the ButtonUI package. After the base build, ConstructFromXML
 * caches child 0, cast to Btn_C1, as background.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace ButtonUI
{
	public class OrangeButton1 : GButton
	{
		public Btn_C1 background;
		public const string URL = "ui://1urp4ybgkbtna1y";

		public OrangeButton1()
		{
		}

		public static OrangeButton1 CreateInstance()
		{
			return (OrangeButton1)UIPackage.CreateObject("ButtonUI", "OrangeButton1");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			background = (Btn_C1)GetChildAt(0);
		}
	}
}
