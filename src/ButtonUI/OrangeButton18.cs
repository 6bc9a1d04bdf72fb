/*
 * Wraps the OrangeButton18 item of the ButtonUI package. After the base build, ConstructFromXML
 * caches child 0, cast to Btn_C1, in the closeButton field.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace ButtonUI
{
	public class OrangeButton18 : GButton
	{
		public Btn_C1 closeButton;
		public const string URL = "ui://1urp4ybgl66u8";

		public OrangeButton18()
		{
		}

		public static OrangeButton18 CreateInstance()
		{
			return (OrangeButton18)UIPackage.CreateObject("ButtonUI", "OrangeButton18");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			closeButton = (Btn_C1)GetChildAt(0);
		}
	}
}
