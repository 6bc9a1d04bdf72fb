/*
 * Typed FairyGUI binding for an order paper view exposing two controllers, four children and a
 * transition.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	public class OrderPaperNode : GComponent
	{
		public Controller status;

		public Controller type;

		public GImage orderPaper;

		public GImage superOrder;

		public GTextField multipleLabel;

		public GImage selectedIcon;

		public Transition canCompleteTran;

		public const string URL = "ui://i5c3g3lsowy9adij8";

		public OrderPaperNode()
		{
		}

		public static OrderPaperNode CreateInstance()
		{
			return (OrderPaperNode)UIPackage.CreateObject("EducationUI", "OrderPaperNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			status = GetControllerAt(0);
			type = GetControllerAt(1);
			orderPaper = (GImage)GetChildAt(0);
			superOrder = (GImage)GetChildAt(1);
			// Child 2 is skipped, so the images and the label are bound at indices 0, 1, 3 and 4.
			multipleLabel = (GTextField)GetChildAt(3);
			selectedIcon = (GImage)GetChildAt(4);
			// Binds transition 0 only, and any further transitions are not exposed.
			canCompleteTran = GetTransitionAt(0);
		}
	}
}
