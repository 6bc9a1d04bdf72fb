/*
 * Binds the LeagueUI reward dialog to typed fields: a background controller, background label and
 * loader, reward background, an icon, a reward list, four text fields and an OK button. Every
 * child from index 0 to 9 is bound in order.
 */
namespace LeagueUI
{
	using FairyGUI;
	
	public class LeagueGetRewardMainNode : GComponent
	{
		public Controller bgStatus;
		public GLabel bgNode;
		public GLoader bg;
		public GImage rewardBg;
		public GLabel iconNode;
		public GList rewardList;
		public GTextField rewardLabel;
		public GTextField titleLabel2;
		public GTextField leagueName;
		public GTextField tipsLabel;
		public GButton okBtn;
		public const string URL = "ui://085xc59tz4cjc";
		
		public LeagueGetRewardMainNode () : base()
		{
		}
		
		public static LeagueGetRewardMainNode CreateInstance()
		{
			return (LeagueGetRewardMainNode)UIPackage.CreateObject("LeagueUI", "LeagueGetRewardMainNode");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			// bgStatus is the only controller bound here, taken from controller index 0.
			this.bgStatus = this.GetControllerAt(0);
			// The indexes are contiguous from 0 to 9, so inserting a child anywhere in the package
			// shifts every later binding.
			this.bgNode = (GLabel)(this.GetChildAt(0));
			this.bg = (GLoader)(this.GetChildAt(1));
			this.rewardBg = (GImage)(this.GetChildAt(2));
			this.iconNode = (GLabel)(this.GetChildAt(3));
			this.rewardList = (GList)(this.GetChildAt(4));
			this.rewardLabel = (GTextField)(this.GetChildAt(5));
			this.titleLabel2 = (GTextField)(this.GetChildAt(6));
			this.leagueName = (GTextField)(this.GetChildAt(7));
			this.tipsLabel = (GTextField)(this.GetChildAt(8));
			this.okBtn = (GButton)(this.GetChildAt(9));
		}
	}
}
