/// <summary>
/// Base class for guide conditions: a subclass registers for notifications, calls CheckCanOperation
/// from its handlers and overrides CheckTrigger to set Triggered. Init binds the trigger to a guide
/// id, and ClearGuideData tears it down, after which the gates in CheckCanOperation return at once.
/// </summary>
public class GuideTrigger
{
    public bool Triggered;
    public int Id;

    protected bool _isDestroyed;

    public GuideTrigger()
    {
    }


    /// <summary>
    /// Looked up by Id from the guide handler on every access, so it reflects whatever config the
    /// handler holds for that id at the time.
    /// </summary>
    public GuideConfig GuideConfig
    {
        get
        {
            return DataHandler<GuideDataHandler>.Instance.GetGuideConfig(Id);
        }
    }


    public void Init(GuideConfig guideData)
    {
        Id = guideData.Id;
        ResetTrigger();
    }

    public virtual void ResetTrigger()
    {
        Triggered = false;
    }

    public virtual void ClearUserData()
    {
    }

    /// <summary>
    /// 解除锁定条件是否已经满足
    /// </summary>
    /// <returns>如果条件满足，返回true</returns>
    public virtual bool GuideTriggered()
    {
        CheckTrigger();
        return Triggered;
    }

    /// <summary>
    /// Evaluates and reports only while the trigger is alive and bound, guides are allowed
    /// globally, no guide is running and the guide data exists and is incomplete; the handler then
    /// receives the guide data through CheckGuideTrigger.
    /// </summary>
    public virtual void CheckCanOperation()
    {
        if (_isDestroyed)
            return;
        if (Id == 0)
            return;
        if (GlobalController.Instance.DontTriggerGuide)
            return;
        if (DataHandler<GuideDataHandler>.Instance.IsGuiding)
            return;
        if (GuideConfig == null)
            return;
        if (GuideConfig.GuideData == null)
            return;
        if (GuideConfig.GuideData.Complete)
            return;
        CheckTrigger();
        DataHandler<GuideDataHandler>.Instance.CheckGuideTrigger(
            GuideConfig.GuideData);
    }

    /// <summary>
    /// Same gates as CheckCanOperation except the global DontTriggerGuide flag, so it still
    /// evaluates while that flag is set.
    /// </summary>
    public virtual void CheckBattleCanOperation()
    {
        if (_isDestroyed)
            return;
        if (Id == 0)
            return;
        if (DataHandler<GuideDataHandler>.Instance.IsGuiding)
            return;
        if (GuideConfig == null)
            return;
        if (GuideConfig.GuideData == null)
            return;
        if (GuideConfig.GuideData.Complete)
            return;
        CheckTrigger();
        DataHandler<GuideDataHandler>.Instance.CheckGuideTrigger(
            GuideConfig.GuideData);
    }


    protected virtual void CheckTrigger()
    {
        // A trigger with no override always counts as met.
        Triggered = true;
    }

    public void ClearGuideData()
    {
        // Marked destroyed before unregistering so that any late call to the check methods returns
        // at once; Id 0 also fails their second gate.
        _isDestroyed = true;
        ClearNotification();
        Id = 0;
    }

    protected virtual void ClearNotification()
    {

    }
}
