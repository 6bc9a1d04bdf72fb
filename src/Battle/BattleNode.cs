/*
 * Runs the battle screen's lifecycle and its small status machine. Building from the package calls
 * Awake, which creates the per-battle objects in a fixed order: battle data, a rule manager filled
 * with rule types chosen by battle mode, the unit manager, spine effects and button handlers. It
 * then sets Prepare and registers a per-frame update. Each frame advances data, units and rules,
 * then moves the status from Prepare to Start to Progress. inRound gates player input between
 * startRound and the stop or cleanup calls, and Dispose undoes the setup through OnDestroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameLib.NotificationCenter;
using FairyGUI;
using DG.Tweening;

namespace Battle
{
	/// <summary>
	/// 战斗界面
	/// </summary>
	public partial class BattleNode : GComponent
	{
		#region Const
		/// <summary>
		/// 回合骨骼资源缓存key
		/// </summary>
		public const string RoundKey = "eft_ui_208";

		/// <summary>
		/// 效果骨骼资源缓存key
		/// </summary>
		public const string EffectKey = "eft_ui_209";

		/// <summary>
		/// 辅助线效果骨骼资源缓存key
		/// </summary>
		public const string TipsLineKey = "eft_ui_210";

		/// <summary>
		/// 子弹谱效果骨骼资源缓存key
		/// </summary>
		public const string BulletKey = "eft_ui_211";

		/// <summary>
		/// 血瓶效果骨骼资源Key
		/// </summary>
		public const string BloodKey = "eft_ui_212";

		/// <summary>
		/// 提示效果骨骼资源Key
		/// </summary>
		public const string TipsKey = "eft_ui_215";

		/// <summary>
		/// 一般动画名称
		/// </summary>
		public const string AnimationNameNormal = "normal";

		/// <summary>
		/// 回合动画名称
		/// </summary>
		public const string RoundAnimationNameRound = "round{0}";

		/// <summary>
		/// 回合End动画名称
		/// </summary>
		public const string RoundAnimationNameKo = "ko";

		/// <summary>
		/// 回合平局动画名称
		/// </summary>
		public const string RoundAnimationNameDraw = "draw";

		/// <summary>
		/// fight回合动画名称
		/// </summary>
		public const string RoundAnimationNameFight = "fight";

		/// <summary>
		/// 危险回合动画名
		/// </summary>
		public const string RoundAnimationNameWarning = "warning";

		/// <summary>
		/// 效果骨骼动画名称-上效果
		/// </summary>
		public const string EffectAnimationNameTop = "ui1";

		/// <summary>
		/// 效果骨骼动画名称-中效果
		/// </summary>
		public const string EffectAnimationNameMiddle = "ui2";

		/// <summary>
		/// 效果骨骼动画名称-英雄死亡
		/// </summary>
		public const string EffectAnimationNameHero = "ui4";

		/// <summary>
		/// 效果骨骼动画名称-下效果
		/// </summary>
		public const string EffectAnimationNameBottom = "ui3";


		/// <summary>
		/// 辅助线骨骼动画名称-点
		/// </summary>
		public const string TipsLineAnimationNamePoint = "ui1";

		/// <summary>
		/// 辅助线骨骼动画名称-弧形
		/// </summary>
		public const string TipsLineAnimationNameSwing = "ui2";

		/// <summary>
		/// 子弹谱骨骼动画名为空
		/// </summary>
		public const string BulletAnimationNameNull = "ui1";

		/// <summary>
		/// Blood Animation - left
		/// </summary>
		public const string BloodAnimationNameLeft = "ui1";

		/// <summary>
		/// Blood Animation - right
		/// </summary>
		public const string BloodAnimationNameRight = "ui2";

		/// <summary>
		/// 子弹不足动画名
		/// </summary>
		public const string TipsAnimationNameNotEnough = "ui1";
		#endregion

		#region 附加目录

		/// <summary>
		/// Notification center.
		/// </summary>
		public NotificationCenter noticeCenter { get; private set; }
		/// <summary>
		/// 规则管理器
		/// </summary>
		public RuleManager ruleMgr { get; private set; }
		/// <summary>
		/// 战斗数据
		/// </summary>
		public BattleData battleData { get; private set; }
		/// <summary>
		/// 单位管理器
		/// </summary>
		public UnitManager unitMgr { get; private set; }
		#endregion

		#region 逻辑Logic
		/// <summary>
		/// 是否在回合中
		/// </summary>
		public bool inRound;

		/// <summary>
		/// 是否暂停
		/// </summary>
		public bool isPause;

		/// <summary>
		/// 使用技能引导是否完成
		/// </summary>
		public bool UseSkillGuideIsComplete;

		/// <summary>
		/// 战斗状态
		/// </summary>
		private BattleStatus _status;

		#region lifecycle
		public override void ConstructFromResource()
		{
			Common.PropertyTestLog(string.Format("Profile BattleNode ConstructFromResource "));
			base.ConstructFromResource();
			Common.PropertyTestLog(string.Format("Profile BattleNode base ConstructFromResource "));

			// Awake runs only after the base has built the children, because startInit reads
			// bgStatus, roundLabel and other bound fields.
			Awake();
		}

		public override void Dispose()
		{
			// Teardown runs before base.Dispose so the managers and child nodes that OnDestroy
			// touches still exist.
			OnDestroy();
			base.Dispose();
		}

		/// <summary>
		/// Awake this instance.
		/// </summary>
		private void Awake()
		{
			startInit();

			// The guide state is read once here; heroSkillButtonEvent checks this cached flag on
			// each click instead of asking the handler again.
			UseSkillGuideIsComplete = DataHandler<GuideDataHandler>.Instance.GetGuideComplete(45);
		}

		private void OnDestroy()
		{
			// The frame callback is removed first so that no BattleUpdate runs against the
			// managers stopped below.
			Timers.inst.Remove(BattleUpdate);
            
			removeRegisterButtonEvent();
			RemoveUISkeleton();
			ruleMgr.stop();
			battleData.stop();
			unitMgr.stop();

			// noticeCenter is the shared Battle channel, so this node's registrations are dropped
			// and the channel is emptied for the next battle.
			noticeCenter.RemoveRegister(this);
			noticeCenter.Clear();

			DataUtils.Instance.battleClear();
			// These three removals undo the Default registrations at the end of startInit; leaving
			// one out would keep a handler that points at a disposed node.
			NotificationCenter.Default.RemoveRegister("CupRankBattleEndResult", this);
			NotificationCenter.Default.RemoveRegister("LeagueBattleEndResult", this);
			NotificationCenter.Default.RemoveRegister("PveStageBattleEndNotification", this);
		}
		/// <summary>
		/// 初始化
		/// </summary>
		public void startInit()
		{

			Common.PropertyTestLog(string.Format("Profile BattleNode startInit "));
			DataUtils.Instance.battlePrepare();
			Common.PropertyTestLog(string.Format("Profile BattleNode battlePrepare "));
			// The Battle channel is a shared instance, so it is cleared before the new managers
			// register to drop listeners left by an earlier battle.
			noticeCenter = NotificationCenter.Battle;
			noticeCenter.Clear();
			Common.PropertyTestLog(string.Format("Profile BattleNode init NotificationCenter "));

			// 战斗数据
			battleData = new BattleData();
			battleData.battleNode = this;
			// The config is preloaded before the mode checks below, which read
			// battleData.battleInput.
			battleData.preloadConfig();
			Common.PropertyTestLog(string.Format("Profile BattleNode battleData preloadConfig "));

			// 规则库
			ruleMgr = new RuleManager();
			ruleMgr.battleNode = this;
            
            
			List<string> rules = new List<string>();
			// PVE picks a controller page built from the chapter, e.g. chapterId 3 gives "PVEC3",
			// uses the KOF-style round rule and hides the round label; every other mode uses the
			// normal page, the solo round rule plus the replay rule, and shows the label.
			if (battleData.battleInput.battleModeType == BattleModeType.PVE)
			{
				bgStatus.selectedPage = string.Format("PVEC{0}", battleData.battleInput.chapterId);
				rules.Add("KofRoundRule");
				roundLabel.visible = false;
			}
			else
			{
				bgStatus.selectedPage = AnimationNameNormal;
				rules.Add("SoloRoundRule");
				rules.Add("ReplayRule");
				roundLabel.visible = true;
			}
            // GuideRule is added in every mode, after the mode-specific rules.
            rules.Add("GuideRule");

			foreach (var ruleString in rules) {
                // Each name is resolved as a type in the Battle namespace and created through
                // DataUtils, so a rule class must exist under exactly that name.
                System.Type type = DataUtils.getType("Battle." + ruleString);
                Rule rule = DataUtils.Instance.getSkillActivator<Rule>(type);
				ruleMgr.addRule(rule);
			}
			Common.PropertyTestLog(string.Format("Profile BattleNode ruleMgr addRule "));

			// 单位管理器
			unitMgr = new UnitManager();
			unitMgr.battleNode = this;
			unitMgr.preloadUnit();
			Common.PropertyTestLog(string.Format("Profile BattleNode unitMgr preloadUnit "));
			// Builds the spine animations that the round and effect methods drive later;
			// RemoveUISkeleton in OnDestroy releases them.
			CreateUISkeleton();
			Common.PropertyTestLog(string.Format("Profile BattleNode CreateUISkeleton "));

			registerShootButtonEvent();
            registerHeroSkillButtonEvent();
			Common.PropertyTestLog(string.Format("Profile BattleNode registerShootButtonEvent "));
			ReloadBadge();
			Common.PropertyTestLog(string.Format("Profile BattleNode ReloadBadge "));

			rightSwingNode.battleNode = this;
			leftSwingNode.battleNode = this;


			// The setter reports a changed status to ruleMgr, so the rule manager must exist by
			// now; BattleUpdate moves on from Prepare on the next frame.
			status = BattleStatus.Prepare;
			Common.PropertyTestLog(string.Format("Profile BattleNode status Prepare "));

			// The result popups are driven by these Default-center notifications; OnDestroy
			// removes the same three names.
			NotificationCenter.Default.Register("CupRankBattleEndResult", this, (msg) =>
				{
					popupBattleOverCupRankWindow(msg);
				});

            NotificationCenter.Default.Register("LeagueBattleEndResult", this, (msg) =>
                {
                    popupBattleOverLeagueWindow(msg);
                });


			NotificationCenter.Default.Register("PveStageBattleEndNotification", this, (msg) =>
				{
					popupBattleOverPveWindow(msg);
				});


			// Registered last, so the first BattleUpdate finds every manager built and the status
			// set to Prepare.
			Timers.inst.AddUpdate(BattleUpdate);
		}

		#endregion

		#region functions
		/// <summary>
		/// 暂停
		/// </summary>
		public virtual void pauseGame()
		{
			SoundManager.pauseMusic();
			// With timeScale 0, Time.deltaTime reads 0, so BattleUpdate keeps running but hands dt
			// 0 to every manager.
			Time.timeScale = 0;
			isPause = true;
		}

		/// <summary>
		/// 继续
		/// </summary>
		public virtual void resumeGame()
		{
			// Restores timeScale to exactly 1, not to whatever value it had before pauseGame.
			Time.timeScale = 1;
			SoundManager.resumeMusic();
			isPause = false;
		}

		/// <summary>
		/// 开始回合
		/// </summary>
		/// <param name="round">Round.</param>
		public void startRound(int round)
		{
			// The round delay is reset, then rules and units start the round in that order;
			// inRound is set last, so shoot and skill clicks are accepted only after both managers
			// have begun.
			battleData.roundData.delay = 0;
            ruleMgr.startRound(round);
			unitMgr.startRound(round);
			inRound = true;

		}

		/// <summary>
		/// 停止回合
		/// </summary>
		public void stopRound(int round)
		{
			// inRound is cleared first so the button handlers reject clicks while the shoot
			// animation and units are being stopped.
			inRound = false;
			StopRoundShootAnimation();
			unitMgr.stopRound();
		}

		/// <summary>
		/// 停止准备回合
		/// </summary>
		public void stopPrepareRound()
		{
			inRound = false;
			unitMgr.stopPrepareRound();
		}

		/// <summary>
		/// 提前回合结束
		/// </summary>
		/// <param name="round">Round.</param>
		public void aheadStopRound(int round)
		{
			// Only forwards to the unit manager; inRound keeps its current value.
			unitMgr.aheadStopRound(round);
		}

		/// <summary>
		/// 回合时间到
		/// </summary>
		public void cleanupRound(bool timeVisible, string timeString)
		{
			// Shows the given time text and ends input the same way stopRound does, without
			// calling the unit manager.
			timeLabel.visible = timeVisible;
			timeLabel.text = timeString;
			inRound = false;
		}
		#endregion

		#region status
		/// <summary>
		/// 战斗状态
		/// </summary>
		public BattleStatus status
		{
			get
			{
				return _status;
			}
			set
			{
				// Assigning the current value is ignored, so rules are told and the state hook
				// runs only on a real change.
				if (_status == value)
				{
					return;
				}

				_status = value;
				// Rules see the new status before the matching state hook below runs.
				ruleMgr.updateBattleStatus(_status);
				//START
				if (_status == BattleStatus.Start)
				{
					startGame();
				}
				//PROGRESS
				else if (_status == BattleStatus.Progress)
				{
					progressGame();
				}
				//STOP
				else if (_status == BattleStatus.Stop)
				{
					stopGame();
				}
				//OVER
				else if (_status == BattleStatus.Over)
				{
					overGame();
				}
			}
		}

		/// <summary>
		/// FSM状态:开始比赛
		/// </summary>
		private void startGame()
		{
		}

		/// <summary>
		/// FSM状态:处理中
		/// </summary>
		private void progressGame()
		{
		}

		/// <summary>
		/// FSM状态:停止比赛
		/// </summary>
		private void stopGame()
		{
		}

		/// <summary>
		/// FSM状态:结束比赛
		/// </summary>
		private void overGame()
		{
		}
		#endregion
		#endregion
		#region 表演Performance
		#region lifecycle
		/// <summary>
		/// Update this instance.(滴滴触发)
		/// </summary>
		private void BattleUpdate(object param = null)
		{
			// Uses scaled frame time, so while paused every manager receives 0.
			float dt = Time.deltaTime;

			// Data, units and rules are updated every frame in this order, before the status
			// dispatch.
			battleData.update(dt);
			unitMgr.update(dt);
			ruleMgr.update(dt);

			if (_status == BattleStatus.Prepare)
			{
				// Prepare becomes Start on the first frame and Start becomes Progress on the next,
				// so a new battle reaches Progress on its second update.
				battleBegin();
			}
			else if (_status == BattleStatus.Start)
			{
				startUpdate(dt);
			}
			else if (_status == BattleStatus.Progress)
			{
				progressUpdate(dt);
			}
			else if (_status == BattleStatus.Stop)
			{
				stopUpdate(dt);
			}
			else if (_status == BattleStatus.Over)
			{
				overUpdate(dt);
			}
		}

		/// <summary>
		/// Updates the start.
		/// </summary>
		/// <param name="dt">Dt.</param>
		private void startUpdate(float dt)
		{
			// Start therefore lasts a single frame; restartGame sets Start and this returns the
			// battle to Progress on the following frame.
			status = BattleStatus.Progress;
		}

		/// <summary>
		/// Updates the progress.
		/// </summary>
		/// <param name="dt">Dt.</param>
		private void progressUpdate(float dt)
		{
		}

		/// <summary>
		/// Updates the stop.
		/// </summary>
		/// <param name="dt">Dt.</param>
		private void stopUpdate(float dt)
		{
		}

		/// <summary>
		/// Updates the over.
		/// </summary>
		/// <param name="dt">Dt.</param>
		private void overUpdate(float dt)
		{
		}
		#endregion
		#endregion
	}
}
