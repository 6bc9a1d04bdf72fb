/*
 * Wraps the OrangeButton11 item of the ButtonUI package. After the base build, ConstructFromXML
 * caches child 0, cast to Btn_C1, as bg.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace ButtonUI
{
	public class OrangeButton11 : GButton
	{
		public Btn_C1 bg;
		public const string URL = "ui://1urp4ybgqbwfa38";

		public OrangeButton11()
		{
		}

		public static OrangeButton11 CreateInstance()
		{
			return (OrangeButton11)UIPackage.CreateObject("ButtonUI", "OrangeButton11");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			bg = (Btn_C1)GetChildAt(0);
		}
	}
}
