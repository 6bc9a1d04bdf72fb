/*
 * Wraps the CancelButton item of the ButtonUI package. After the base build from XML,
 * ConstructFromXML caches controller 0 and child 0, cast to Btn_C2.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace ButtonUI
{
	public class CancelButton : GButton
	{
		public Controller status;
		public Btn_C2 background;
		public const string URL = "ui://1urp4ybglktoa2p";

		public CancelButton()
		{
		}

		public static CancelButton CreateInstance()
		{
			return (CancelButton)UIPackage.CreateObject("ButtonUI", "CancelButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			status = GetControllerAt(0);
			background = (Btn_C2)GetChildAt(0);
		}
	}
}
