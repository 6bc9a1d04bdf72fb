/*
 * Top bar of the education screen, showing the avatar with its level, gold and dollar resource
 * nodes, and an ExpProgressNode. ReloadUI copies level and experience into cached fields and draws
 * them. PlayExpAnimation compares the cached level with live user data. After a one-second delay
 * it either tweens the bar to the new ratio, or runs the level-up sequence: fill to 100, play the
 * effect, reset, then fill to the new ratio. While animating it may lock screen touch through
 * EducationNode's counter, and PlayAnimationEnd releases it.
 */
using System.Collections.Generic;
using FairyGUI;
using FairyGUI.Utils;
using System;
using GameLib.NotificationCenter;
using DG.Tweening;
namespace EducationUI
{
	public class StatusBarNode : GComponent
	{
		public const int StatusIndexHide = 0;
		public const int StatusIndexShow = 1;

		public CommonUI.ResourceNode GoldNode;
		public CommonUI.ResourceNode DollarNode;
		/// <summary>
		/// Keys 1 and 2 are the resource ids passed to GetCacheData for the gold and dollar nodes.
		/// </summary>
		private Dictionary<int, CommonUI.ResourceNode> _resourceNodes;

		/// <summary>
		/// Displayed level. It stays behind _gameUserData.userLevel until PlayLevelSequence copies
		/// it, which is how a level-up is detected.
		/// </summary>
		private int _userLevel;
		private int _npcLevel;
		private long _needExp;
		private long _curExp;

		private bool _userLevelChanged; 

		private GameUserData _gameUserData;
		private bool _isNewNpc;
		private bool _disableScreenTouch;

		public Controller status;
		public GImage bg;
		public UserAvatarNode userAvatar;
		public GComponent gold;
		public GComponent dollar;
		public ExpProgressNode expProgress;

		public const string URL = "ui://i5c3g3lsgwnt1";

		protected bool disableScreenTouch
		{
			get { return _disableScreenTouch; }
			set 
			{ 
				// Acting only on a change keeps increase and decrease calls paired. Setting true
				// twice increments the counter once.
				if (_disableScreenTouch == value)
				{
					return;
				}

				_disableScreenTouch = value;

				if (_disableScreenTouch)
				{
					EducationNode.educationNode.increaseDisableTouch();
				}
				else
				{
					EducationNode.educationNode.decreaseDisableTouch();
				}
			}
		}
		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			Awake();
		}

		public override void Dispose()
		{
			OnDestroy();
			base.Dispose();
		}

		private void Awake()
		{
			GoldNode = gold as CommonUI.ResourceNode;
			DollarNode = dollar as CommonUI.ResourceNode;
			_gameUserData = DataHandler<UserDataHandler>.Instance.GameUserData;

			_resourceNodes = new Dictionary<int, CommonUI.ResourceNode>();
			_resourceNodes.Add (1, GoldNode);
			_resourceNodes.Add (2, DollarNode);

			userAvatar.showLevelInfoButton.onClick.Add(ShowExpProgress);
			userAvatar.avatarNode.onClick.Add(SettingBtnEvent);

			// Each assignment triggers that node's Reload and ReloadRedPoint.
			foreach (var kv in _resourceNodes) {
				var node = kv.Value;
				node.ResourceData = DataHandler<ResourceDataHandler> .Instance.GetCacheData(kv.Key);
			}

			this.ReloadUI(false);

			NotificationCenter.Default.Register("ResourceDataReload", this, (msg) => {
				// Only an experience reload queues the ExpIncrease animation. Gold and dollar
				// reloads are handled by the ResourceNodes themselves.
				var data = msg.UserInfo as ResourceData;
				if (!ObjectConvert.isNotNull(data) || data.Id != ResourceType.Exp) {
					return;
				}

				SingletonData<PopupManager>.Instance.AddAnimation(AnimationOption.ExpIncrease);

			});

			NotificationCenter.Default.Register(UserAvatarNotification.UpdateAvatarCompleteNotification, this, (msg) => {
				ReloadAvatarNode();
			});
				
			NotificationCenter.Default.Register("VipDataReload", this, (msg) => {
				ReloadAvatarNode();
			});


		}

		private void OnDestroy()
		{
			// Cancels the auto-hide timer if the bar is disposed while the progress is shown.
			Timers.inst.Remove (CloseExpProgress);
			NotificationCenter.Default.RemoveRegister ("ResourceDataReload", this);
			NotificationCenter.Default.RemoveRegister (UserAvatarNotification.UpdateAvatarCompleteNotification, this);
			NotificationCenter.Default.RemoveRegister ("VipDataReload", this);
		}

		#region private methods

		public void ReloadUI(bool isOffline = false)
		{
			// Level data loads before experience data, because ReloadExpData looks up its config
			// under _userLevel.
			this.ReloadLevelData(isOffline);
			this.ReloadLevelUI ();
			this.ReloadExpData(isOffline);
			this.ReloadExpUI ();
			this.ReloadAvatarNode();
		}

