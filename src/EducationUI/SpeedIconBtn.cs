/*
 * Typed FairyGUI button binding exposing two controllers and a background image, nested twice in
 * SpeedupFuseTicketPackNode.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	public class SpeedIconBtn : GButton
	{
		public Controller type;

		public Controller resourceEnough;

		public GImage bg;

		public const string URL = "ui://i5c3g3lsjxnitadio7";

		public SpeedIconBtn()
		{
		}

		public static SpeedIconBtn CreateInstance()
		{
			return (SpeedIconBtn)UIPackage.CreateObject("EducationUI", "SpeedIconBtn");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			type = GetControllerAt(1);
			// Controllers 1 and 2 are bound, and controller 0 stays unexposed.
			resourceEnough = GetControllerAt(2);
			bg = (GImage)GetChildAt(0);
		}
	}
}
