/*
 * Binds the InviteRewardUI panel to typed fields: a status controller, background, close button,
 * image, description, action button, an object label and a count label. All are assigned in
 * ConstructFromXML after base construction.
 */
namespace InviteRewardUI
{
	using FairyGUI;
	
	public class InviteRewardNode : GComponent
	{
		public Controller status;
		public GLabel background;
		public GButton closeButton;
		public GImage showImage;
		public GTextField descLabel;
		public GButton operateBtn;
		public GLabel objectNode;
		public GTextField countNode;
		public const string URL = "ui://8cprkakxrgod0";
		
		public InviteRewardNode () : base()
		{
		}
		
		public static InviteRewardNode CreateInstance()
		{
			return (InviteRewardNode)UIPackage.CreateObject("InviteRewardUI", "InviteRewardNode");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			// The status controller is read from the separate controller list at index 0.
			this.status = this.GetControllerAt(0);
			this.background = (GLabel)(this.GetChildAt(0));
			this.closeButton = (GButton)(this.GetChildAt(1));
			this.showImage = (GImage)(this.GetChildAt(2));
			// Child 3 is skipped, so the fields from here on keep their package indexes, not
			// consecutive ones.
			this.descLabel = (GTextField)(this.GetChildAt(4));
			this.operateBtn = (GButton)(this.GetChildAt(5));
			this.objectNode = (GLabel)(this.GetChildAt(6));
			this.countNode = (GTextField)(this.GetChildAt(7));
		}
	}
}
