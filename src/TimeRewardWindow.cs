/*
 * Transparent popup that plays a short reward display for a speed-up item and closes itself when
 * the display ends. OnInit follows the reward's first item to its speed-up config, then to the
 * target ore, and fills the ore icon, the rate and the effect time. The show transition replaces
 * the usual show animation. It posts a notification at its "hiddenHook" point and calls
 * CloseBtnEvent when it finishes.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using TimeRewardUI;
using GameLib.NotificationCenter;

public class TimeRewardWindow : PopupWindow<TimeRewardMainNode>
{
	private int _rewardId;
	private BaseUISource _uiSource;

	public const string WindowName = "TimeRewardMainNode";

	public TimeRewardWindow(int rewardId)
	{
		_rewardId = rewardId;
		_uiSource = new BaseUISource(true, "TimeRewardUI");
		AddUISource(_uiSource);

		BackgroundAlpha = 0f;
		CanAppQuit = false;
		ProhibitAppQuit = false;
		PackageName = "TimeRewardUI";
		ResourceName = WindowName;

	}

	public override void Dispose()
	{
		_uiSource.RemovePackage();
		base.Dispose();

	}

	protected override void OnInit()
	{
		base.OnInit();
		_mainNode.showPlay.SetHook("hiddenHook", HiddenHookEvent);

		var rewardConfig = ConfigHandler<RewardDataHandler>.Instance.GetFirstReward(_rewardId);
		var objectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(rewardConfig.Key);
		var speedConfig = DataHandler<SpeedUpPropsDataHandler>.Instance.GetCacheConfig(objectConfig.Fid);
		var oreConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig("ore", speedConfig.TargetOreId);
		_mainNode.mainNode.oreIcon.icon = oreConfig.FullShowUrl;
		_mainNode.mainNode.speedCountLabel.text = speedConfig.ShowRate.toString(null);
		var formatter = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Auto, DateTimeFormatType.Normal, 3);
		// The effect time is formatted with an automatic largest unit in the normal style.
		_mainNode.mainNode.timeLabel.text = formatter.GetFormatString(speedConfig.EffectTime);
	}

	private void HiddenHookEvent()
	{
		NotificationCenter.Default.Post("TimeRewardHiddenNotification");
	}

	protected override void DoShowAnimation()
	{
		// Skips the base show animation and goes straight to OnShown, so the transition is the
		// only entrance effect.
		OnShown();
	}

	protected override void OnShown()
	{
		base.OnShown();
		_mainNode.showPlay.Play(() =>
		{
			CloseBtnEvent();
		});
	}
}
