/// <summary>
/// Reads the trigger's manto from cached data. Any status other than Unlocked takes the StepEnd
/// path, and Unlocked takes StepComplete.
/// </summary>
public class CheckIsEndUnlockSecondMantoGuide : NPCGuideStep
{
    public override void StepProcess()
    {
        base.StepProcess();
        int mantoId = GuideConfig.Trigger.MantoId;
        MantoData mantoData = DataHandler<MantoDataHandler>.Instance.GetCacheData(mantoId);
        if (mantoData.Status != MantoStatus.Unlocked)
        {
            StepEnd();
            return;
        }
        StepComplete();
    }
}
