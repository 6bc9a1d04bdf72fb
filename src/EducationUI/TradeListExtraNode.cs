/*
 * Typed FairyGUI binding exposing one controller and one graph child.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	public class TradeListExtraNode : GComponent
	{
		public Controller status;

		public GGraph tempNode;

		public const string URL = "ui://i5c3g3lsv7mx58";

		public TradeListExtraNode()
		{
		}

		public static TradeListExtraNode CreateInstance()
		{
			return (TradeListExtraNode)UIPackage.CreateObject("EducationUI", "TradeListExtraNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			status = GetControllerAt(0);
			// Both bindings use index 0, one among the controllers and one among the children.
			tempNode = (GGraph)GetChildAt(0);
		}
	}
}
