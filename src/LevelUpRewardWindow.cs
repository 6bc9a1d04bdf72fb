/*
 * Shows the level-up reward popup and, when claimed, flies reward icons to the education screen
 * before closing. The constructor fixes the level and registers the LevelUpUI package.
 * ShowAnimation scales and fades the window in while a Spine effect plays in the content node's
 * saGraph, and an event from that effect spawns a second effect. The Spine listener is detached
 * before each new effect and on Dispose. Two item renderers fill reward rows from _rewardDatas and
 * unlock rows from _unlockSystemDatas.
 */
using UnityEngine;
using System.Collections.Generic;
using FairyGUI;
using Spine;
using Spine.Unity;
using DG.Tweening;
using LevelUpUI;
using EducationUI;

/// <summary>
/// ユーザー賭レべルアップ報酬のポップアップウィンドウクラス
/// </summary>
public class LevelUpRewardWindow : PopupWindow<LevelUpRewardNode>
{
	#region Serialize variable

	/// <summary>
	/// 指定したリソースから生成されるウィンドウのリソース名
	/// </summary>
	public const string WindowResourceName = "LevelUpRewardNode";

	#endregion

	#region variable

	/// <summary> 报酬资源列表 </summary>
	private List<ObjectKeyCount> _rewardDatas;

	/// <summary> 解锁资源列表 </summary>
	private List<string> _unlockSystemDatas;

	/// <summary> UI素材管理オブジェクト </summary>
	private BaseUISource _uiSource;

	/// <summary>
	/// Spine effect currently listened to; while non-null, AnimatEvent is subscribed to its state.
	/// </summary>
	private Spine.Unity.SkeletonAnimation sa;

	private int _userLevel;

	#endregion

	#region Constructor
	/// <summary>
	/// A level of 0, the default, falls back to the user's current level from UserDataHandler.
	/// </summary>
	public LevelUpRewardWindow(int level = 0)
	{
		_uiSource = new BaseUISource (true, "LevelUpUI");
		AddUISource (_uiSource);
		PackageName = "LevelUpUI";
		ResourceName = WindowResourceName;
		_userLevel = level;
		if (_userLevel == 0) {
			_userLevel = DataHandler<UserDataHandler>.Instance.GameUserData.userLevel;
		}
	}

    public override void Dispose()
    {
		// Detaching the Spine listener first keeps a still-playing effect from calling AnimatEvent
		// on a disposed window.
		removeSaEvent ();
        _uiSource.RemovePackage();
        base.Dispose();
    }
	private void removeSaEvent()
	{
		// Nulling sa afterwards makes repeat calls no-ops, so ShowAnimation can call this safely
		// before creating its effect.
		if (null != sa) {
			sa.state.Event -= AnimatEvent;
			sa = null;
		}
	}
	#endregion

	#region Private method
	protected override void OnInit()
    {
        base.OnInit();

		CloseBtnEvent ();
    }

	private void OkBtnEvent()
	{
		visible = false;
		float costTime = 0f;
		// costTime is overwritten, not summed, so the wait uses the last dollar or gold entry's
		// flight time; with neither present it stays 0 and the close follows at once.
		foreach (var item in _rewardDatas) {
			if (item.Key == "resourceDollar") {
				costTime = SetRewardAnimation(2, EducationNode.dollarPos);
			}
			else if (item.Key == "resourceGold") {
				costTime = SetRewardAnimation(1, EducationNode.coinPos);
			}
		}

		Sequence mySequence = this.CreateSequence ();
		mySequence.AppendInterval (costTime);
		mySequence.OnComplete (CompleteClaimAnimation);
	}

	private void CompleteClaimAnimation ()
	{
		CloseBtnEvent ();
	}

