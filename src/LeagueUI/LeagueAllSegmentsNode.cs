/*
 * Binds the LeagueUI all-segments popup to typed fields: a background graph, a title label, a
 * close button and a list. Each is read by its child index once base construction has run.
 */
namespace LeagueUI
{
	using FairyGUI;
	
	public class LeagueAllSegmentsNode : GComponent
	{
		public GGraph bg;
		public GLabel titleBg;
		public GButton closeButton;
		public GList list;
		public const string URL = "ui://085xc59teocd9w";
		
		public LeagueAllSegmentsNode () : base()
		{
		}
		
		public static LeagueAllSegmentsNode CreateInstance()
		{
			return (LeagueAllSegmentsNode)UIPackage.CreateObject("LeagueUI", "LeagueAllSegmentsNode");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			this.bg = (GGraph)(this.GetChildAt(0));
			this.titleBg = (GLabel)(this.GetChildAt(1));
			this.closeButton = (GButton)(this.GetChildAt(2));
			// The list must stay at child index 3, or this cast fails or binds the wrong object.
			this.list = (GList)(this.GetChildAt(3));
		}
	}
}
