/*
 * Works only while fuse slot 0 is Fusing: it puts the gesture on the slot's complex icon, locks
 * the slot list and starts a repeating one-second timer that completes the step once the slot is
 * Complete. Any other status ends the step. StepComplete and ClearGuideData both remove the timer.
 */
using FairyGUI;

public class TouchFuseCellNodeStep : NPCGuideStep
{
    // 清除
    public override void ClearGuideData()
    {
        Timers.inst.Remove(this.timeOver);
        base.ClearGuideData();
    }

    // 触发步骤
    public override void StepProcess()
    {
        base.StepProcess();

        // 位置锁死
        var mFuseList = EducationUI.EducationNode.educationNode.subTopBar.tradeBar.slotListNode;

        // 只补助第一个位置的槽
        EducationUI.FuseSlotBtn mBtn = mFuseList.GetSlotBtn(0);

        // 中间状态才执行
        if (FuseSlotStatus.Fusing != mBtn.slotData.Status)
        {
            this.StepEnd();
            return;
        }

        // 触发按钮
        this.SetGestures(mBtn.complexIcon, mBtn);

        _mainList = mFuseList.slotList;
        // Locking happens only after the status check, so an ended step leaves the list untouched.
        this.ForbiddenTouchEffect(_mainList);

        // 开始倒计时
        Timers.inst.Add(1f, 0, this.timeOver);
    }

    void timeOver(object param = null)
    {
        // 只补助第一个位置的槽
        var mFuseList = EducationUI.EducationNode.educationNode.subTopBar.tradeBar.slotListNode;
        EducationUI.FuseSlotBtn mBtn = mFuseList.GetSlotBtn(0);

        // No check runs when the timer starts, so completion is noticed at the earliest one second
        // after StepProcess.
        if (FuseSlotStatus.Complete == mBtn.slotData.Status)
        {
            this.StepComplete();
        }
    }

    // 步骤完成
    public override void StepComplete()
    {
        Timers.inst.Remove(this.timeOver);
        base.StepComplete();
    }
}
