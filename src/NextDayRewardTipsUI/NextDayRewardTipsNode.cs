/*
 * Types the next-day reward tips dialog. After the base class builds the component, it binds the
 * first controller and eight children in display order.
 */
namespace NextDayRewardTipsUI
{
	using FairyGUI;
	using FairyGUI.Utils;

	public class NextDayRewardTipsNode : GComponent
	{
		public Controller status;
		public GGraph bg;
		public GTextField DescLabel;
		public GComponent nextRewardNode;
		public GGraph foremanGraph;
		public GComponent gradeNode;
		public GTextField miningLabel;
		public GTextField tipsLabel;
		public GButton sureBtn;
		public const string URL = "ui://8iaajlpysgre0";

		public static NextDayRewardTipsNode CreateInstance()
		{
			return (NextDayRewardTipsNode)UIPackage.CreateObject("NextDayRewardTipsUI", "NextDayRewardTipsNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			status = GetControllerAt(0);
			bg = (GGraph)GetChildAt(0);
			DescLabel = (GTextField)GetChildAt(1);
			// nextRewardNode and gradeNode are cast only to GComponent, so any component type at
			// indices 2 and 4 passes.
			nextRewardNode = (GComponent)GetChildAt(2);
			foremanGraph = (GGraph)GetChildAt(3);
			gradeNode = (GComponent)GetChildAt(4);
			miningLabel = (GTextField)GetChildAt(5);
			tipsLabel = (GTextField)GetChildAt(6);
			sureBtn = (GButton)GetChildAt(7);
		}
	}
}
