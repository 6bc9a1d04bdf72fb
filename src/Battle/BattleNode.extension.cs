/*
 * Handles the battle screen's presentation and end-of-battle flow. CreateUISkeleton builds six
 * spine animations on child graphs; the round-start, round-end and effect methods play them, and
 * RemoveUISkeleton releases them. Shoot, hero skill and equipment skill clicks reach the player's
 * hero only while inRound is set. stopByRound sets Stop and submits results through the handler
 * for the current battle mode. The popup methods run from the notifications registered in
 * startInit and build a result window's data from the server reply and the parameters of the
 * request that was sent.
 */
using System.Collections.Generic;
using GameHTTP;
using GameLib.NotificationCenter;
using FairyGUI;
using Spine.Unity;
using Spine;
using DG.Tweening;
using UnityEngine;

namespace Battle
{
	public partial class BattleNode : GComponent
	{
		/// <summary>
		/// 回合骨骼动画
		/// </summary>
		public SkeletonAnimation RoundSa;
		/// <summary>
		/// 上效果骨骼动画
		/// </summary>
		public SkeletonAnimation EffectTopSa;
		/// <summary>
		/// 中效果骨骼动画
		/// </summary>
		public SkeletonAnimation EffectMiddleSa;
		/// <summary>
		/// 英雄死亡效果骨骼动画
		/// </summary>
		public SkeletonAnimation EffectHeroSa;
		/// <summary>
		/// 下效果骨骼动画
		/// </summary>
		public SkeletonAnimation EffectBottomSa;
		/// <summary>
		/// 提示骨骼动画
		/// </summary>
		public SkeletonAnimation TipsSa;

		/// <summary>
		/// Enemy hero index last seen by StartRoundAnimationByKof; it makes the boss warning play
		/// only once for the same enemy index.
		/// </summary>
		private int _showBossRundAinIndex;

		#region 表演Performance
		#region function
		public void ReloadBadge()
		{
		}

		public void AddSelfBadgeCount()
		{
			battleData.battleOutput.selfBadgeCount += 1;
		}

		public void AddEnemyBadgeCount()
		{
			battleData.battleOutput.enemyBadgeCount += 1;
		}


		private void registerShootButtonEvent()
		{
			shootAndSkillNode.shootButton.onClick.Add(shootButtonEvent);
			// Clearing the sound keeps the button's default click sound from playing on every
			// shot.
			shootAndSkillNode.shootButton.sound = null;
		}

		public void registerHeroSkillButtonEvent()
		{
			shootAndSkillNode.heroSkillNode.heroSkillBtn.onClick.Add(heroSkillButtonEvent);
			// The tips-animation flag comes from battleInput, so battleData must already be built
			// when this runs.
			shootAndSkillNode.heroSkillNode.IsTipsAni = battleData.battleInput.HadTipsAni;
		}

		public void reloadHeroSkillButton(HeroInstanceData heroData)
		{
			// The skill button shows the hero's first skill and is hidden entirely when the hero
			// has no skill.
			shootAndSkillNode.heroSkillNode.heroSkillBattleData = heroData.heroSkillManger.getFirstHeroSkillBattleData();
			shootAndSkillNode.heroSkillNode.visible = heroData.heroSkillManger.hadSkill;
		}

		public void heroSkillButtonTakeEffect(HeroSkillBattleData skillData)
		{
			shootAndSkillNode.heroSkillNode.heroSkillBattleData = skillData;
			// The shoot button switches to the skill icon only for skills that end on the next
			// shot; other skills leave its look unchanged.
			if (skillData.checkOverTypeStatus(BattleSkillOverType.NextShot))
			{
				shootAndSkillNode.shootButton.SetHeroSkillView(skillData.iconUrl);
			}
		}

		public void ResetHeroSkillView()
		{
			// Does nothing once this component's display object is gone, so callbacks that arrive
			// after Dispose never reach the shoot button.
			if (displayObject == null || displayObject.isDisposed)
			{
				return;
			}

			shootAndSkillNode.shootButton.ResetHeroSkillView();
		}

