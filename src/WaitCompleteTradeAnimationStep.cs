/// <summary>
/// 只有完成特勤后才触发解锁
/// </summary>
public class WaitCompleteTradeAnimationStep : NPCGuideStep
{
    public override void StepPrepare()
    {
        base.StepPrepare();
        // Defaults to false when the key is absent, in which case the step completes straight away
        // in StepPrepare.
        var mCompleteTrade = DictionaryConvert.boolValue(this.GuideConfig.ExtraData, "triggerByCompleteTrade", false);
        if (!mCompleteTrade)
        {
            this.StepComplete();
        }
    }
}
