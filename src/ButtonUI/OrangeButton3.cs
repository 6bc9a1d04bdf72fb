/*
 * Wraps the OrangeButton3 item of the ButtonUI package. After the base build, it caches controller
 * 1, children 0 and 3 and transition 0, leaving controller 0 and children 1 and 2 unbound.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace ButtonUI
{
	public class OrangeButton3 : GButton
	{
		public Controller status;
		public GLoader background;
		public GImage redPoint;
		public Transition ScaleAni;
		public const string URL = "ui://1urp4ybgidc9x";

		public OrangeButton3()
		{
		}

		public static OrangeButton3 CreateInstance()
		{
			return (OrangeButton3)UIPackage.CreateObject("ButtonUI", "OrangeButton3");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			status = GetControllerAt(1);
			background = (GLoader)GetChildAt(0);
			redPoint = (GImage)GetChildAt(3);
			ScaleAni = GetTransitionAt(0);
		}
	}
}