		public void registerEquipmentSkillButtonEvent(HeroEquipmentSkillManage skillManage)
		{
			// Handlers are removed first because they are added back only for buttons with a
			// nonzero skill id; a button reloaded without a skill ends up with no handler.
			removeRegisterEquipmentSkillButtonEvent();

			EquipmentSkillButton weaponBtn = equipmentSkillButtonNode.weaponNode;
			EquipmentSkillButton armorBtn = equipmentSkillButtonNode.armorNode;
			weaponBtn.IsTipsAni = battleData.battleInput.HadTipsAni;
			armorBtn.IsTipsAni = battleData.battleInput.HadTipsAni;

			Dictionary<string,object> weaponData = skillManage.GetWeaponData();
			weaponBtn.reloadData(weaponData);
			// A skill id of 0 marks an empty slot, which gets no click handler.
			if (weaponBtn.equipmentSkillId != 0)
			{
				weaponBtn.onClick.Add(equipmentSkillButtonEvent);
			}

			Dictionary<string,object> armorData = skillManage.GetArmorData();
			armorBtn.reloadData(armorData);
			if (armorBtn.equipmentSkillId != 0)
			{
				armorBtn.onClick.Add(equipmentSkillButtonEvent);
			}
		}

		private void removeRegisterButtonEvent()
		{
			shootAndSkillNode.shootButton.onClick.Remove(shootButtonEvent);
			shootAndSkillNode.heroSkillNode.heroSkillBtn.onClick.Remove(heroSkillButtonEvent);
			removeRegisterEquipmentSkillButtonEvent();
		}

		private void removeRegisterEquipmentSkillButtonEvent()
		{
			equipmentSkillButtonNode.weaponNode.onClick.Remove(equipmentSkillButtonEvent);
			equipmentSkillButtonNode.armorNode.onClick.Remove(equipmentSkillButtonEvent);
		}
		#endregion
		#region event response
		public void restartGame()
		{
			status = BattleStatus.Start;
		}

		/// <summary>
		/// 返回按钮点击事件
		/// </summary>
		private void backButtonEvent()
		{
			stopByRound();
		}

		/// <summary>
		/// 发射按钮点击事件
		/// </summary>
		private void shootButtonEvent()
		{
			// Clicks outside a round are dropped; inRound is set by startRound and cleared by
			// stopRound, stopPrepareRound and cleanupRound.
			if (!inRound)
			{
				return;
			}

			unitMgr.selfHero.shoot(false);
		}

		/// <summary>
		/// 英雄技能按钮点击事件
		/// </summary>
		private void heroSkillButtonEvent()
		{
			if (!inRound)
			{
				return;
			}

			// Skips the trigger while the skill button is not touchable, even though the click
			// event was raised.
			if (!shootAndSkillNode.heroSkillNode.heroSkillBtn.touchable)
			{
				return;
			}

			unitMgr.selfHero.triggerHeroSkill();
			// guide userSkill
			if (!DataHandler<GuideDataHandler>.Instance.IsGuiding && !UseSkillGuideIsComplete)
			{
				DataHandler<GuideDataHandler>.Instance.ConstraintSaveGuideData(45, 1);
			}
			// Posted on every accepted click, whether or not the guide step was saved.
			NotificationCenter.Default.Post("GuideStepBattleEndNotification");
		}

		void test()
		{
			ruleMgr.roundTime();
		}
		/// <summary>
		/// 装备技能按钮点击事件
		/// </summary>
		private void equipmentSkillButtonEvent(EventContext context)
		{
			if (!inRound)
			{
				return;
			}

			// Both equipment buttons share this handler, so the sender tells which slot was
			// clicked.
			EquipmentSkillButton btn = (EquipmentSkillButton)context.sender;
			if (btn.equipmentSkillId == 0)
			{
				return;
			}

			// UseSkill runs only when the hero accepted the trigger, so a refused skill leaves the
			// button state as it was.
			bool ret = unitMgr.selfHero.triggerEquipmentSkill(btn.equipmentSkillId);
			if (ret)
			{
				btn.UseSkill();
			}
		}

