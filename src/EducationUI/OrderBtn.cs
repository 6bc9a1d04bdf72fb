/*
 * Typed FairyGUI button binding exposing two graph children.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	public class OrderBtn : GButton
	{
		public GGraph effectGraph;

		public GGraph guideTouch;

		public const string URL = "ui://i5c3g3lspqg09y";

		public OrderBtn()
		{
		}

		public static OrderBtn CreateInstance()
		{
			return (OrderBtn)UIPackage.CreateObject("EducationUI", "OrderBtn");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			effectGraph = (GGraph)GetChildAt(1);
			// Child 0 is skipped, and reordering children 1 and 2 in the editor would swap these
			// two fields.
			guideTouch = (GGraph)GetChildAt(2);
		}
	}
}