	private float SetRewardAnimation (int resourcesId, Vector2 pos) 
	{
		GList rewardList = _mainNode.contentNode.rewardList;
		// The flight starts at the reward list's centre, e.g. a 600x200 list gives local (300,
		// 100), converted into this window's coordinates.
		Vector2 temp = new Vector2 (rewardList.actualWidth / 2, rewardList.actualHeight / 2); 

		Vector2 startPos = rewardList.TransformPoint (temp, this);
		Vector2 endPos = pos;
		var resourcesData = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig("resource", resourcesId);
		var costTime = EducationNode.educationNode.TradeRewardAnimation (startPos, endPos, resourcesData, 10);
		return costTime;
	} 


	protected override void ShowAnimation(TweenCallback callback = null)
	{
		GameSoundManager.playSFX (CommonDefine.PopupWindowSFX);

		// Grows from 0.1 scale and zero alpha around the centre, to 1.1 while fading in, then back
		// to 1, two 0.20833333 s steps, so DoShowAnimationTime is about 0.4167 s.
		SetPivot (0.5f, 0.5f);
		SetScale (0.1f, 0.1f);
		alpha = 0f;
		removeSaEvent ();

		sa = Spine.Unity.SkeletonAnimation_Init.getSkeletonAnimationGGraph ("eft_ui_238", 2, _mainNode.contentNode.saGraph);
		sa.state.Event += AnimatEvent;
		sa.runRemoveActionByAnimation ("ui1");
		var mySequence = this.CreateSequence ();
		mySequence.Append(this.DoTweenScale(new Vector2(1.1f, 1.1f), 0.20833333f, true));
		mySequence.Join(this.DoTweenFade(1, 0.20833333f, true));
		mySequence.Append(this.DoTweenScale(new Vector2(1, 1), 0.20833333f, true));
		mySequence.OnComplete (callback);
		DoShowAnimationTime = mySequence.Duration();
	}

	protected override void DoHideAnimation()
	{
		CloseAndDispose ();
	}


	private void RewardRenderListItem(int index, GObject obj)
	{
		LevelRewardNode item = obj as LevelRewardNode;
		item.reload (_rewardDatas [index], false, true);
	}

	private void UnlockRenderListItem(int index, GObject obj)
	{
		LevelRewardNode item = obj as LevelRewardNode;
		item.speedUpPropsNode.visible = false;
		TextFormat format = item.rewardCountLabel.textFormat;
		format.size = 100;
		item.rewardCountLabel.textFormat = format;

		string objId = ListConvert.stringValue (_unlockSystemDatas, index);
		ObjectConfig objectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig (objId);
		if (null == objectConfig) {
			return;
		}

		string title = string.Empty;
		// The object's Type is looked up as an object id, and its title becomes the heading only
		// when that parent's type is "system".
		ObjectConfig parentConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig (objectConfig.Type);
		if (parentConfig != null && parentConfig.Type == "system") {
			title = parentConfig.Title;
		}
		item.page.selectedPage = objectConfig.Type;
		item.icon.url = objectConfig.FullUrl;
		item.rewardTitle.text = Common.LocalizedStringForKey (title);
		item.rewardCountLabel.text = Common.LocalizedStringForKey (objectConfig.Title);
		CommonUI.StarGradeNode star = item.gradeNode as CommonUI.StarGradeNode;
		star.list.numItems = 0;
	}
	private void AnimatEvent (TrackEntry trackEntry, Spine.Event e)
	{
		// Index 3 is read, so only names with at least four dot-separated parts, starting "ani"
		// and with "ui1" fourth, trigger the second effect.
		string[] res = e.Data.Name.Split ('.');
		if (res[0] == "ani" && res[3] == "ui1") {
			//氣のやつ
			Spine.Unity.SkeletonAnimation sa = Spine.Unity.SkeletonAnimation_Init.getSkeletonAnimationGGraph ("eft_ui_239", 2f);
			// Child index 1 puts the second effect near the bottom of the window's display list,
			// aligned with saGraph.
			this.AddChildAt (sa.graph, 1);
			sa.graph.xy = _mainNode.contentNode.saGraph.xy;
			sa.runRemoveActionByAnimation ("ui1");
		}
	}
	#endregion

	#region Override
	
	#endregion
}
