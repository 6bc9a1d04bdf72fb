/*
 * Binds the InviteFriendsUI popup to typed fields: background, title, close button, top and bottom
 * sections, a reward list and a confirm component. The fields are set in ConstructFromXML in the
 * package's child order.
 */
namespace InviteFriendsUI
{
	using FairyGUI;
	
	public class InviteNode : GComponent
	{
		public GGraph bg;
		public GLabel popupTitle;
		public GButton closeButton;
		public InviteTopNode topNode;
		public GList rewardList;
		public InviteDownNode downNode;
		public GComponent confirmNode;
		public const string URL = "ui://s3qlub9ubce42";
		
		public InviteNode () : base()
		{
		}
		
		public static InviteNode CreateInstance()
		{
			return (InviteNode)UIPackage.CreateObject("InviteFriendsUI", "InviteNode");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			this.bg = (GGraph)(this.GetChildAt(0));
			this.popupTitle = (GLabel)(this.GetChildAt(1));
			this.closeButton = (GButton)(this.GetChildAt(2));
			// Both this cast and the InviteDownNode cast need InviteFriendsUIBinder.BindAll to
			// have run first. Otherwise the children are created as plain components and the cast
			// throws.
			this.topNode = (InviteTopNode)(this.GetChildAt(3));
			this.rewardList = (GList)(this.GetChildAt(4));
			this.downNode = (InviteDownNode)(this.GetChildAt(5));
			this.confirmNode = (GComponent)(this.GetChildAt(6));
		}
	}
}