		/// <summary>
		/// 模式按钮点击事件
		/// </summary>
		private void modeButtonEvent()
		{
			ruleMgr.changeReplayState();
		}
		#endregion

		/// <summary>
		/// 开始游戏
		/// </summary>
		private void battleBegin()
		{
			// Called from BattleUpdate while the status is Prepare.
			status = BattleStatus.Start;
		}

		/// <summary>
		/// 回合结束
		/// </summary>
		public void stopByRound()
		{
			// Stop is set before anything is submitted, so the rules get the status change before
			// the end request goes out.
			status = BattleStatus.Stop;


			// userId is read from the match's user entry before that entry is stripped from
			// matchData below.
			int userId = battleData.battleInput.MatchData.dictionaryValue("user").intValue("userId");
			int logId = battleData.battleInput.logId;
			List<int> results = battleData.battleOutput.results;
			Dictionary<string, object> dic = new Dictionary<string, object>();
			dic["battleTeam"] = battleData.battleInput.UserData;

			// Only non-PVE battles send the replay together with the app version it was recorded
			// under.
			if (battleData.battleInput.battleModeType != BattleModeType.PVE)
			{
				//SOLO or KOF
				dic["replay"] = battleData.battleOutput.ReplayString;
				dic["replayVer"] = UnityEngine.Application.version;
			}

			// The user and replay entries are removed from this match data before it is sent with
			// the result.
			Dictionary<string, object> matchData = DictionaryConvert.deepCopy(battleData.battleInput.MatchData);
			//remove
			if( matchData.containsKey("user") )
			{
				matchData.Remove("user");
			}

			if( matchData.containsKey("replay") )
			{
				matchData.Remove("replay");
			}

			// Each mode ends through its own handler: cup rank and league send the results and
			// request data, league also sends the plunder gold, PVE passes only the victory flag,
			// and Test sends nothing.
			if (battleData.battleInput.battleModeType == BattleModeType.CupRank)
			{
				ConfigHandler<CupRankDataHandler>.Instance.WebBattleEnd(userId, logId, results, dic, matchData);
			}
			else if (battleData.battleInput.battleModeType == BattleModeType.League)
			{
				ConfigHandler<LeagueDataHandler>.Instance.WebBattleEnd(userId, logId, battleData.battleInput.plunderGold, results, dic, matchData);
			}
			else if (battleData.battleInput.battleModeType == BattleModeType.PVE)
			{
				DataHandler<PveDataHandler>.Instance.PveEnd(battleData.battleOutput.victory);
			}
			else if (battleData.battleInput.battleModeType == BattleModeType.Test)
			{
			}
		}


