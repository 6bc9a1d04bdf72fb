/*
 * Wraps the OrangeButton13 item of the ButtonUI package. After the base build, ConstructFromXML
 * binds only controller 0, as status, and no children.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace ButtonUI
{
	public class OrangeButton13 : GButton
	{
		public Controller status;
		public const string URL = "ui://1urp4ybgtr7xa3u";

		public OrangeButton13()
		{
		}

		public static OrangeButton13 CreateInstance()
		{
			return (OrangeButton13)UIPackage.CreateObject("ButtonUI", "OrangeButton13");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			status = GetControllerAt(0);
		}
	}
}
