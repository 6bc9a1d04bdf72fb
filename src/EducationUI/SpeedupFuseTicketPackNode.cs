/*
 * Typed FairyGUI binding for a panel of images, three text fields and two SpeedIconBtn buttons,
 * which SpeedupFusePopupNode nests as its child 2.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	public class SpeedupFuseTicketPackNode : GComponent
	{
		public GImage bg;

		public GImage arrowNode;

		public GImage labelBackGround;

		public GTextField askLabel;

		public GTextField descLabel;

		public GTextField secDescLabel;

		public GImage speedNode;

		public SpeedIconBtn firIconBtn;

		public SpeedIconBtn secIconBtn;

		public const string URL = "ui://i5c3g3lsjxnitadio5";

		public SpeedupFuseTicketPackNode()
		{
		}

		public static SpeedupFuseTicketPackNode CreateInstance()
		{
			return (SpeedupFuseTicketPackNode)UIPackage.CreateObject("EducationUI", "SpeedupFuseTicketPackNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			// Children 0 to 8 are all bound in order, so inserting or removing any child in the
			// editor shifts every later cast.
			bg = (GImage)GetChildAt(0);
			arrowNode = (GImage)GetChildAt(1);
			labelBackGround = (GImage)GetChildAt(2);
			askLabel = (GTextField)GetChildAt(3);
			descLabel = (GTextField)GetChildAt(4);
			secDescLabel = (GTextField)GetChildAt(5);
			speedNode = (GImage)GetChildAt(6);
			firIconBtn = (SpeedIconBtn)GetChildAt(7);
			// Children 7 and 8 must be SpeedIconBtn instances, or these casts throw.
			secIconBtn = (SpeedIconBtn)GetChildAt(8);
		}
	}
}