		private void popupBattleOverCupRankWindow(NotificationMessage msg = null)
		{
			// msg.UserInfo holds the server reply and msg.Source the request that was sent; any
			// error code ends here with no window.
			WebSocketMessage message = msg.UserInfo as WebSocketMessage;
			if(message.ErrorCode != MsgFormat.WebSocketMessage.Error.None)
			{
				return;
			}

			Dictionary<string, object> data = ObjectConvert.toDictionary(message.Data);
			int rewardPoolId = data.intValue("rewardPoolId");
			int rewardId = data.intValue("rewardId");

			Dictionary<string, object> backgroundData = new Dictionary<string, object>();

			Dictionary<string,object> rankInfo = data.dictionaryValue("rankInfo");
			// Cup changes exist only when the reply has rankInfo; the new cup count is floored at
			// 0, e.g. 5 cups with changeCup -8 becomes 0, not -3.
			if(rankInfo != null)
			{
				int changeCup = rankInfo.intValue("changeCup");
				int currentRank = rankInfo.intValue("currentRank");
				int enemyChangeCup = rankInfo.intValue("enemyChangeCup");

				int cup = ConfigHandler<CupRankDataHandler>.Instance.cup;
				int afterCup = Mathf.Max(0,cup + changeCup);
				ConfigHandler<CupRankDataHandler>.Instance.updateCupMyDataEvent(afterCup,currentRank);

				backgroundData["changeCup"] = changeCup;
				backgroundData["enemyChangeCup"] = enemyChangeCup;
			}

			HTTPRequest request = msg.Source as HTTPRequest;
			List<Dictionary<string, object>> heroes = new List<Dictionary<string, object>> ();

			// Per-hero results come from the fightResult JSON list in the request, not from the
			// reply.
			string fightResultString = request.Params.stringValue("fightResult");
			List<object> fightResultList = JsonParse.DeserializeObject<List<object>>(fightResultString);

			int winCount = 0;
			int loseCount = 0;
			// Entries that are neither Win nor Lose add to neither count.
			foreach(object resultObject in fightResultList)
			{
				if(resultObject.toInt() == BattleResultStatus.Win.toInt())
				{
					winCount++;
				}
				else if(resultObject.toInt() == BattleResultStatus.Lose.toInt())
				{
					loseCount++;
				}
			}

			// The overall result compares the counts: [Win, Lose, Win] gives 2 to 1 and Win; equal
			// counts, including an empty list, give Draw.
			BattleResultStatus resultStatus = BattleResultStatus.Win;
			if(winCount > loseCount)
			{
				resultStatus = BattleResultStatus.Win;
			}
			else if(winCount < loseCount)
			{
				resultStatus = BattleResultStatus.Lose;
			}
			else
			{
				resultStatus = BattleResultStatus.Draw;
			}


			string userBattleString = request.Params.stringValue("userBattle");
			Dictionary<string,object> userBattle = JsonParse.DeserializeObject<Dictionary<string,object>>(userBattleString);
			Dictionary<string, object> battleTeam = userBattle.dictionaryValue("battleTeam");
			List<object> foremanList = battleTeam.listValue("foreman");
			int index = 0;
			// Pairs each foreman of the submitted team with the fightResult entry at the same
			// position, so the first foreman gets the first result.
			foreach(object foremanObject in foremanList)
			{
				Dictionary<string,object> foremanDictionary = foremanObject.toDictionary();
				int foremanInstanceId = foremanDictionary.intValue("foremanInstanceId");
				Dictionary<string, object> heroesDictionary = new Dictionary<string, object> ()
				{
					{"foremanInstanceId", foremanInstanceId},
					{"resultStatus", fightResultList.intValue(index)}
				};
				heroes.Add(heroesDictionary);
				index++;
			}

			backgroundData.Add("resultStatus", resultStatus.toInt());
			backgroundData.Add("heroes", heroes);
			backgroundData.Add("foremanList", foremanList);
			backgroundData.Add("fightResultList", fightResultList);
			backgroundData.Add("winCount", winCount);
			backgroundData.Add("enemyUserData", battleData.battleInput.MatchData.dictionaryValue("user"));
			backgroundData.Add("battleModeType", battleData.battleInput.battleModeType.toInt());
			backgroundData.Add("isCowboyWeaker", battleData.battleInput.IsCowboyWeaker);
			backgroundData.Add("rewardPoolId", rewardPoolId);
			backgroundData.Add("rewardId", rewardId);
			// changeCup and enemyChangeCup are in this data only when rankInfo was present.
			BattleOverUI.BattleResultWindow window = new BattleOverUI.BattleResultWindow(backgroundData);
			PopupManager.Instance.ShowWindow(window);
		}

