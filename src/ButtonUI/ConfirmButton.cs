/*
 * Wraps the ConfirmButton item of the ButtonUI package. After the base build, ConstructFromXML
 * caches controller 0 as status and child 0, cast to Btn_C1, as bg.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace ButtonUI
{
	public class ConfirmButton : GButton
	{
		public Controller status;
		public Btn_C1 bg;
		public const string URL = "ui://1urp4ybglktoa2o";

		public ConfirmButton()
		{
		}

		public static ConfirmButton CreateInstance()
		{
			return (ConfirmButton)UIPackage.CreateObject("ButtonUI", "ConfirmButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			status = GetControllerAt(0);
			bg = (Btn_C1)GetChildAt(0);
		}
	}
}
