/*
 * Gives typed access to the LevelUpUI reward content panel. ConstructFromXML runs after the base
 * class has built the component. It then stores the first controller, fourteen children by
 * display-list index and the first transition in public fields, which callers use to fill the
 * panel.
 */
namespace LevelUpUI
{
	using FairyGUI;
	using FairyGUI.Utils;

	public class LevelUpRewardContentNode : GComponent
	{
		public Controller hadUnlockStatus;
		public GImage background;
		public GImage medalIcon;
		public GTextField titleLabel;
		public GTextField levelLabel;
		public GImage medalIcon2;
		public GButton okBtn;
		public GImage rewardSectionBg;
		public GImage unlockSectionBg;
		public GTextField rewardSectionTitleLabel;
		public GTextField unlockSectionTitleLabel;
		public GImage medalIcon3;
		public GList unlockList;
		public GList rewardList;
		public GGraph saGraph;
		public Transition colorAniamtion;
		public const string URL = "ui://1bqp08kbn64ja2";

		public static LevelUpRewardContentNode CreateInstance()
		{
			// The cast holds only if LevelUpUIBinder.BindAll has registered this class for URL
			// beforehand; otherwise CreateObject builds a plain GComponent and the cast throws
			// InvalidCastException.
			return (LevelUpRewardContentNode)UIPackage.CreateObject("LevelUpUI", "LevelUpRewardContentNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Every index below must match the item's child order in the package, or a cast
			// throws.
			hadUnlockStatus = GetControllerAt(0);
			background = (GImage)GetChildAt(0);
			medalIcon = (GImage)GetChildAt(1);
			titleLabel = (GTextField)GetChildAt(2);
			levelLabel = (GTextField)GetChildAt(3);
			medalIcon2 = (GImage)GetChildAt(4);
			okBtn = (GButton)GetChildAt(5);
			rewardSectionBg = (GImage)GetChildAt(6);
			unlockSectionBg = (GImage)GetChildAt(7);
			rewardSectionTitleLabel = (GTextField)GetChildAt(8);
			unlockSectionTitleLabel = (GTextField)GetChildAt(9);
			medalIcon3 = (GImage)GetChildAt(10);
			unlockList = (GList)GetChildAt(11);
			rewardList = (GList)GetChildAt(12);
			saGraph = (GGraph)GetChildAt(13);
			colorAniamtion = GetTransitionAt(0);
		}
	}
}
