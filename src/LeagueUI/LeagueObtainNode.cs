/*
 * Exposes a LeagueUI component's status controller and its medal and gold text fields. They are
 * set in ConstructFromXML.
 */
namespace LeagueUI
{
	using FairyGUI;
	
	public class LeagueObtainNode : GComponent
	{
		public Controller status;
		public GTextField medalLabel;
		public GTextField goldLabel;
		public const string URL = "ui://085xc59twdeaa3";
		
		public LeagueObtainNode () : base()
		{
		}
		
		public static LeagueObtainNode CreateInstance()
		{
			return (LeagueObtainNode)UIPackage.CreateObject("LeagueUI", "LeagueObtainNode");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			this.status = this.GetControllerAt(0);
			// Children 0, 1, 3 and 4 are unbound, so the two labels depend on indexes 2 and 5
			// staying fixed.
			this.medalLabel = (GTextField)(this.GetChildAt(2));
			this.goldLabel = (GTextField)(this.GetChildAt(5));
		}
	}
}