        private void popupBattleOverLeagueWindow(NotificationMessage msg = null)
        {
            WebSocketMessage message = msg.UserInfo as WebSocketMessage;
            if (message.ErrorCode != MsgFormat.WebSocketMessage.Error.None)
            {
                return;
            }

            Dictionary<string, object> data = ObjectConvert.toDictionary(message.Data);

            Dictionary<string, object> backgroundData = new Dictionary<string, object>();

            HTTPRequest request = msg.Source as HTTPRequest;

            List<Dictionary<string, object>> heroes = new List<Dictionary<string, object>>();

            string fightResultString = request.Params.stringValue("fightResult");
            List<object> fightResultList = JsonParse.DeserializeObject<List<object>>(fightResultString);

            int winCount = 0;
            int loseCount = 0;
            foreach (object resultObject in fightResultList)
            {
                if (resultObject.toInt() == BattleResultStatus.Win.toInt())
                {
                    winCount++;
                }
                else if (resultObject.toInt() == BattleResultStatus.Lose.toInt())
                {
                    loseCount++;
                }
            }

            BattleResultStatus resultStatus = BattleResultStatus.Win;
            if (winCount > loseCount)
            {
                resultStatus = BattleResultStatus.Win;
            }
            else if (winCount < loseCount)
            {
                resultStatus = BattleResultStatus.Lose;
            }
            else
            {
                resultStatus = BattleResultStatus.Draw;
            }

            // The plunder gold comes from the reply, while the per-hero results come from the
            // request.
            long plunderGold = data.longValue("plunderGold");

            Dictionary<string, object> leagueInfo = data.dictionaryValue("leagueInfo");
            if (leagueInfo != null)
            {
                bool isInstantPromote = leagueInfo.boolValue("isInstantPromote");
                int leagueConfigId = leagueInfo.intValue("leagueConfigId");
                // The promotion flag and target league are stored on the league handler, not
                // placed in the window data.
                ConfigHandler<LeagueDataHandler>.Instance.IsPromotion = isInstantPromote;
                ConfigHandler<LeagueDataHandler>.Instance.PromoteLeagueId = leagueConfigId;

                // League cups move by a fixed step taken from the overall result: Win gives +1 to
                // self and -1 to the enemy; Lose and Draw both give -1 and +1.
                int changeCup = resultStatus == BattleResultStatus.Win ? 1 : -1;
                int enemyChangeCup = resultStatus == BattleResultStatus.Win ? -1 : 1;
                backgroundData["changeCup"] = changeCup;
                backgroundData["enemyChangeCup"] = enemyChangeCup;
            }

            string userBattleString = request.Params.stringValue("userBattle");
            Dictionary<string, object> userBattle = JsonParse.DeserializeObject<Dictionary<string, object>>(userBattleString);
            Dictionary<string, object> battleTeam = userBattle.dictionaryValue("battleTeam");
            List<object> foremanList = battleTeam.listValue("foreman");
            int index = 0;
            foreach (object foremanObject in foremanList)
            {
                Dictionary<string, object> foremanDictionary = foremanObject.toDictionary();
                int foremanInstanceId = foremanDictionary.intValue("foremanInstanceId");
                Dictionary<string, object> heroesDictionary = new Dictionary<string, object>()
                {
                    {"foremanInstanceId", foremanInstanceId},
                    {"resultStatus", fightResultList.intValue(index)}
                };
                heroes.Add(heroesDictionary);
                index++;
            }

            backgroundData.Add("resultStatus", resultStatus.toInt());
            backgroundData.Add("heroes", heroes);
            backgroundData.Add("foremanList", foremanList);
            backgroundData.Add("fightResultList", fightResultList);
            backgroundData.Add("winCount", winCount);
            backgroundData.Add("plunderGold", plunderGold);
            backgroundData.Add("enemyUserData", battleData.battleInput.MatchData.dictionaryValue("user"));
            backgroundData.Add("battleModeType", battleData.battleInput.battleModeType.toInt());
            backgroundData.Add("isCowboyWeaker", battleData.battleInput.IsCowboyWeaker);
            BattleOverUI.BattleResultWindow window = new BattleOverUI.BattleResultWindow(backgroundData);
            PopupManager.Instance.ShowWindow(window);
        }

