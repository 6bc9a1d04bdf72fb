/*
 * Binds the LeagueUI defense log popup to typed fields: a status controller, backgrounds, a close
 * button, a list and a group. All are set only in ConstructFromXML.
 */
namespace LeagueUI
{
	using FairyGUI;
	
	public class LeagueDefenseLogNode : GComponent
	{
		public Controller status;
		public GLabel background;
		public GImage listBg;
		public GButton closeButton;
		public GList list;
		public GGroup defenseLogGroup;
		public const string URL = "ui://085xc59tz4cjb";
		
		public LeagueDefenseLogNode () : base()
		{
		}
		
		public static LeagueDefenseLogNode CreateInstance()
		{
			return (LeagueDefenseLogNode)UIPackage.CreateObject("LeagueUI", "LeagueDefenseLogNode");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			// Controller index 0 is counted separately from child indexes.
			this.status = this.GetControllerAt(0);
			this.background = (GLabel)(this.GetChildAt(0));
			this.listBg = (GImage)(this.GetChildAt(1));
			this.closeButton = (GButton)(this.GetChildAt(2));
			this.list = (GList)(this.GetChildAt(3));
			// Child 4 is left unbound, so the group is read at index 5.
			this.defenseLogGroup = (GGroup)(this.GetChildAt(5));
		}
	}
}
