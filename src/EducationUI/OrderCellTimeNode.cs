/*
 * Typed FairyGUI binding for the time node that OrderCellSpeedLabel nests as its child 9, exposing
 * a title text field.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	public class OrderCellTimeNode : GComponent
	{
		public GTextField titleLabel;

		public const string URL = "ui://i5c3g3lsu694tadiu0";

		public OrderCellTimeNode()
		{
		}

		public static OrderCellTimeNode CreateInstance()
		{
			return (OrderCellTimeNode)UIPackage.CreateObject("EducationUI", "OrderCellTimeNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			// Children 0 and 1 are left unbound, and child 2 must be a text field or the cast
			// throws.
			titleLabel = (GTextField)GetChildAt(2);
		}
	}
}
