/*
 * Binds the LeagueUI congratulation dialog to typed fields: backgrounds, info text, an OK button,
 * a league icon, an arrow group, and reward background, list and texts. They are filled in
 * ConstructFromXML after the base call creates the children.
 */
namespace LeagueUI
{
	using FairyGUI;
	
	public class LeagueCongratulationNode : GComponent
	{
		public GLabel bgNode;
		public GLoader bg;
		public GTextField infoLabel;
		public GButton okBtn;
		public GLabel leagueIcon;
		public GGroup arrow;
		public GImage rewardBg;
		public GList rewardList;
		public GTextField rewardLabel;
		public GTextField tipsLabel;
		public const string URL = "ui://085xc59tz4cjd";
		
		public LeagueCongratulationNode () : base()
		{
		}
		
		public static LeagueCongratulationNode CreateInstance()
		{
			return (LeagueCongratulationNode)UIPackage.CreateObject("LeagueUI", "LeagueCongratulationNode");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			this.bgNode = (GLabel)(this.GetChildAt(0));
			this.bg = (GLoader)(this.GetChildAt(1));
			this.infoLabel = (GTextField)(this.GetChildAt(2));
			this.okBtn = (GButton)(this.GetChildAt(3));
			this.leagueIcon = (GLabel)(this.GetChildAt(4));
			// Children 5 and 6 are not bound. The arrow group and every later field rely on that
			// gap staying the same.
			this.arrow = (GGroup)(this.GetChildAt(7));
			this.rewardBg = (GImage)(this.GetChildAt(8));
			this.rewardList = (GList)(this.GetChildAt(9));
			this.rewardLabel = (GTextField)(this.GetChildAt(10));
			this.tipsLabel = (GTextField)(this.GetChildAt(11));
		}
	}
}
