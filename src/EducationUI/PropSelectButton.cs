/*
 * Typed FairyGUI button binding exposing its second controller and a loader background.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	public class PropSelectButton : GButton
	{
		public Controller status;

		public GLoader bg;

		public const string URL = "ui://i5c3g3lsi0ob8s";

		public PropSelectButton()
		{
		}

		public static PropSelectButton CreateInstance()
		{
			return (PropSelectButton)UIPackage.CreateObject("EducationUI", "PropSelectButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			// Controller 1 is bound here, not controller 0, which is left unexposed.
			status = GetControllerAt(1);
			bg = (GLoader)GetChildAt(0);
		}
	}
}
