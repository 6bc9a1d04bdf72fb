/*
 * Exposes the badge image and the medal count text of a LeagueUI badge component. Both are set in
 * ConstructFromXML.
 */
namespace LeagueUI
{
	using FairyGUI;
	
	public class LeagueBadgeNode : GComponent
	{
		public GImage badgeIcon;
		public GTextField medalsCountLabel;
		public const string URL = "ui://085xc59tpg2on";
		
		public LeagueBadgeNode () : base()
		{
		}
		
		public static LeagueBadgeNode CreateInstance()
		{
			return (LeagueBadgeNode)UIPackage.CreateObject("LeagueUI", "LeagueBadgeNode");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			// Indexes 0 and 1 must keep this order. Swapping them in the package would make both
			// casts throw.
			this.badgeIcon = (GImage)(this.GetChildAt(0));
			this.medalsCountLabel = (GTextField)(this.GetChildAt(1));
		}
	}
}
