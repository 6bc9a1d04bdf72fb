/*
 * Wraps the OrangeButton14 item of the ButtonUI package. After the base build, it caches
 * controller 1 as status and child 2 as dollarCount, leaving controller 0 and children 0 and 1
 * unbound.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace ButtonUI
{
	public class OrangeButton14 : GButton
	{
		public Controller status;
		public GTextField dollarCount;
		public const string URL = "ui://1urp4ybgyhuta42";

		public OrangeButton14()
		{
		}

		public static OrangeButton14 CreateInstance()
		{
			return (OrangeButton14)UIPackage.CreateObject("ButtonUI", "OrangeButton14");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			status = GetControllerAt(1);
			dollarCount = (GTextField)GetChildAt(2);
		}
	}
}
