/*
 * Wraps the OrangeButton7 item of the ButtonUI package. After the base build, ConstructFromXML
 * caches child 0, cast to Btn_C1, as bg.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace ButtonUI
{
	public class OrangeButton7 : GButton
	{
		public Btn_C1 bg;
		public const string URL = "ui://1urp4ybgfrgua2o";

		public OrangeButton7()
		{
		}

		public static OrangeButton7 CreateInstance()
		{
			return (OrangeButton7)UIPackage.CreateObject("ButtonUI", "OrangeButton7");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			bg = (Btn_C1)GetChildAt(0);
		}
	}
}
