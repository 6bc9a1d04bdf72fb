/// <summary>
/// 说明加急道具
/// </summary>
public class SpeedUpPropsNPCDialogueStep : NPCDialogueStep
{
    public override void StepPrepare()
    {
        base.StepPrepare();

        var mProgressNode = EducationUI.EducationNode.educationNode.tradeNode.GetProgressNode();

        // 位置锁死
        _mainList = mProgressNode.propsNode.propsList;
        // Set without animation in StepPrepare, so the list sits at x = 0 before StepProcess looks
        // up the button and locks the list.
        _mainList.scrollPane.SetPosX(0, false);
    }

    // 触发步骤
    public override void StepProcess()
    {
        base.StepProcess();

        // TargetId from the config picks the speed-up props button; when none is found no gesture
        // is set, but the list is still locked.
        int mFuseId = this.GuideConfig.Trigger.TargetId;
        var mFastSpeedUpPropsBtn = EducationUI.EducationNode.educationNode.tradeNode.GetFastSpeedUpPropsBtn(mFuseId);
        if (!ObjectConvert.isNull(mFastSpeedUpPropsBtn))
        {
            this.SetGestures(mFastSpeedUpPropsBtn.guideTouch, mFastSpeedUpPropsBtn);
        }

        this.ForbiddenTouchEffect(_mainList);
    }

    public override bool CanTouchEvent()
    {
        return false;
    }
}
