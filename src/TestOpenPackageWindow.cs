/*
 * Debug popup that plays the opening of a cowboy package for one foreman and then reveals the
 * cowboy. The constructor picks package 2 or 1 from the foreman's default grade, and that choice
 * sets the "senior" or "junior" page, the sound and the opening animation. ShowInfo is a two-step
 * gate. The first call, from OnInit, only sets isOpenable. The second call, when the open
 * animation raises "openEnd", switches to the "open" page and plays the end animation, and a timer
 * then starts the opened transition and lifts the quit block. Opening also lowers the music for
 * the length of a chest sound, and a timer restores it.
 */
using UnityEngine;
using FairyGUI;
using System.Collections.Generic;
using Spine.Unity;
using GameLib.NotificationCenter;
using TestUI;

public class TestOpenPackageWindow : PopupWindow<TestOpenPackageNode>
{
	private int _cowboyPackageId;
	private ForemanConfig _foremanConfigData;
	private SkeletonAnimation _openAniSa;
	private SkeletonAnimation _cowboyEffectSa;
	private SkeletonAnimation _starEffectSa;
	private SkeletonAnimation _cowbowAniSa;
	private bool isOpenable;

	public TestOpenPackageWindow(int foremanId)
	{
		_foremanConfigData = DataHandler<ForemanDataHandler>.Instance.GetConfigData(foremanId);

		// Grade below 3 gives package 2 and grade above 3 gives package 1.
		if (_foremanConfigData.DefaultGrade < 3)
		{
			_cowboyPackageId = 2;
		}
		else if (_foremanConfigData.DefaultGrade > 3)
		{
			_cowboyPackageId = 1;
		}
		else
		{
			// Grade exactly 3 gives package 2 when the random index exceeds 50, otherwise package
			// 1.
			_cowboyPackageId = IntConvert.toCCRandomIndex(100) > 50 ? 2 : 1;
		}

		PackageName = "TestUI";
		ResourceName = "TestOpenPackageNode";
	}

	public override void Dispose()
	{
		// Drops the share listener added in OnInit and detaches AnimatEvent from the open
		// animation before the base disposal.
		NotificationCenter.Default.RemoveRegister("ShareSuccessNotification", this);

		if (_openAniSa != null)
		{
			_openAniSa.state.Event -= AnimatEvent;
			_openAniSa = null;
		}
		base.Dispose();
	}

	public override void CloseBtnEvent()
	{
		base.CloseBtnEvent();
	}

	protected override void OnInit()
	{
		base.OnInit();

		ProhibitAppQuit = true;
		// 播放打开宝珠的动画
		_openAniSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_240", 1f, mainNode.aniGraph);
		_openAniSa.state.Event += AnimatEvent;

		// Kept hidden until the "openEnd" event of the open animation brings the cowboy in.
		_mainNode.cowboyAniGraph.visible = false;
		// 牛仔出现前的光效动画
		_cowboyEffectSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_236", 1f, mainNode.effectGraph);
		mainNode.effectGraph.SetScale(1.5f, 1.5f);

		// 背景star
		_starEffectSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_242", 1f, mainNode.starGraph);


		NotificationCenter.Default.Register("ShareSuccessNotification", this, (msg) =>
		{
			var confirmNode = (_mainNode.confirmNode as CommonUI.ConfirmAniNode);
			confirmNode.playAni("successfully", confirmNode.y);
		});

		// Package 1 shows the "senior" page, and any other id shows "junior".
		_mainNode.status.selectedPage = _cowboyPackageId == 1 ? "senior" : "junior";

		_mainNode.openPackageBtn.touchable = false;

		_mainNode.openPackageBtn.onClick.Add(OpenPackageEvent);
		_mainNode.shareBtn.onClick.Add(shareBtnEvent);

		reloadFbBtn();

		_mainNode.type.selectedPage = "none";

		_mainNode.openPackageBtn.touchable = true;
		// ReloadInfo creates _cowbowAniSa, which AnimatEvent uses, so it has to run before the
		// open animation can raise "openEnd".
		ReloadInfo(_foremanConfigData);
		_mainNode.cowboyAniGraph.scale = new Vector2(2.8f, 2.8f);
		// First ShowInfo call: isOpenable is still false, so it only sets the flag and the reveal
		// waits for the second call.
		ShowInfo();
	}

	protected override void OnShown()
	{
		base.OnShown();
		ProhibitAppQuit = true;

	}

	private void reloadFbBtn()
	{
		var shareRewardCount = DataHandler<ShareDataHandler>.Instance.shareRewardCount;
		var btn = _mainNode.shareBtn as ButtonUI.FBButton1;
		// Shows the reward badge until shareRewardCount equals the configured limit count.
		btn.status.selectedPage = shareRewardCount != ConfigHandler<CommonDataHandler>.Instance.fbShareRewardLimitCount ? "reward" : "none";

		var rewardId = ConfigHandler<CommonDataHandler>.Instance.fbShareReward;
		var rewardConfig = ConfigHandler<RewardDataHandler>.Instance.GetRewardConfig(rewardId);
		var reward = rewardConfig.FirstReward;
		var objectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(reward.Key);
		btn.rewardIcon.icon = objectConfig.Url;
		// The button shows the icon and count of the first reward in the configured share reward.
		btn.rewardCount.text = $"X{reward.Count.toMPString()}";
	}

