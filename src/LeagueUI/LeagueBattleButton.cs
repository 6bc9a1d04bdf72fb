/*
 * A GButton subclass for the LeagueUI battle button that exposes its background image as bg.
 */
namespace LeagueUI
{
	using FairyGUI;
	
	public class LeagueBattleButton : GButton
	{
		public GImage bg;
		public const string URL = "ui://085xc59tp8waat";
		
		public LeagueBattleButton () : base()
		{
		}
		
		public static LeagueBattleButton CreateInstance()
		{
			return (LeagueBattleButton)UIPackage.CreateObject("LeagueUI", "LeagueBattleButton");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			// Child 0 must be an image for this cast to succeed.
			this.bg = (GImage)(this.GetChildAt(0));
		}
	}
}
