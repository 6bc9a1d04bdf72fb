/*
 * Binds the ForemanEduUpNode package item: two controllers, six children and one transition are
 * looked up by position once the base component is built.
 */
namespace EducationUI
{
	using FairyGUI;
	using FairyGUI.Utils;
	
	public class ForemanEduUpNode : GComponent
	{
		public Controller upgradeBtnStatus;
		public Controller starStatus;
		public GImage levelBg;
		public GImage gradeBg;
		public GButton upgradeBtn;
		public GTextField levelLabel;
		public GTextField levelValueLabel;
		public GComponent gradeNode;
		public Transition levelUpAni;

		public const string URL = "ui://i5c3g3lsg1jjadinh";

		public ForemanEduUpNode()
		{
		}

		public static ForemanEduUpNode CreateInstance()
		{
			return (ForemanEduUpNode)UIPackage.CreateObject("EducationUI", "ForemanEduUpNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Controllers, children and transitions each have their own index sequence, so
			// controller 0 and child 0 are unrelated entries.
			upgradeBtnStatus = GetControllerAt(0);
			starStatus = GetControllerAt(1);
			levelBg = (GImage)GetChildAt(0);
			gradeBg = (GImage)GetChildAt(1);
			upgradeBtn = (GButton)GetChildAt(2);
			levelLabel = (GTextField)GetChildAt(3);
			levelValueLabel = (GTextField)GetChildAt(4);
			// Kept as a plain GComponent, so callers reach its contents through the generic
			// component API.
			gradeNode = (GComponent)GetChildAt(5);
			levelUpAni = GetTransitionAt(0);
		}
	}
}