		private void ReloadLevelData(bool isOffline = false)
		{
			_userLevel = isOffline ? DataHandler<UserDataHandler>.Instance.originUserLevel : _gameUserData.userLevel;
		}

		private void ReloadLevelUI()
		{
			expProgress.levelLabel.text = ObjectConvert.toString(_userLevel);
			userAvatar.lvLabel.text = "[color=#A5FF00]LV[/color]." + ObjectConvert.toString(_userLevel);
		}

		/// <summary>
		/// Reloads the exp data.
		/// </summary>
		/// <param name="isOffline">If set to <c>true</c> is offline.</param>
		private void ReloadExpData(bool isOffline = false)
		{
			var userLevelConfig = DataHandler<UserDataHandler>.Instance.GetUserLevelConfig();
			// The config is keyed by the level as a string; level 5 reads the "5" entry for
			// needExp and npcLevel.
			var config = DictionaryConvert.dictionaryValue<string, object> (userLevelConfig, ObjectConvert.toString(_userLevel));
			_needExp = DictionaryConvert.longValue(config, "needExp");
			_npcLevel = DictionaryConvert.intValue (config, "npcLevel");
			_curExp = isOffline ? DataHandler<UserDataHandler>.Instance.originUserExp : DataHandler<ResourceDataHandler>.Instance.GetCacheData (ResourceType.Exp).ShowCount;
		}
		
		private void ReloadExpUI()
		{
			var fairyGUI = expProgress;
			// Stops a running progress tween without completing it, so it cannot overwrite the
			// value set next.
			GTween.Kill(fairyGUI.expProgress, TweenPropType.Progress, false);
			// For example, 250 of 1000 gives 25. With _needExp 0, the double division gives
			// infinity or NaN instead of throwing.
			expProgress.expProgress.value = (double)_curExp / _needExp * 100;
			expProgress.expCount.text = string.Format("{0}/{1}", ObjectConvert.toMPString(_curExp), ObjectConvert.toMPString(_needExp));
		}

		private void ReloadAvatarNode()
		{
			var node = userAvatar.avatarNode as CommonUI.AvatarNode;
			node.Reload(_gameUserData);
		}

		private void ReloadLevelExpUI()
		{
			this.ReloadLevelUI ();
			this.ReloadExpUI ();
		}

		private void CheckExpAnimation()
		{
			var userLevel = _gameUserData.userLevel;
			var npcLevel = _gameUserData.npcLevel;

			// Cached values versus live data. For example, cached level 4 and live level 5 selects
			// the level-up path; _needExp is already taken from level 5's config.
			_userLevelChanged = _userLevel < userLevel;
			_isNewNpc = _npcLevel < npcLevel;
            var userLevelConfig = DataHandler<UserDataHandler>.Instance.GetUserLevelConfig();
            var config = DictionaryConvert.dictionaryValue<string, object>(userLevelConfig, ObjectConvert.toString(userLevel));
            _needExp = DictionaryConvert.longValue(config, "needExp");

			_curExp = DataHandler<ResourceDataHandler>.Instance.GetCacheData (ResourceType.Exp).ShowCount;

			if (_userLevelChanged)
			{
				// Clears earlier sequences on this component, so a pending exp-only sequence
				// cannot run alongside the level-up one.
				FairyGUIAction.stopAllActions(this, false);
				Sequence seq = this.CreateSequence (UpdateType.Normal);
				seq.AppendInterval (1)
				.AppendCallback (PlayLevelSequence);
			} 
			else
			{
				Sequence seq = this.CreateSequence (UpdateType.Normal);
				seq.AppendInterval (1).
				AppendCallback(PlayExpSequence);
			}
		}

		private void PlayLevelSequence()
		{
			var userLevel = _gameUserData.userLevel;
			var npcLevel = _gameUserData.npcLevel;

			// Updating the cache here means the next CheckExpAnimation sees no change.
			this._userLevel = userLevel;
			NotificationCenter.Default.Post ("HousekeeperLevelUp");

			if (_isNewNpc)
			{
				PlayNpcLevelUpAnimation(npcLevel);
				this._npcLevel = npcLevel;
			}

			Sequence seq = this.CreateSequence (UpdateType.Normal);

			var oldValue = expProgress.expProgress.value;
			var newValue = (double)_curExp / _needExp * 100;
			// Fills from the captured bar value to 100 in about 0.167 seconds and plays the
			// effect. It then drops to 0 in 1/30 second and fills to the new ratio in about 0.167
			// seconds; 300 of 1200 ends at 25. ReloadLevelExpUI then redraws the label and bar
			// from final data.
			seq.Append(DOTween.To(() => oldValue, 
					x => expProgress.expProgress.value = x, 
					100, 
					0.5f / 3)
				.SetEase(Ease.OutSine))
				.AppendCallback(PlayLevelAnimation)
				.Append(DOTween.To(() => 100f, 
					x => expProgress.expProgress.value = x, 
					0f, 
					1 / 30.0f))
				.Append(DOTween.To(() => 0, 
					x => expProgress.expProgress.value = x, 
					newValue, 
					0.5f / 3)
				.SetEase(Ease.OutSine))
				.SetTarget(expProgress.expProgress)
				.OnComplete(ReloadLevelExpUI);
		}