	// 播放动画完成后的事件
	private void PlayOpenEndAni()
	{
		_cowboyEffectSa.setAnimationForTrack(0, "down2", true);
		var grade = $"ui{_foremanConfigData.DefaultGrade}";
		// The star effect plays an animation named after the grade, so grade 4 gives "ui4"; its
		// duration decides when ShowUiEvent runs.
		var trackEntry = _starEffectSa.setAnimationForTrack(0, grade);
		// 显示界面
		Timers.inst.Add(trackEntry.Animation.Duration, 1, ShowUiEvent);
	}

	//显示界面
	private void ShowUiEvent(object param)
	{
		mainNode.openedTra.Play();
		// App quit stays blocked from OnInit until the opened transition starts here.
		ProhibitAppQuit = false;
		Timers.inst.Remove(ShowUiEvent);
	}

	// 打开宝珠的事件
	private void OpenPackageEvent()
	{
		_mainNode.openPackageBtn.touchable = false;
		mainNode.packGroup.visible = false;
		string soundName = CommonDefine.OpenSeniorPackageSFX;
		string aniName = string.Empty;
		// Packages 2 and 3 use the junior sound with "ui1", and package 1 uses the senior sound
		// with "ui2"; the constructor only ever assigns 1 or 2.
		if (_cowboyPackageId == 2)
		{
			soundName = CommonDefine.OpenJuniorPackageSFX;
			aniName = "ui1";
		}
		else if (_cowboyPackageId == 1)
		{
			soundName = CommonDefine.OpenSeniorPackageSFX;
			aniName = "ui2";
		}
		else if (_cowboyPackageId == 3)
		{
			soundName = CommonDefine.OpenJuniorPackageSFX;
			aniName = "ui1";
		}
		_openAniSa.setAnimationForTrack(0, aniName);
		GameSoundManager.playSFX(soundName);
		var len = SoundManager.getAudioLength(CommonDefine.OpenChestSFX);

		var musicVolumeSetting = SoundManager.getMusicVolumeSetting();
		// Music drops to 70% of the user's setting, so a setting of 1.0 becomes 0.7, for the
		// length of the OpenChestSFX clip; ResetBgmVol then restores the full setting.
		AudioController.SetCategoryVolume("Music", musicVolumeSetting * 0.7f);
		Timers.inst.Add(len, 1, ResetBgmVol);

	}

	// 播放动画返回的事件
	private void AnimatEvent(Spine.TrackEntry trackEntry, Spine.Event e)
	{
		// Only the "openEnd" event acts; every other Spine event on this track is ignored.
		if (e.Data.Name == "openEnd")
		{
			_mainNode.cowboyAniGraph.visible = true;
			_mainNode.cowboyAniGraph.scale = new Vector2(2.8f, 2.8f);
			// Runs "watch_hold2" and then "watch_hold1" in sequence.
			_cowbowAniSa.runSeriesAnimation(new string[] { "watch_hold2", "watch_hold1" });
			ShowInfo();
		}
	}

	// 展示宝珠所有信息
	private void ShowInfo()
	{
		if (isOpenable)
		{
			_mainNode.status.selectedPage = "open";
			PlayOpenEndAni();

			NotificationCenter.Default.Post("GuideStepInTouchOpenChestButtonNotification");

		}
		else
		{
			// Flips false to true, so this branch runs only on the first call.
			isOpenable = !isOpenable;
		}
	}

	// 重载界面数据
	private void ReloadInfo(ForemanConfig foremanConfig)
	{
		// 播放牛仔眨眼动画
		PlayForemanAni(foremanConfig);

		_mainNode.cowboyNameLabel.text = foremanConfig.GetObjectData.Title.LocalizedStringForKey();

		var attrNode = _mainNode.heroInfoNode as CommonUI.ForemanAttributeNode;
		attrNode.reloadData(foremanConfig);

		_mainNode.levelNode.text = foremanConfig.DefaultLevel.toString(null);
	}


	private void ResetBgmVol(object param = null)
	{
		float musicVolumeSetting = SoundManager.getMusicVolumeSetting();
		AudioController.SetCategoryVolume("Music", musicVolumeSetting);
		Timers.inst.Remove(ResetBgmVol);
	}

	private void shareBtnEvent()
	{
	}

	private void PlayForemanAni(ForemanConfig foremanConfigData)
	{
		// The skeleton asset name is "Foreman" followed by the Fid, so Fid 12 gives "Foreman12";
		// it is created at scale 2 on cowboyAniGraph.
		string animationName = $"Foreman{foremanConfigData.GetObjectData.Fid}";
		_cowbowAniSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph(animationName, 2f, _mainNode.cowboyAniGraph);
	}
}
