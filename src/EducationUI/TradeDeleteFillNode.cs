/*
 * Typed FairyGUI binding exposing the component's first child as a graph.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	public class TradeDeleteFillNode : GComponent
	{
		public GGraph node;

		public const string URL = "ui://i5c3g3lsj1c9tadisb";

		public TradeDeleteFillNode()
		{
		}

		public static TradeDeleteFillNode CreateInstance()
		{
			return (TradeDeleteFillNode)UIPackage.CreateObject("EducationUI", "TradeDeleteFillNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			// Runs after the base builds the children, and child 0 must be a graph or the cast
			// throws.
			node = (GGraph)GetChildAt(0);
		}
	}
}
