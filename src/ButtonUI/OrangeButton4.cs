/*
 * Wraps the OrangeButton4 item of the ButtonUI package. After the base build, ConstructFromXML
 * caches child 0, cast to Btn_C1, as background.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace ButtonUI
{
	public class OrangeButton4 : GButton
	{
		public Btn_C1 background;
		public const string URL = "ui://1urp4ybgwex4v";

		public OrangeButton4()
		{
		}

		public static OrangeButton4 CreateInstance()
		{
			return (OrangeButton4)UIPackage.CreateObject("ButtonUI", "OrangeButton4");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			background = (Btn_C1)GetChildAt(0);
		}
	}
}
