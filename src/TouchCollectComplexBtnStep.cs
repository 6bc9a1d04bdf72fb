/*
 * Locks the trade bar's slot list and puts the touch gesture on the slot button at index 0, which
 * serves as both gesture arguments.
 */
using FairyGUI;

public class TouchCollectComplexBtnStep : NPCGuideStep
{
	public override void StepProcess ()
	{
		base.StepProcess ();

		// 位置锁死
		var mFuseList = EducationUI.EducationNode.educationNode.subTopBar.tradeBar.slotListNode;
		_mainList = mFuseList.slotList;
		this.ForbiddenTouchEffect(_mainList);

		// 只补助第一个位置的槽
		EducationUI.FuseSlotBtn mBtn = mFuseList.GetSlotBtn(0);

		// 触发按钮
		GObject mGObject = mBtn;
		this.SetGestures(mGObject, mGObject);
	}
}
