/*
 * Wraps the GreenBtn item of the ButtonUI package. After the base build, ConstructFromXML caches
 * controller 0 as status and child 0, cast to Btn_C5, as bg.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace ButtonUI
{
	public class GreenBtn : GButton
	{
		public Controller status;
		public Btn_C5 bg;
		public const string URL = "ui://1urp4ybgksa9a4d";

		public GreenBtn()
		{
		}

		public static GreenBtn CreateInstance()
		{
			return (GreenBtn)UIPackage.CreateObject("ButtonUI", "GreenBtn");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			status = GetControllerAt(0);
			bg = (Btn_C5)GetChildAt(0);
		}
	}
}
