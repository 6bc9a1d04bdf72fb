/*
 * Typed FairyGUI button binding exposing a controller, a nested background button and a text
 * field.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	public class NormalToolsADButton : GButton
	{
		public Controller status;

		public GButton background;

		public GTextField typeName;

		public const string URL = "ui://i5c3g3ls9useadiif";

		public NormalToolsADButton()
		{
		}

		public static NormalToolsADButton CreateInstance()
		{
			return (NormalToolsADButton)UIPackage.CreateObject("EducationUI", "NormalToolsADButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			status = GetControllerAt(0);
			background = (GButton)GetChildAt(0);
			// Children 1 and 2 stay unbound, and reordering children in the editor breaks these
			// index casts.
			typeName = (GTextField)GetChildAt(3);
		}
	}
}