		private void PlayExpSequence()
		{
			var tween = expProgress.expProgress.TweenValue ((double)_curExp / _needExp * 100, 0.3f);
			// When TweenValue returns no tween, the end step runs immediately.
			if (tween == null) {
				this.PlayExpAnimationEnd ();
				return;
			}
			tween.SetEase (EaseType.SineOut)
			.OnComplete(PlayExpAnimationEnd);
		}

		private void PlayLevelAnimation()
		{
			if (EducationNode.educationNode == null)
				return;
			// 升级动画
			float delay = expProgress.PlayLevelUpAnimation ();  //delay is animation time
			Sequence complete = this.CreateSequence (UpdateType.Normal);

			// Touch is released after the effect's duration, as returned by PlayLevelUpAnimation.
			complete.AppendInterval (delay)
				.OnComplete (PlayAnimationEnd);

			// On the new-NPC path, PlayNpcLevelUpAnimation already showed the reward and cleared
			// both flags, so only a plain level-up reaches this window.
			if (_userLevelChanged && (!_isNewNpc))
			{
				PlayLevelUpRewardAnimation ();
			}
		}

		private void SettingBtnEvent()
		{
			SingletonData<PopupManager>.Instance.ShowWindow<GameSettingWindow>();
		}

		private void ShowExpProgress()
		{
			status.selectedIndex = StatusIndexShow;

			// One-shot hide after 3 seconds; CloseExpProgress also removes itself.
			Timers.inst.Add (3, 1, CloseExpProgress);
		}

		private void CloseExpProgress(object param)
		{
			status.selectedIndex = StatusIndexHide;
			Timers.inst.Remove (CloseExpProgress);
		}

		private void PlayLevelUpRewardAnimation()
		{
			// Clearing the flags keeps PlayLevelAnimation and PlayExpAnimationEnd from showing the
			// reward again. PlayAnimationEnd releases touch before the window opens.
			_isNewNpc = false;
			_userLevelChanged = false;
			PlayAnimationEnd ();
			var levelUpWin = new LevelUpRewardWindow (0);
			SingletonData<PopupManager>.Instance.ShowWindow (levelUpWin);
		}

		#endregion

		#region npc 升级动画

		private void PlayNpcLevelUpAnimation(int npcLv)
		{
			NotificationCenter.Default.Post ("NpcUpgrade");
			EducationNode.educationNode.groundNode.ReloadNPC ();
			PlayLevelUpRewardAnimation();
		}

		#endregion

		#region user interface

		public void PlayExpAnimation()
		{
			// Touch locks when a guide is about to trigger or a level-up is pending.
			if(DataHandler<UnlockSystemDataHandler>.Instance.WillTriggerGuide())
			{
				this.disableScreenTouch = true;
			}

			{
				var userLevel = _gameUserData.userLevel;
				if (_userLevel < userLevel)
				{
					this.disableScreenTouch = true;
				}
			}

			if (disableScreenTouch)
			{
				GlobalController.Instance.controlType = GlobalControlType.Animation;
			}

			ShowExpProgress();
			CheckExpAnimation ();
		}

		private void PlayExpAnimationEnd()
		{
			ReloadExpUI ();
			// A pending level-up is finished by the level sequence, which handles unlocking and
			// the reward itself.
			if(_isNewNpc || _userLevelChanged)
			{
				return;
			}

			PlayAnimationEnd();
			PlayOtherAnimation();
		}

		private void PlayAnimationEnd()
		{
			// Read before the setter clears it, so control returns to the user only if this bar
			// took it.
			if (disableScreenTouch)
			{
				GlobalController.Instance.controlType = GlobalControlType.User;
			}

			this.disableScreenTouch = false;
		}

		private void PlayOtherAnimation()
		{
			var popManager = SingletonData<PopupManager>.Instance;
			popManager.TriggerAniOption ();
		}

		#endregion

		public static StatusBarNode CreateInstance()
		{
			return (StatusBarNode)UIPackage.CreateObject("EducationUI", "StatusBarNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			status = GetControllerAt(0);
			bg = (GImage)GetChildAt(0);
			userAvatar = (UserAvatarNode)GetChildAt(1);
			gold = (GComponent)GetChildAt(2);
			dollar = (GComponent)GetChildAt(3);
			expProgress = (ExpProgressNode)GetChildAt(4);
		}
	}
}
