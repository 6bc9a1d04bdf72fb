using FairyGUI;

namespace VisitUI
{
	/// <summary>
	/// The visited player's screen: the content node shows the player and the mines, the add button
	/// sends a friend request, and the status controller shows "invite", "invited" or "friend".
	/// </summary>
	public class VisitNode : GComponent
	{
		public Controller status;
		public GLabel bg;
		public GButton closeButton;
		public VisitContentNode visitContentNode;
		public GButton addBtn;
		// The item id is made up within the package id (a7hat09k); no file gives it.
		public const string URL = "ui://a7hat09kvsnd0";

		public static VisitNode CreateInstance ()
		{
			return (VisitNode)UIPackage.CreateObject("VisitUI", "VisitNode");
		}

		/// <summary>
		/// The content node must be registered as VisitContentNode before this node is created, or
		/// the cast fails.
		/// </summary>
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			status = GetControllerAt(0);
			bg = (GLabel)GetChildAt(0);
			closeButton = (GButton)GetChildAt(1);
			visitContentNode = (VisitContentNode)GetChildAt(2);
			addBtn = (GButton)GetChildAt(3);
		}
	}
}
