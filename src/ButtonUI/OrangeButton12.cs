/*
 * Wraps the OrangeButton12 item of the ButtonUI package. After the base build, it caches
 * controller 0 and children 0, 2 and 3 by position, skipping child 1.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace ButtonUI
{
	public class OrangeButton12 : GButton
	{
		public Controller status;
		public GImage bg;
		public GLoader resourceIcon;
		public GTextField countLabel;
		public const string URL = "ui://1urp4ybgqbwfa3b";

		public OrangeButton12()
		{
		}

		public static OrangeButton12 CreateInstance()
		{
			return (OrangeButton12)UIPackage.CreateObject("ButtonUI", "OrangeButton12");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			status = GetControllerAt(0);
			bg = (GImage)GetChildAt(0);
			resourceIcon = (GLoader)GetChildAt(2);
			countLabel = (GTextField)GetChildAt(3);
		}
	}
}
