/*
 * Typed FairyGUI button binding exposing a controller, a loader background and an image.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	public class UpgradeBtn : GButton
	{
		public Controller clickStatus;

		public GLoader background;

		public GImage redPoint;

		public const string URL = "ui://i5c3g3lsfysrtadirb";

		public UpgradeBtn()
		{
		}

		public static UpgradeBtn CreateInstance()
		{
			return (UpgradeBtn)UIPackage.CreateObject("EducationUI", "UpgradeBtn");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			clickStatus = GetControllerAt(0);
			background = (GLoader)GetChildAt(0);
			// Child 1 is skipped, and the image is read from child 2.
			redPoint = (GImage)GetChildAt(2);
		}
	}
}
