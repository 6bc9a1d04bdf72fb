/*
 * Fires on the use-skill guide notification and routes through CheckBattleCanOperation instead of
 * CheckCanOperation. CheckTrigger is true only when the top popup is a Battle.BattleWindow.
 */
using GameLib.NotificationCenter;

/// <summary>
/// 只检查战斗里使用技能
/// </summary>
public class CheckBattleUseSkillTrigger : GuideTrigger
{
    private const string CheckBattleUseSkillTriggerKey = "CheckBattleUseSkillTrigger";
	public CheckBattleUseSkillTrigger()
	{
		NotificationCenter.Default.Register ("GuideCheckTriggerUseSkillNotification", CheckBattleUseSkillTriggerKey, new NotificationDelegate (triggrtEvent));
	}

	void triggrtEvent(NotificationMessage msg)
	{
		CheckBattleCanOperation();
	}

    protected override void ClearNotification()
    {
		NotificationCenter.Default.RemoveRegister ("GuideCheckTriggerUseSkillNotification", CheckBattleUseSkillTriggerKey, new NotificationDelegate (triggrtEvent));
    }

    protected override void CheckTrigger()
	{
		this.Triggered = false;

		// The as-cast yields null both when no window is open and when the top window is some
		// other type, so either case leaves Triggered false.
		var mWindow = SingletonData<PopupManager>.Instance.GetTopWindow () as Battle.BattleWindow;
		if (mWindow == null) 
		{
			return;
		}

		this.Triggered = true;
	}
}
