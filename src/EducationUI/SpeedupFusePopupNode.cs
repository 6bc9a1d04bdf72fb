/*
 * Typed FairyGUI binding for a popup holding a mask graph, a button and a nested
 * SpeedupFuseTicketPackNode.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	public class SpeedupFusePopupNode : GComponent
	{
		public GGraph mask;

		public GButton fullBtn;

		public SpeedupFuseTicketPackNode speedupFuseTicketPaceNode;

		public const string URL = "ui://i5c3g3lsh3k0tadiov";

		public SpeedupFusePopupNode()
		{
		}

		public static SpeedupFusePopupNode CreateInstance()
		{
			return (SpeedupFusePopupNode)UIPackage.CreateObject("EducationUI", "SpeedupFusePopupNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			mask = (GGraph)GetChildAt(0);
			fullBtn = (GButton)GetChildAt(1);
			// Children 0 to 2 are bound in order, and child 2 must be a SpeedupFuseTicketPackNode
			// instance, or the cast throws.
			speedupFuseTicketPaceNode = (SpeedupFuseTicketPackNode)GetChildAt(2);
		}
	}
}
