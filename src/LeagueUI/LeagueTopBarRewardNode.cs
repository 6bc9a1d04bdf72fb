/*
 * Binds a LeagueUI top bar reward component: a background image, a text field named lable and a
 * list.
 */
namespace LeagueUI
{
	using FairyGUI;
	
	public class LeagueTopBarRewardNode : GComponent
	{
		public GImage bg;
		public GTextField lable;
		public GList list;
		public const string URL = "ui://085xc59tpg2oh";
		
		public LeagueTopBarRewardNode () : base()
		{
		}
		
		public static LeagueTopBarRewardNode CreateInstance()
		{
			return (LeagueTopBarRewardNode)UIPackage.CreateObject("LeagueUI", "LeagueTopBarRewardNode");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			this.bg = (GImage)(this.GetChildAt(0));
			// The field keeps the name lable, so any code that refers to it must use that exact
			// spelling.
			this.lable = (GTextField)(this.GetChildAt(1));
			this.list = (GList)(this.GetChildAt(2));
		}
	}
}
