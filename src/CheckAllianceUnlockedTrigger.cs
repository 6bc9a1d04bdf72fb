/*
 * Reacts the same way to three notifications (system unlock, home check and education tab change)
 * by calling CheckCanOperation. CheckTrigger reports true only when the education node exists, no
 * popup is on top, and both the "matesTab" and "alliance" systems are unlocked. It sets Triggered
 * to false first, so each early return leaves it false.
 */
using GameLib.NotificationCenter;
using DataLib;

/// <summary>
/// 检查是否已经解锁同胞，并且是否已经解锁同盟
/// </summary>
public class CheckAllianceUnlockedTrigger : GuideTrigger
{
    private const string CheckAllianceUnlockedTriggerKey = "CheckAllianceUnlockedTrigger";
	public CheckAllianceUnlockedTrigger()
	{
		NotificationCenter.Default.Register ("GuideUnlockSystemNotification", CheckAllianceUnlockedTriggerKey, new NotificationDelegate (OnHideEvent));
		NotificationCenter.Default.Register ("BackHomeGuideCheckNotification", CheckAllianceUnlockedTriggerKey, new NotificationDelegate (OnHideEvent));
		NotificationCenter.Default.Register ("EducationTabChangeNotification", CheckAllianceUnlockedTriggerKey, new NotificationDelegate (OnHideEvent));
	}

	/// <summary>
	/// Shared handler for all three notifications; the message content is not read.
	/// </summary>
	void OnHideEvent(NotificationMessage msg)
	{
		CheckCanOperation ();
	}

    /// <summary>
    /// Must remove the same three names with the same key as the constructor, or a handler stays
    /// registered.
    /// </summary>
    protected override void ClearNotification()
    {
		NotificationCenter.Default.RemoveRegister ("GuideUnlockSystemNotification", CheckAllianceUnlockedTriggerKey, new NotificationDelegate (OnHideEvent));
		NotificationCenter.Default.RemoveRegister ("BackHomeGuideCheckNotification", CheckAllianceUnlockedTriggerKey, new NotificationDelegate (OnHideEvent));
		NotificationCenter.Default.RemoveRegister ("EducationTabChangeNotification", CheckAllianceUnlockedTriggerKey, new NotificationDelegate (OnHideEvent));
    }

    protected override void CheckTrigger()
	{
		this.Triggered = false;
		if (EducationUI.EducationNode.educationNode == null)
		{
			return;
		}

		var mWindow = SingletonData<PopupManager>.Instance.GetTopWindow ();
		if (mWindow != null) 
		{
			return;
		}

		// "alliance" is only consulted once "matesTab" is unlocked; with mates locked the result
		// is false whatever the alliance state is.
		bool isUnlockMates = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("matesTab");
		if (!isUnlockMates) 
		{
			return;
		}

		bool isUnlockAlliance = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("alliance");


		// Reaching here means mates is unlocked, so the outcome rests on the alliance unlock
		// alone.
		this.Triggered = isUnlockAlliance;
	}
}
