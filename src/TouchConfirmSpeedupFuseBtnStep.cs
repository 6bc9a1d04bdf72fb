/*
 * If the top window is a SpendConfirmWindow, it points the gesture at its confirm button and polls
 * every second until fuse slot 0 reaches Complete; without that window it completes at once.
 * StepComplete closes the window if it is still open and removes the timer. ClearGuideData also
 * removes it, so no tick outlives the step.
 */
using FairyGUI;
using UnityEngine;

public class TouchConfirmSpeedupFuseBtnStep : NPCGuideStep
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
        var mWindow = GetTopWindow() as SpendConfirmWindow;
        if (ObjectConvert.isNull(mWindow))
        {
            this.StepComplete();
        }
        else
        {
            var mSureBtn = mWindow.mainNode.sureBtn;
            this.SetGestures(mSureBtn, mSureBtn);
            // One-second interval with repeat 0, so timeOver keeps firing until StepComplete or
            // ClearGuideData removes it.
            Timers.inst.Add(1f, 0, this.timeOver);
            // Checks once right away, so an already finished slot completes without waiting a
            // second (and StepComplete takes the timer off again).
            timeOver();
        }
    }

    void timeOver(object param = null)
    {
        // 只补助第一个位置的槽
        var mFuseList = EducationUI.EducationNode.educationNode.subTopBar.tradeBar.slotListNode;
        // Slot 0 is read afresh on each tick, so status changes from elsewhere are seen.
        EducationUI.FuseSlotBtn mBtn = mFuseList.GetSlotBtn(0);

        if (FuseSlotStatus.Complete == mBtn.slotData.Status)
        {
            this.StepComplete();
        }
    }

    // 步骤完成
    public override void StepComplete()
    {
        var mWindow = GetTopWindow() as SpendConfirmWindow;
        // Closes the confirm window only if it is still the top window when the step completes.
        if (!ObjectConvert.isNull(mWindow))
        {
            mWindow.CloseBtnEvent();
        }

        Timers.inst.Remove(this.timeOver);
        base.StepComplete();
    }

}
