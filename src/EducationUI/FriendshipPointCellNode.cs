/*
 * Binds the FriendshipPointCellNode package item: one controller plus six children, of which
 * children 4 and 5 are both FriendshipPointBtn instances.
 */
namespace EducationUI
{
	using FairyGUI;
	using FairyGUI.Utils;
	
	public class FriendshipPointCellNode : GComponent
	{
		public Controller status;
		public GImage background;
		public GButton avatar;
		public GTextField levelLabel;
		public GLabel nameNode;
		public FriendshipPointBtn friendShipBtn;
		public FriendshipPointBtn sendFriendShipBtn;

		public const string URL = "ui://i5c3g3lscryjadijv";

		public FriendshipPointCellNode()
		{
		}

		public static FriendshipPointCellNode CreateInstance()
		{
			return (FriendshipPointCellNode)UIPackage.CreateObject("EducationUI", "FriendshipPointCellNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			status = GetControllerAt(0);
			background = (GImage)GetChildAt(0);
			avatar = (GButton)GetChildAt(1);
			levelLabel = (GTextField)GetChildAt(2);
			nameNode = (GLabel)GetChildAt(3);
			// Both buttons share one type, so swapping them in the layout still casts without
			// error but silently exchanges which field each one lands in.
			friendShipBtn = (FriendshipPointBtn)GetChildAt(4);
			sendFriendShipBtn = (FriendshipPointBtn)GetChildAt(5);
		}
	}
}
