/*
 * Binds the LeagueUI league view to typed fields: a status controller, an info node, three blocks
 * each made of a top bar, a list and a group, and an info button. Each block takes three
 * consecutive child indexes.
 */
namespace LeagueUI
{
	using FairyGUI;
	
	public class LeagueNode : GComponent
	{
		public Controller status;
		public LeagueInfoNode infoNode;
		public LeagueTopBarNode downTopBarNode;
		public GList downList;
		public GGroup downGroup;
		public LeagueTopBarNode standTopBarNode;
		public GList standList;
		public GGroup standGroup;
		public LeagueTopBarNode upTopBarNode;
		public GList upList;
		public GGroup upGroup;
		public GButton infoButton;
		public const string URL = "ui://085xc59tpg2oo";
		
		public LeagueNode () : base()
		{
		}
		
		public static LeagueNode CreateInstance()
		{
			return (LeagueNode)UIPackage.CreateObject("LeagueUI", "LeagueNode");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			// The status controller comes from the controller list, which is separate from the
			// children.
			this.status = this.GetControllerAt(0);
			this.infoNode = (LeagueInfoNode)(this.GetChildAt(0));
			// The blocks run down, stand and up at children 1 to 3, 4 to 6 and 7 to 9. The
			// LeagueTopBarNode and LeagueInfoNode casts need LeagueUIBinder.BindAll to have run
			// first.
			this.downTopBarNode = (LeagueTopBarNode)(this.GetChildAt(1));
			this.downList = (GList)(this.GetChildAt(2));
			this.downGroup = (GGroup)(this.GetChildAt(3));
			this.standTopBarNode = (LeagueTopBarNode)(this.GetChildAt(4));
			this.standList = (GList)(this.GetChildAt(5));
			this.standGroup = (GGroup)(this.GetChildAt(6));
			this.upTopBarNode = (LeagueTopBarNode)(this.GetChildAt(7));
			this.upList = (GList)(this.GetChildAt(8));
			this.upGroup = (GGroup)(this.GetChildAt(9));
			// Child 10 is skipped, so the info button sits at index 11.
			this.infoButton = (GButton)(this.GetChildAt(11));
		}
	}
}