		private void popupBattleOverPveWindow(NotificationMessage msg = null)
		{
			WebSocketMessage message = msg.UserInfo as WebSocketMessage;
			if(message.ErrorCode != MsgFormat.WebSocketMessage.Error.None)
			{
				return;
			}

			Dictionary<string,object> backgroundData = new Dictionary<string, object>();

			HTTPRequest request = msg.Source as HTTPRequest;
			// PVE sends a single fightResult number: 1 maps to Win and any other value, such as 0,
			// maps to Lose.
			int result = request.Params.intValue("fightResult");

			// resultStatus goes in here as the enum itself, whereas the cup rank and league
			// windows receive it as an int.
			backgroundData.Add("resultStatus", result ==  1?BattleResultStatus.Win:BattleResultStatus.Lose);
			backgroundData.Add("enemyUserData", battleData.battleInput.MatchData.dictionaryValue("user"));
			backgroundData.Add("battleModeType", battleData.battleInput.battleModeType.toInt());
			backgroundData.Add("chapterId", battleData.battleInput.chapterId);
			backgroundData.Add("stageId", battleData.battleInput.stageId);
			backgroundData.Add("isCowboyWeaker", battleData.battleInput.IsCowboyWeaker);

			BattleOverUI.BattlePVEResultWindow window = new BattleOverUI.BattlePVEResultWindow(backgroundData);
			PopupManager.Instance.ShowWindow(window);
		}

		/// <summary>
		/// 移除UI骨骼
		/// </summary>
		public void RemoveUISkeleton()
		{
			// The spine event handler has to be detached while RoundSa is still set, and this
			// needs CreateUISkeleton to have run first.
			RoundSa.state.Event -= this.PlaySFX;
			RoundSa = null;
			EffectTopSa = null;
			EffectMiddleSa = null;
			EffectHeroSa = null;
			EffectBottomSa = null;
			TipsSa = null;
		}

		/// <summary>
		/// 创建UI骨骼
		/// </summary>
		public void CreateUISkeleton()
		{
			// The shoot button builds its own spine animations and is handed this node.
			shootAndSkillNode.shootButton.CreateUISkeleton(this);
			// Each graph gets an animation from the cached resource named by its key and starts on
			// "normal" on track 0 without looping; the four effect graphs share EffectKey and
			// differ only in the animation played on them later.
			RoundSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph(RoundKey, 2, topRoundNode.roundSaGraph);
			RoundSa.setAnimationForTrack(0, AnimationNameNormal, false);
			// Spine events from the round animation are turned into sounds through PlaySFX.
			RoundSa.state.Event += this.PlaySFX;

			EffectTopSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph(EffectKey, 2, effectTopNode.saGraph);
			EffectTopSa.setAnimationForTrack(0, AnimationNameNormal, false);

			EffectMiddleSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph(EffectKey, 2, effectMiddleNode.saGraph);
			EffectMiddleSa.setAnimationForTrack(0, AnimationNameNormal, false);

			EffectHeroSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph(EffectKey, 2, effectHeroNode.saGraph);
			EffectHeroSa.setAnimationForTrack(0, AnimationNameNormal, false);

			EffectBottomSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph(EffectKey, 2, effectBottomNode.saGraph);
			EffectBottomSa.setAnimationForTrack(0, AnimationNameNormal, false);

			TipsSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph(TipsKey, 2, tipsNode.saGraph);
			TipsSa.setAnimationForTrack(0, AnimationNameNormal, false);
		}

		#region 骨骼动画特效声音
		private void PlaySFX(TrackEntry trackEntry, Spine.Event e)
		{
			// Passes the Spine event's string form to the sound manager.
			string eventString = e.ToString();
			GameSoundManager.handlerSpineEvent(eventString);
		}

		#endregion


