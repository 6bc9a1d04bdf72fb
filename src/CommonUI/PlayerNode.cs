/*
 * Binds a player profile panel's controllers and children to fields for other code to fill. It
 * includes rank, cup, league, avatar, name, level, a list, alliance details and action buttons.
 * The class sets no text, wires no events and holds no state of its own. `ConstructFromResource`
 * and `Dispose` only call the base methods.
 */
namespace CommonUI {
	using FairyGUI;
	using FairyGUI.Utils;
	
	public partial class PlayerNode : GComponent {
		public Controller rankStatus;
		public Controller status;
		public Controller allianceStatus;
		public CommonAlertNode background;
		public FairyGUI.GTextField profileLabel;
		public CupNode cupNode;
		public LeagueIconNode leagueNode;
		public FairyGUI.GLoader rank;
		public FairyGUI.GButton closeButton;
		public AvatarNode avatarNode;
		public CommonNameNode nameNode;
		public FairyGUI.GTextField lvLabel;
		public FairyGUI.GTextField cowboysInfoLabel;
		public FairyGUI.GList list;
		public FairyGUI.GButton addButton;
		public FairyGUI.GTextField rankLabel;
		public FairyGUI.GButton visitBtn;
		public FairyGUI.GLoader allianceIcon;
		public FairyGUI.GRichTextField allianceName;
		public FairyGUI.GTextField jobLabel;
		public FairyGUI.GButton allianceBtn;
		public FairyGUI.GButton kickBtn;
		public FairyGUI.GButton promoteBtn;
		public FairyGUI.GButton demoteBtn;
		public const string URL = "ui://qplaitbvw35hta9v";
		
		public override void ConstructFromResource() {
			base.ConstructFromResource();
		}
		
		public override void Dispose() {
			base.Dispose();
		}
		
		public static PlayerNode CreateInstance() {
			return ((PlayerNode)(UIPackage.CreateObject("CommonUI", "PlayerNode")));
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			// There are three controllers, taken by index: rank state, general state and alliance
			// state, in that order.
			this.rankStatus = this.GetControllerAt(0);
			this.status = this.GetControllerAt(1);
			this.allianceStatus = this.GetControllerAt(2);
			// Fields are bound by fixed child index, so adding or reordering children in the
			// package breaks these casts.
			this.background = ((CommonAlertNode)(this.GetChildAt(0)));
			// Children 1 to 6, 18 and 24 are not bound to fields; they can only be reached through
			// the component's child list.
			this.profileLabel = ((FairyGUI.GTextField)(this.GetChildAt(7)));
			this.cupNode = ((CupNode)(this.GetChildAt(8)));
			this.leagueNode = ((LeagueIconNode)(this.GetChildAt(9)));
			this.rank = ((FairyGUI.GLoader)(this.GetChildAt(10)));
			this.closeButton = ((FairyGUI.GButton)(this.GetChildAt(11)));
			this.avatarNode = ((AvatarNode)(this.GetChildAt(12)));
			this.nameNode = ((CommonNameNode)(this.GetChildAt(13)));
			this.lvLabel = ((FairyGUI.GTextField)(this.GetChildAt(14)));
			this.cowboysInfoLabel = ((FairyGUI.GTextField)(this.GetChildAt(15)));
			// The list is bound here, but no item renderer is set in this class.
			this.list = ((FairyGUI.GList)(this.GetChildAt(16)));
			this.addButton = ((FairyGUI.GButton)(this.GetChildAt(17)));
			this.rankLabel = ((FairyGUI.GTextField)(this.GetChildAt(19)));
			this.visitBtn = ((FairyGUI.GButton)(this.GetChildAt(20)));
			this.allianceIcon = ((FairyGUI.GLoader)(this.GetChildAt(21)));
			this.allianceName = ((FairyGUI.GRichTextField)(this.GetChildAt(22)));
			this.jobLabel = ((FairyGUI.GTextField)(this.GetChildAt(23)));
			this.allianceBtn = ((FairyGUI.GButton)(this.GetChildAt(25)));
			this.kickBtn = ((FairyGUI.GButton)(this.GetChildAt(26)));
			this.promoteBtn = ((FairyGUI.GButton)(this.GetChildAt(27)));
			this.demoteBtn = ((FairyGUI.GButton)(this.GetChildAt(28)));
		}
	}
}
