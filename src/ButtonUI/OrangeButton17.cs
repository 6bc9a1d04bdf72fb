/*
 * Wraps the OrangeButton17 item of the ButtonUI package. After the base build, it caches
 * controller 0 and children 1 to 3 by position; child 0 is not bound, so the casts depend on the
 * package keeping this order.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace ButtonUI
{
	public class OrangeButton17 : GButton
	{
		public Controller status;
		public GLoader iconBg;
		public GTextField countLabel;
		public GTextField descLabel;
		public const string URL = "ui://1urp4ybgro1ha5t";

		public OrangeButton17()
		{
		}

		public static OrangeButton17 CreateInstance()
		{
			return (OrangeButton17)UIPackage.CreateObject("ButtonUI", "OrangeButton17");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			status = GetControllerAt(0);
			iconBg = (GLoader)GetChildAt(1);
			countLabel = (GTextField)GetChildAt(2);
			descLabel = (GTextField)GetChildAt(3);
		}
	}
}