		/// <summary>
		/// 播放开始动画
		/// </summary>
		/// <returns>动画时长 eg:1S.</returns>
		/// <param name="round"></param>
		/// <param name="selfHeroIndex"></param>
		/// <param name="enemyHeroIndex"></param>
		/// <param name="enemyIsBoss"></param>
		public float StartRoundAnimation(int round, int selfHeroIndex, int enemyHeroIndex, bool enemyIsBoss)
		{
			// PVE uses the KOF-style sequence, the only path that reads enemyIsBoss; every other
			// mode plays the numbered solo rounds.
			if (battleData.battleInput.battleModeType == BattleModeType.PVE)
			{
				return StartRoundAnimationByKof(round, selfHeroIndex, enemyHeroIndex, enemyIsBoss);
			}
			else
			{
				return StartRoundAnimationBySolo(round, selfHeroIndex, enemyHeroIndex);
			}
		}

		float StartRoundAnimationByKof(int round, int selfHeroIndex, int enemyHeroIndex, bool enemyIsBoss)
		{
			// A boss at the index already recorded gets the plain fight animation, e.g. two calls
			// with boss index 2 play warning and then fight; any other index is recorded.
			if(_showBossRundAinIndex == enemyHeroIndex && enemyIsBoss)
			{
				enemyIsBoss = false;
			}
			else
			{
				_showBossRundAinIndex = enemyHeroIndex;
			}

			bool isFirst = round == 1;

			// Units are prepared at once here, unlike the solo path, which prepares them inside
			// its delayed callback.
			unitMgr.prepareRound(round, selfHeroIndex, enemyHeroIndex);

			// The shoot button's show-in plays only on round 1; its duration counts toward the
			// returned time.
			float shootShowInTime = isFirst ? shootAndSkillNode.shootButton.playShootShowIn() : 0;

			float playShootRoundInTime = 0;

			string aniName = enemyIsBoss ? RoundAnimationNameWarning : RoundAnimationNameFight;
			// After round 1 the round graph stays hidden unless the enemy is a boss; on round 1 it
			// appears when the delayed callback fires.
			topRoundNode.roundSaGraph.visible = !isFirst;
			if (isFirst)
			{
				float delayTime = 0.5f;
				// Round 1 uses a fixed time, the 0.5 s delay plus the 1.9666667 s opening
				// animation, 2.4666667 s in all, instead of the duration setAnimation reports.
				playShootRoundInTime = delayTime + /*开始动画时间*/1.9666667f;
				Sequence sequence = FairyGUIAction.CreateSequence(this);
				sequence.AppendInterval(delayTime);
				sequence.AppendCallback(() =>
					{
						topRoundNode.roundSaGraph.visible = true;
						RoundSa.setAnimation(aniName, false, 0, 0);
					});
			}
			else if (enemyIsBoss)
			{
				topRoundNode.roundSaGraph.visible = true;
				// A later boss round plays the warning at once and uses its reported duration.
				playShootRoundInTime = RoundSa.setAnimation(aniName, false, 0, 0f);
			}

			if(isFirst)
			{
				// On round 1 prepareDrawGun runs 2.8 s after this call, apart from the time
				// returned.
				Sequence enableShootByShootShowInTime = FairyGUIAction.CreateSequence(this);
				enableShootByShootShowInTime.AppendInterval(/*总开场动画时长*/2.8f);
				enableShootByShootShowInTime.OnComplete(() =>
					{
						unitMgr.prepareDrawGun();
					});
			}
			// Returns the longer of the two times plus 0.8 s: round 1 with a 1 s show-in gives
			// 2.4666667 + 0.8 = 3.2666667; a later non-boss round gives only 0.8.
			return Mathf.Max(shootShowInTime, playShootRoundInTime) + /*开场动画后留出来的间隔时间*/0.8f;
		}

