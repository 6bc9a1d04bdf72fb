/*
 * A GButton subclass for the InviteFriendsUI claim button that exposes a status controller and a
 * background loader.
 */
namespace InviteFriendsUI
{
	using FairyGUI;
	
	public class InviteClaimBtn : GButton
	{
		public Controller status;
		public GLoader bg;
		public const string URL = "ui://s3qlub9ubce44";
		
		public InviteClaimBtn () : base()
		{
		}
		
		public static InviteClaimBtn CreateInstance()
		{
			return (InviteClaimBtn)UIPackage.CreateObject("InviteFriendsUI", "InviteClaimBtn");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			// The controller at index 0 stays unbound, and status is the one at index 1, so the
			// button needs at least two controllers.
			this.status = this.GetControllerAt(1);
			this.bg = (GLoader)(this.GetChildAt(0));
		}
	}
}
