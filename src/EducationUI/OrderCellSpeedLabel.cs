/*
 * Typed FairyGUI binding for a speed display with a color controller, three text fields and a
 * nested OrderCellTimeNode.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	public class OrderCellSpeedLabel : GComponent
	{
		public Controller colorStatus;

		public GTextField speedLabel3;

		public GTextField speedLabel2;

		public GTextField speedLabel1;

		public OrderCellTimeNode timeLabelNode;

		public const string URL = "ui://i5c3g3lsu694tadity";

		public OrderCellSpeedLabel()
		{
		}

		public static OrderCellSpeedLabel CreateInstance()
		{
			return (OrderCellSpeedLabel)UIPackage.CreateObject("EducationUI", "OrderCellSpeedLabel");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			colorStatus = GetControllerAt(0);
			// The text fields sit at indices 2, 5 and 8, numbered in reverse, and the children
			// between them are left unbound.
			speedLabel3 = (GTextField)GetChildAt(2);
			speedLabel2 = (GTextField)GetChildAt(5);
			speedLabel1 = (GTextField)GetChildAt(8);
			// Child 9 must be an OrderCellTimeNode instance, or this cast throws.
			timeLabelNode = (OrderCellTimeNode)GetChildAt(9);
		}
	}
}
