/*
 * Binds the LeagueUI main window to typed fields: background, title, close and record buttons, and
 * an embedded LeagueNode. They are set in ConstructFromXML.
 */
namespace LeagueUI
{
	using FairyGUI;
	
	public class LeagueMainNode : GComponent
	{
		public GGraph bg;
		public GLabel titleBg;
		public GButton closeButton;
		public GButton recordButton;
		public LeagueNode leagueNode;
		public const string URL = "ui://085xc59tpg2oe";
		
		public LeagueMainNode () : base()
		{
		}
		
		public static LeagueMainNode CreateInstance()
		{
			return (LeagueMainNode)UIPackage.CreateObject("LeagueUI", "LeagueMainNode");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			this.bg = (GGraph)(this.GetChildAt(0));
			this.titleBg = (GLabel)(this.GetChildAt(1));
			this.closeButton = (GButton)(this.GetChildAt(2));
			this.recordButton = (GButton)(this.GetChildAt(3));
			// This cast works only if LeagueNode's URL was registered before the window was built.
			this.leagueNode = (LeagueNode)(this.GetChildAt(4));
		}
	}
}