		float StartRoundAnimationBySolo(int round, int selfHeroIndex, int enemyHeroIndex)
		{
			// The solo path plays the show-in on every round.
			float shootShowInTime = shootAndSkillNode.shootButton.playShootShowIn();

			// Round names stop at 5: round 3 plays "round3" and round 7 plays "round5".
			int realRound = Mathf.Min(5, round);
			string animationName = string.Format(RoundAnimationNameRound, realRound);
			float playShootRoundInTime = RoundSa.setAnimation(animationName, false, 0, 0f);

			// Round 1 sets the label and prepares units at once; later rounds wait 0.5 s. The
			// second interval is 2.8 s minus that delay, so prepareDrawGun always fires 2.8 s
			// after the call.
			float delayTime = round == 1 ? 0 : 0.5f;
			Sequence sequence = FairyGUIAction.CreateSequence(this);
			sequence.AppendInterval(delayTime);
			sequence.AppendCallback(() =>
				{
					roundLabel.text = string.Format(Common.LocalizedStringForKey("round {0}"), round);
					unitMgr.prepareRound(round, selfHeroIndex, enemyHeroIndex);
				});

			sequence.AppendInterval(/*总开场动画时长*/2.8f - delayTime);
			sequence.OnComplete(() =>
				{
					unitMgr.prepareDrawGun();
				});

			// The opening effects play only on round 1.
			if(round == 1)
			{
				EffectTopSa.setAnimationForTrack(0, EffectAnimationNameTop, false);
				if (battleData.battleInput.battleModeType != BattleModeType.PVE)
				{
					EffectMiddleSa.setAnimationForTrack(0, EffectAnimationNameMiddle, false);
					EffectBottomSa.setAnimationForTrack(0, EffectAnimationNameBottom, false);
				}
				else
				{
					// 避免KOF战场出现bug
					EffectMiddleSa.graph.visible = false;
					EffectBottomSa.graph.visible = false;
				}
			}

			// No trailing gap is added here, unlike the KOF path.
			return Mathf.Max(shootShowInTime, playShootRoundInTime);
		}

		/// <summary>
		/// 播放回合结束击杀动画
		/// </summary>
		/// <returns>动画时长 eg:1S.</returns>
		public float StopRoundKOAnimation()
		{
			// Returns the duration from setAnimation so callers can wait for the KO animation to
			// finish.
			return RoundSa.setAnimation(RoundAnimationNameKo, false, 0, 0f);
		}

		/// <summary>
		/// 播放回合结束平局动画
		/// </summary>
		/// <returns>动画时长 eg:1S.</returns>
		public float StopRoundDrawAnimation()
		{
			return RoundSa.setAnimation(RoundAnimationNameDraw, false, 0, 0f);
		}

		public void StopRoundShootAnimation()
		{
			shootAndSkillNode.shootButton.StopRoundShootAnimation();
		}

		public void RecoverShootAnimation()
		{
			shootAndSkillNode.shootButton.RecoverShootAnimation();
		}

		public void ForbidShootAnimation()
		{
			shootAndSkillNode.shootButton.ForbidShootAnimation();
		}

		public void ShootDamgeAnimation(bool isMaxDamageLevel)
		{
			shootAndSkillNode.shootButton.ShootDamgeAnimation(isMaxDamageLevel);
		}

		public void PlayShakeAnimation()
		{
			// Plays the horizontal shake transition bound at index 0 in ConstructFromXML.
			shakeAnimation.Play();
		}

		/// <summary>
		/// 播放英雄死亡攻击动画
		/// </summary>
		public void HeroDeathEffectAnimation()
		{
			EffectHeroSa.setAnimationForTrack(0, EffectAnimationNameHero, false);
		}

		/// <summary>
		/// 播放子弹不足英雄提示动画
		/// </summary>
		public void ShowBulletIsNotEnoughTips()
		{
			// The tip animation and the bullets-loaded sound start together.
			TipsSa.setAnimationForTrack(0, TipsAnimationNameNotEnough, false);
			GameSoundManager.playSFX(CommonDefine.BulletsLoadedSFX);
		}

		public void playUseHeroSkillAnimation(bool isSelf)
		{
			// Self and enemy use separate transitions on the bottom effect node.
			if(isSelf)
			{
				effectBottomNode.selfBgAnimation.Play();
			}
			else
			{
				effectBottomNode.enemyBgAnimation.Play();
			}
		}
		#endregion
	}
}
