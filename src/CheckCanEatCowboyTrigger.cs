/*
 * Runs its check when a PVE stage is touched during the guide. CheckTrigger requires the education
 * node, at least the configured number of foremen not in a team, and the current PVE stage
 * matching the configured stage id. After those, the result is whether the "bag" system is
 * unlocked.
 */
using DataLib;
using GameLib.NotificationCenter;

public class CheckCanEatCowboyTrigger : GuideTrigger
{
    private const string CheckCanEatCowboyTriggerKey = "CheckCanEatCowboyTrigger";
	public CheckCanEatCowboyTrigger()
	{
		NotificationCenter.Default.Register ("GuideTouchPveStageStepNotification", CheckCanEatCowboyTriggerKey, new NotificationDelegate (TouchPveStageEvent));
	}

	void TouchPveStageEvent(NotificationMessage msg)
	{
		CheckCanOperation();
	}

    protected override void ClearNotification()
    {
        NotificationCenter.Default.RemoveRegister("GuideTouchPveStageStepNotification", CheckCanEatCowboyTriggerKey, new NotificationDelegate(TouchPveStageEvent));
    }

    protected override void CheckTrigger()
    {
        this.Triggered = false;
        if (EducationUI.EducationNode.educationNode == null)
        {
            return;
        }

        int idleCowboyCount = this.GuideConfig.Trigger.IdleCowboyCount;
        // Example: with IdleCowboyCount 2 and one foreman outside a team, 1 < 2 returns early; two
        // or more idle foremen pass.
        if (DataHandler<ForemanDataHandler>.Instance.getNotInTeamForemans().Count < idleCowboyCount)
        {
            return;
        }

        int stageId = this.GuideConfig.Trigger.StageId;
        if (DataHandler<PveDataHandler>.Instance.getCurrentStageData().StageId != stageId)
        {
            return;
        }
        // Only reached when every earlier condition passed, so the result equals the unlock state
        // of "bag".
        Triggered = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("bag");
    }
}
