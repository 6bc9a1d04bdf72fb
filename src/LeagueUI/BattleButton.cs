/*
 * Wraps a LeagueUI component that holds a status controller and an inner button. Both are set
 * during ConstructFromXML.
 */
namespace LeagueUI
{
	using FairyGUI;
	
	public class BattleButton : GComponent
	{
		public Controller status;
		public GButton battleButton;
		public const string URL = "ui://085xc59trvgus";
		
		public BattleButton () : base()
		{
		}
		
		public static BattleButton CreateInstance()
		{
			return (BattleButton)UIPackage.CreateObject("LeagueUI", "BattleButton");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			this.status = this.GetControllerAt(0);
			// The field is a GButton child inside this component, because the component itself
			// derives from GComponent and not from GButton.
			this.battleButton = (GButton)(this.GetChildAt(0));
		}
	}
}
