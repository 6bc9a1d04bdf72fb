/*
 * Drives one battle-mode card that shows the league, championship (cup rank), PVE adventure or
 * trials entry, chosen by setting battlePrepareType. Setting the mode runs that mode's reload,
 * which checks guide completion and system unlock, picks a page on the status controller, fills
 * labels and wires click handlers that open the mode's window. Awake runs after base construction,
 * so the child fields bound in ConstructFromXML are already set when it registers notification
 * handlers; each handler acts only when the current mode matches. While the card is on stage, a
 * one-second timer refreshes countdowns or the adventure reward list for the selected page.
 * Dispose unregisters the handlers, stops the timer and releases the formatter and unlock
 * animation.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using FairyGUI;
using FairyGUI.Utils;
using GameHTTP;
using GameLib.NotificationCenter;
using Spine;
using Spine.Unity;
using CommonUI;
using PVEUI;
using UnityEngine;
using com.google.protobuf.datum;


namespace EducationUI
{
    using Controller = FairyGUI.Controller;
    using Window = FairyGUI.Window;

    public class BattleRankCellNode : GComponent
    {
        /// <summary>
        /// Created in Awake and disposed in onDestroy; updateTime uses it to turn remaining-time
        /// values into label text.
        /// </summary>
        private DateTimeFormatter _dateTimeFormatter;

        /// <summary>
        /// When false while guide 3 is running, getLeagueIsUnlock reports the league as locked.
        /// Callers set it to true to let the league show as unlocked during that guide. Awake
        /// resets it to false.
        /// </summary>
        public bool guidePlayUnlockAni;

        /// <summary>
        /// Rich-text image tags passed as extra format arguments to the localized trials strings,
        /// so the translated text can place the icons.
        /// </summary>
        const string GoldIcon = "<img src='ui://CommonUI/GoldIcon' width='70' height='70'/>";
        const string TierMaterialIcon = "<img src='ui://CommonUI/TierMaterial' width='70' height='70'/>";

        /// <summary>
        /// The Spine animation currently playing the unlock effect, kept so its event handler can
        /// be detached before it is replaced or the card is disposed.
        /// </summary>
        private SkeletonAnimation _unlockSa;

        /// <summary>
        /// Current mode; it decides which reload runs and which notifications the card reacts to.
        /// </summary>
        private BattleModeType _battlePrepareType;

        /// <summary>
        /// Pending PVE product counts shared by updateTime, pveReload, the collect handler and
        /// rendererRewardItems. The renderer indexes into it, so it must be assigned before
        /// rewardList.numItems is set.
        /// </summary>
        private List<ObjectKeyCount> _productLineList;

        /// <summary>
        /// Its page names ("adventure", "leagueRanking", "championLog" and so on) select the
        /// visible layout, and updateTime branches on them.
        /// </summary>
        public Controller status;
        public GLoader bg;
        public GLoader leagueRankIcon;
        public GTextField chapterLabel;
        public GGroup pveGroup;
        public GRichTextField championRankingLabel;
        public GTextField endDesLabel;
        public GTextField timeLabel;
        public GImage mask;
        public GTextField preparingTimeLabel;
        public GTextField preparingDesLabel;
        public GGroup preparingGroup;
        public GTextField stageLabel;
        public GRichTextField lockTopLabel;
        public GImage lockedIcon;
        public GTextField unlockDesLabel;
        public GRichTextField pveRewardLabel;
        public BattleRankSpeedNode pveSpeedUpPropsNode;
        public GGroup pveRewardGroup;
        public GTextField trialLevelLabel;
        public GRichTextField leguaeRankingLabel;
        public GRichTextField trialsRankingLabel;
        public GRichTextField championRewardLabel;
        public BattleRankSpeedNode championSpeedUpPropsNode;
        public GGroup championGroup;
        public GRichTextField leagueRewardLabel;
        public BattleRankSpeedNode leagueSpeedUpPropsNode;
        public GRichTextField leagueRewardLabel1;
        public GGroup leagueGroup;
        public GRichTextField trialsRewardLabel;
        public GRichTextField trialsRewardLabel1;
        public WordsNode scrollWords;
        public GButton getBtn;
        public GList rewardList;

        public const string URL = "ui://i5c3g3lsqbwfadihx";

        /// <summary>
        /// Returns true only when guide 3 is complete, the card is not inside guide 3 waiting for
        /// the unlock animation, and the "league" system is unlocked.
        /// </summary>
        private bool getLeagueIsUnlock()
        {
            GuideDataHandler gdh = DataHandler<GuideDataHandler>.Instance;
            bool guideLeagueAccomplish = gdh.GetGuideComplete(3);
            if (!guideLeagueAccomplish)
            {
                return false;
            }
            // While guide 3 itself is the active guide, the league stays locked until
            // guidePlayUnlockAni is set, so the unlock animation can be shown first.
            if (gdh.IsGuiding && gdh.CurrentGuideData != null 
                              && gdh.CurrentGuideData.GuideConfig.Id == 3 && !guidePlayUnlockAni)
            {
                return false;
            }
            return DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("league", null);
        }

        /// <summary>
        /// Same two-step gate as the other unlock checks: guide 16 must be complete, then the
        /// "cupRank" system must be unlocked.
        /// </summary>
        private bool getCupRankIsUnlock()
        {
            bool guideAccomplish = DataHandler<GuideDataHandler>.Instance.GetGuideComplete(16);
            if (!guideAccomplish)
            {
                return false;
            }
            return DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("cupRank", null);
        }

        private bool getPveIsUnlock()
        {
           

            // Guide 23 must be complete before the "pveBattle" unlock state is even consulted.
            bool guideAccomplish = DataHandler<GuideDataHandler>.Instance.GetGuideComplete(23);
            if (!guideAccomplish)
            {
                return false;
            }
            return DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("pveBattle", null);
        }

        private bool getTrialsUnlock()
        {
            // Guide 40 gates trials ahead of the "caveOfTrials" unlock check.
            bool guideAccomplish = DataHandler<GuideDataHandler>.Instance.GetGuideComplete(40);
            if (!guideAccomplish)
            {
                return false;
            }
            return DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("caveOfTrials", null);
        }

        /// <summary>
        /// Detaches playAnimationEvent and drops the reference. Calling it with no animation
        /// present does nothing, so it can be called repeatedly.
        /// </summary>
        public void removeUnlockSaEvent()
        {
            if (_unlockSa != null)
            {
                _unlockSa.state.Event -= playAnimationEvent;
                _unlockSa = null;
            }
        }

        /// <summary>
        /// Any previous animation's handler is detached first, so only one animation can reload the
        /// card. The new one is placed 26 units above the centre; for a 400 by 200 card that is
        /// (200, 74). runRemoveActionByAnimation returns the "ui1" duration, and the sequence waits
        /// that long before calling the callback. The sequence is still created when no callback is
        /// given.
        /// </summary>
        public void playLeagueUnlockAnimation(TweenCallback callback = null)
        {
            removeUnlockSaEvent();
            _unlockSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_237", 2);
            AddChild(_unlockSa.graph);
            lockedIcon.visible = false;
            _unlockSa.graph.xy = new Vector2(actualWidth / 2, actualHeight / 2 - 26);
            _unlockSa.state.Event += playAnimationEvent;
            float time = _unlockSa.runRemoveActionByAnimation("ui1");

            Sequence seq = FairyGUIAction.CreateSequence(this);
            seq.AppendInterval(time);
            if (callback != null)
            {
                seq.OnComplete(callback);

            }

        }

        /// <summary>
        /// Only the "UnlockComplete" event reloads the current mode. The card therefore switches
        /// from its locked to its unlocked page at the moment the animation fires that event, not
        /// when the sequence ends.
        /// </summary>
        private void playAnimationEvent(Spine.TrackEntry trackEntry, Spine.Event e)
        {
            if (e.Data.Name == "UnlockComplete")
            {
                if (_battlePrepareType == BattleModeType.League)
                {
                    leagueReload();
                }
                else if (_battlePrepareType == BattleModeType.CupRank)
                {
                    championshipReload();
                }
                else if (_battlePrepareType == BattleModeType.PVE)
                {
                    pveReload();
                }
                else if (_battlePrepareType == BattleModeType.Trial)
                {
                    trialsReload();
                }
            }
        }

        /// <summary>
        /// The setter reloads even when the value is unchanged. A mode other than the four handled
        /// ones stores the value without touching the view.
        /// </summary>
        public BattleModeType battlePrepareType
        {
            get { return _battlePrepareType; }
            set
            {
                _battlePrepareType = value;
                if (_battlePrepareType == BattleModeType.PVE)
                {
                    pveReload();
                }
                else if (_battlePrepareType == BattleModeType.CupRank)
                {
                    championshipReload();
                }
                else if (_battlePrepareType == BattleModeType.League)
                {
                    leagueReload();
                }
                else if (_battlePrepareType == BattleModeType.Trial)
                {
                    trialsReload();
                }
            }
        }

        public override void ConstructFromResource()
        {
            // Awake is called only after the base has built the component, because it uses
            // rewardList and the other bound children.
            base.ConstructFromResource();
            Awake();
        }

        public override void Dispose()
        {
            // Cleanup runs before base.Dispose, while this object is still the key its
            // notifications were registered under.
            onDestroy();
            base.Dispose();
        }

        private void onDestroy()
        {
            // Removes every notification that Awake registers. The timer is removed here as well,
            // in case the card is disposed while still on stage.
            removeUnlockSaEvent();
            NotificationCenter.Default.RemoveRegister("TrialStageBattleEndReloadNotification", this);
            NotificationCenter.Default.RemoveRegister("GetDefenseLogListByMessageNotification", this);
            NotificationCenter.Default.RemoveRegister("UnlockSystemReloadData", this);
            NotificationCenter.Default.RemoveRegister("GetLeagueRankListNotification", this);
            NotificationCenter.Default.RemoveRegister("GetCupRankDefenseLogListNotification", this);
            NotificationCenter.Default.RemoveRegister("GetLeagueDefenseLogListNotification", this);
            NotificationCenter.Default.RemoveRegister("PveStageBattleCollectNotification", this);
            NotificationCenter.Default.RemoveRegister("reloadBattleEnterNotification", this);
            NotificationCenter.Default.RemoveRegister("BackHomeGuideCheckNotification", this);
            NotificationCenter.Default.RemoveRegister("TrialStageBattleEndNotification", this);
            NotificationCenter.Default.RemoveRegister("GetBeatenMessageDefenseLogListNotification", this);

            Timers.inst.Remove(updateTime);

            // The null check keeps a second Dispose from failing, because the field is cleared
            // after the first one.
            if (_dateTimeFormatter != null)
            {
                _dateTimeFormatter.Dispose();
            }
            _dateTimeFormatter = null;
        }

        void Awake()
        {
            // guidePlayUnlockAni is reset and the list renderer is bound before any handler can
            // fire a reload.
            _dateTimeFormatter = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Auto);
            guidePlayUnlockAni = false;
            rewardList.itemRenderer = rendererRewardItems;

            onAddedToStage.Add(AddedToStage);
            onRemovedFromStage.Add(RemovedFromStage);

            NotificationCenter.Default.Register("UnlockSystemReloadData", this, delegate (NotificationMessage msg)
            {
                // Only a "league" unlock is handled. Other systems reach their unlocked state
                // through their own notifications or the mode setter.
                string unltype = ObjectConvert.toString(msg.Source);
                if (unltype == "league")
                {
                    if ((int) _battlePrepareType == (int) BattleModeType.League)
                    {
                        leagueReload();
                        updateTime();
                    }
                }
            
            });

            NotificationCenter.Default.Register("GetLeagueRankListNotification", this, delegate(NotificationMessage msg)
            {
                // These handlers read msg.UserInfo as an HTTPMessage and do nothing when the
                // request failed.
                HTTPMessage message = msg.UserInfo as HTTPMessage;
                if (message.ErrorCode != ServerErrorCode.Success)
                {
                    return;
                }

                if ((int) _battlePrepareType == (int) BattleModeType.League)
                {
                    leagueReload();
                    updateTime();
                }
            });

            NotificationCenter.Default.Register("GetCupRankDefenseLogListNotification", this, delegate(NotificationMessage msg)
            {
                HTTPMessage message = msg.UserInfo as HTTPMessage;
                if (message.ErrorCode != ServerErrorCode.Success)
                {
                    return;
                }
                if ((int) _battlePrepareType == (int) BattleModeType.CupRank)
                {
                    updateCupRankLog(ConfigHandler<CupRankDataHandler>.Instance.getDefenseLogsStatus());
                }
            });

            // Unlike the HTTP-based handlers, this one has no error check and refreshes the
            // championship log whenever the mode is CupRank.
            NotificationCenter.Default.Register("GetDefenseLogListByMessageNotification", this, delegate(NotificationMessage msg)
            {
                if ((int) _battlePrepareType == (int) BattleModeType.CupRank)
                {
                    updateCupRankLog(ConfigHandler<CupRankDataHandler>.Instance.getDefenseLogsStatus());
                }
            });

            NotificationCenter.Default.Register("GetLeagueDefenseLogListNotification", this, delegate(NotificationMessage msg)
            {
                HTTPMessage message = msg.UserInfo as HTTPMessage;
                if (message.ErrorCode != ServerErrorCode.Success)
                {
                    return;
                }
                if ((int) _battlePrepareType == (int) BattleModeType.League)
                {
                    updateLeagueLog(ConfigHandler<LeagueDataHandler>.Instance.getDefenseLogsStatus());
                }
            });

            NotificationCenter.Default.Register("GetBeatenMessageDefenseLogListNotification", this, delegate(NotificationMessage msg)
            {
                if ((int)_battlePrepareType == (int)BattleModeType.League)
                {
                    updateLeagueLog(ConfigHandler<LeagueDataHandler>.Instance.getDefenseLogsStatus());
                }
            });

            NotificationCenter.Default.Register("PveStageBattleCollectNotification", this, delegate(NotificationMessage msg)
            {
                // Touch is restored before the error check, because getAdventureReward disables it
                // while the collect request is pending. Both success and failure therefore make
                // the card clickable again.
                this.touchable = true;
                WebSocketMessage message = msg.UserInfo as WebSocketMessage;
                if (message.ErrorCode != ServerErrorCode.Success)
                {
                    return;
                }

                if ((int) _battlePrepareType == (int) BattleModeType.PVE)
                {
                    // If a popup window is on top after TriggerAniOption, the handler returns
                    // early, which skips both the fly animations and the updateTime call below.
                    PopupManager.Instance.TriggerAniOption();
                    
                    if (PopupManager.Instance.GetTopWindow() != null)
                    {
                        return;
                    }
                    // For each product line, a point is built from the row icon's size and
                    // position, converted to root coordinates, and used as the start of the
                    // collect animation. This assumes rewardList has at least as many children as
                    // the list has entries.
                    for (int i = 0; i < _productLineList.Count; ++i)
                    {
                        RewardHoriNode node = rewardList.GetChildAt(i) as RewardHoriNode;
                        ObjectKeyCount okc = _productLineList[i];
                        Vector2 iconXy = new Vector2(node.resourceIcon.width + node.resourceIcon.x, node.resourceIcon.height / 2 + node.y);
                        UnityEngine.Vector2 position = node.resourceIcon.TransformPoint(iconXy, root);
                        GlobalController.Instance.CollectObjectAnimation(okc, position, Vector2.one, true);
                    }
                }
                // Refreshes the adventure list and get button once the collect has succeeded.
                updateTime();
            });

            NotificationCenter.Default.Register("reloadBattleEnterNotification", this, delegate(NotificationMessage msg)
            {
                if ((int) _battlePrepareType == (int) BattleModeType.PVE)
                {
                    pveReload();
                }
            });

            NotificationCenter.Default.Register("BackHomeGuideCheckNotification", this, delegate(NotificationMessage msg)
            {
                if ((int) _battlePrepareType == (int) BattleModeType.PVE)
                {
                    pveReload();
                }
            });

            // Both trial notifications lead to the same reload, so either one refreshes the
            // displayed layer.
            NotificationCenter.Default.Register("TrialStageBattleEndNotification", this, delegate(NotificationMessage msg)
            {
                if ((int) _battlePrepareType == (int) BattleModeType.Trial)
                {
                    trialsReload();
                }
            });

            NotificationCenter.Default.Register("TrialStageBattleEndReloadNotification", this, delegate(NotificationMessage msg)
            {
                if ((int)_battlePrepareType == (int)BattleModeType.Trial)
                {
                    trialsReload();
                }
            });

            
        }

        /// <summary>
        /// Refreshes immediately so labels are correct on the first frame, then repeats every
        /// second. With FairyGUI's Timers, a repeat of 0 means the timer runs until removed.
        /// </summary>
        void AddedToStage()
        {
            updateTime();
            Timers.inst.Add(1, 0, updateTime);
        }

        void RemovedFromStage()
        {
            // Stops the refresh while the card is off stage. AddedToStage starts it again.
            Timers.inst.Remove(updateTime);
        }

        /// <summary>
        /// Branches on the selected page, not on the mode, so the locked, log and trials pages get
        /// no periodic update. "championLocked" still shows the cup-rank countdown.
        /// </summary>
        void updateTime(object param = null)
        {
            string page = status.selectedPage;
            
            if (page == "championRanking" || page == "championLocked")
            {
                timeLabel.text = _dateTimeFormatter.GetFormatString(ConfigHandler<CupRankDataHandler>.Instance.remainingTime);
            }
            else if (page == "leagueRanking")
            {
                timeLabel.text = _dateTimeFormatter.GetFormatString(ConfigHandler<LeagueDataHandler>.Instance.RemainingTime);
            }
            else if (page == "leaguePreparing")
            {
                preparingTimeLabel.text = _dateTimeFormatter.GetFormatString(ConfigHandler<LeagueDataHandler>.Instance.SettleRemainingTime);
            }
            else if (page == "adventure")
            {
                // On the adventure page the product list is fetched again every tick, and setting
                // numItems re-renders the rows. Counts [] hide the button, [0, 0] show it grayed
                // and untouchable, and [0, 5] make it active.
                _productLineList = DataHandler<PveDataHandler>.Instance.getProductLineKeyCount();
                var length = _productLineList.Count;
                rewardList.numItems = length;
                ObjectKeyCount value = _productLineList.Find(x => x.Count > 0);
                getBtn.grayed = (value == null);
                getBtn.touchable = !(value == null);
                getBtn.visible = (length != 0);
            }
        }

        void championshipReload()
        {
            // The speed-up icon is configured before the unlock check, so it is filled on both the
            // locked and the unlocked page.
            ObjectConfig championshipObjectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig("speedUpProps4");
            SpeedUpPropsIconNode championItemIconNode = championSpeedUpPropsNode.speedUpPropsNode as SpeedUpPropsIconNode;
            championItemIconNode.Config = championshipObjectConfig;

            bool unlock = getCupRankIsUnlock();
            if (!unlock)
            {
                status.selectedPage = "championLocked";
                int lockLv = DataHandler<UnlockSystemDataHandler>.Instance.GetUnlockLevel("cupRank");
                int unlockExp = DataHandler<UnlockSystemDataHandler>.Instance.GetUnlockExp("cupRank");
                // A non-zero unlock exp selects the two-argument message with exp and level. Zero
                // falls back to the level-only message.
                if (unlockExp != 0)
                {
                    string format = Common.LocalizedStringForKey("unlock at exp {0} in Lv.{1}", true);
                    unlockDesLabel.text = string.Format(format, ObjectConvert.toMPString(unlockExp), lockLv);
                }
                else
                {
                    string format = Common.LocalizedStringForKey("UNLOCK AT LV.{0}", true);
                    unlockDesLabel.text = string.Format(format, lockLv);
                }
                
            }
            else
            {
                status.selectedPage = "championRanking";
                championRankingLabel.text = Common.LocalizedStringForKey("CHAMPIONSHIP RANKING");
                // The handler is removed before it is added, so repeated reloads never stack
                // duplicate window openers.
                onClick.Remove(showChampionWindow);
                onClick.Add(showChampionWindow);
                // Runs after the page is set to "championRanking" and may switch it to
                // "championLog" when there is a new defense log.
                updateCupRankLog(ConfigHandler<CupRankDataHandler>.Instance.getDefenseLogsStatus());
            }
        }

        void leagueReload()
        {
            ObjectConfig leagueItemObjectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig("speedUpProps5");
            SpeedUpPropsIconNode champItemIconNode = leagueSpeedUpPropsNode.speedUpPropsNode as SpeedUpPropsIconNode;
            champItemIconNode.Config = leagueItemObjectConfig;
            
            bool unlock = getLeagueIsUnlock();
            if (!unlock)
            {
                status.selectedPage = "leagueLocked";
                int lockLv = DataHandler<UnlockSystemDataHandler>.Instance.GetUnlockLevel("league");
                int unlockExp = DataHandler<UnlockSystemDataHandler>.Instance.GetUnlockExp("league");
                if (unlockExp != 0)
                {
                    string format = Common.LocalizedStringForKey("unlock at exp {0} in Lv.{1}", true);
                    unlockDesLabel.text = string.Format(format, ObjectConvert.toMPString(unlockExp), lockLv);
                }
                else
                {
                    string format = Common.LocalizedStringForKey("UNLOCK AT LV.{0}", true);
                    unlockDesLabel.text = string.Format(format, lockLv);
                }
                
                // The locked league page still shows the current league's rank icon.
                int leagueId = ConfigHandler<LeagueDataHandler>.Instance.LeagueId;
                LeagueConfig lc = ConfigHandler<LeagueDataHandler>.Instance.getLeagueData(leagueId);
                leagueRankIcon.url = lc.ResourceUrl;

            }
            else
            {
                // updateLeagueLog picks the log or ranking page first, then reloadLeagueView may
                // replace it with "leaguePreparing". While IsSetting is true, updateLeagueLog
                // returns early and leaves that choice to reloadLeagueView.
                updateLeagueLog(ConfigHandler<LeagueDataHandler>.Instance.getDefenseLogsStatus());
                reloadLeagueView();
            }
        }

        public void pveReload()
        {
            bool unlock = getPveIsUnlock();

            // Sets the speed-up icon before the page choice, so both adventure pages are covered.
            ObjectConfig pveItemObjectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig("speedUpProps5");
            SpeedUpPropsIconNode pveItemIconNode = pveSpeedUpPropsNode.speedUpPropsNode as SpeedUpPropsIconNode;
            pveItemIconNode.Config = pveItemObjectConfig;
            
            status.selectedPage = unlock ? "adventure" : "adventureLocked";
            if (!unlock)
            {
                int lockLv = DataHandler<UnlockSystemDataHandler>.Instance.GetUnlockLevel("pveBattle");
                int unlockExp = DataHandler<UnlockSystemDataHandler>.Instance.GetUnlockExp("pveBattle");
                if (unlockExp != 0)
                {
                    string format = Common.LocalizedStringForKey("unlock at exp {0} in Lv.{1}", true);
                    unlockDesLabel.text = string.Format(format, ObjectConvert.toMPString(unlockExp), lockLv);
                }
                else
                {
                    string format = Common.LocalizedStringForKey("UNLOCK AT LV.{0}", true);
                    unlockDesLabel.text = string.Format(format, lockLv);
                }
                
            }
            else
            {
                PveDataHandler pdh = DataHandler<PveDataHandler>.Instance;
                
                PveData data = pdh.PveUserData;
                int chapterId = data.ChapterId;
                int stageId = data.StageId; 
                
                
                // After a new map unlock, chapter and stage saved in user defaults take priority.
                // A stored 0 means no saved value, and the server's values are kept.
                bool mapUnlock = AdventureCommon.newMapUnlock();

                if (mapUnlock)
                {
                    int lastChapterId = Common.IntegerFromUserDefaults("lastChapterIdKey");
                    int lastStageId = Common.IntegerFromUserDefaults("lastStageIdKey");
                    if (lastChapterId != 0)
                    {
                        chapterId = lastChapterId;
                    }
                    if (lastStageId != 0)
                    {
                        stageId = lastStageId;
                    }
                    
                }
                
                bg.url = UIPackage.NormalizeURL("ui://EducationUI/PVEBgC" + chapterId);
                chapterLabel.text = string.Format(Common.LocalizedStringForKey("C[color=#FF6000]{0}[/color]", true), chapterId);

                PveStageListData stageData = pdh.getStageData(stageId);
                string str = Common.LocalizedStringForKey("STAGE [color=#FF6000]{0}[/color]", true);
                stageLabel.text = string.Format(str, Common.LocalizedStringForKey(stageData.Name));

                // The list is stored before numItems is set, because setting numItems calls
                // rendererRewardItems, which reads it.
                _productLineList = pdh.getProductLineKeyCount();
                rewardList.numItems = _productLineList.Count;

                // Handlers are removed before being added, so a card reloaded many times opens one
                // window and sends one collect per click.
                getBtn.onClick.Remove(getAdventureReward);
                bg.onClick.Remove(showAdventureWindow);
                
                getBtn.onClick.Add(getAdventureReward);
                bg.onClick.Add(showAdventureWindow);
            }
        }

        void trialsReload()
        {
            // The click handler is removed before the unlock check, so a locked trials card does
            // not open the window.
            onClick.Remove(showTrialsWindow);
           
            bool unlock = getTrialsUnlock();
            status.selectedPage = unlock ? "trials" : "trialsLocked";
            if (!unlock)
            {
                int lockLv = DataHandler<UnlockSystemDataHandler>.Instance.GetUnlockLevel("caveOfTrials");
                int unlockExp = DataHandler<UnlockSystemDataHandler>.Instance.GetUnlockExp("caveOfTrials");
               
                if (unlockExp != 0)
                {
                    string format = Common.LocalizedStringForKey("unlock at exp {0} in Lv.{1}", true);
                    unlockDesLabel.text = string.Format(format, ObjectConvert.toMPString(unlockExp), lockLv);
                }
                else
                {
                    string format = Common.LocalizedStringForKey("UNLOCK AT LV.{0}", true);
                    unlockDesLabel.text = string.Format(format, lockLv);
                }
                // The two icon tags are passed as format arguments even though the localized key
                // is plain text, so a translation can embed them.
                lockTopLabel.text = string.Format(Common.LocalizedStringForKey("Trial is not open yet !", true), TierMaterialIcon, GoldIcon);
            }
            else
            {
                trialsRankingLabel.text = string.Format(Common.LocalizedStringForKey("CAVE OF TRIALS", true), TierMaterialIcon, GoldIcon);
                // Shows the player's current trial layer taken from TrialUserData.
                trialLevelLabel.text = string.Format(Common.LocalizedStringForKey("LEVEL [color=#FF6000]{0}[/color]", true), DataHandler<TrialDataHandler>.Instance.TrialUserData.LayerId);
                onClick.Add(showTrialsWindow);
            }
        }

        void updateLeagueLog(bool isNew)
        {
            // While the league is in its setting phase, nothing is changed here, which keeps the
            // "leaguePreparing" page chosen by reloadLeagueView.
            if (ConfigHandler<LeagueDataHandler>.Instance.IsSetting)
            {
                return;
            }

            status.selectedPage = isNew ? "leagueLog" : "leagueRanking";
            if (isNew)
            {
                // The page switches to "leagueLog" even when there is no new defender to announce;
                // the scrolling text only plays when one exists.
                LeagueDefenseData v = ConfigHandler<LeagueDataHandler>.Instance.getNewDefensePlayer();
				if (v != null) {
					scrollWords.playAnimation (string.Format (Common.LocalizedStringForKey("AttackedInTheSegment"), v.PlayerData.userName, ObjectConvert.toMPString (v.PlunderGold)));
				}
            }
        }

        void updateCupRankLog(bool isNew)
        {
            // Same log-or-ranking choice as the league, but without a setting-phase check.
            status.selectedPage = isNew ? "championLog" : "championRanking";
            if (isNew)
            {
                CupRankDefenseData v = ConfigHandler<CupRankDataHandler>.Instance.getNewDefensePlayer();
                if (v != null)
                {
                    scrollWords.playAnimation( string.Format(Common.LocalizedStringForKey("Attack you"), v.PlayerData.userName));
                }
            }
        }

        void reloadLeagueView()
        {
            // Removed first so that, during the preparing phase, tapping the card does not open
            // the league window.
            onClick.Remove(showLeagueWindow);
            int leagueId = ConfigHandler<LeagueDataHandler>.Instance.LeagueId;
            LeagueConfig lc = ConfigHandler<LeagueDataHandler>.Instance.getLeagueData(leagueId);
            leagueRankIcon.url = lc.ResourceUrl;
            bool setting = ConfigHandler<LeagueDataHandler>.Instance.IsSetting;
            if (setting)
            {
                status.selectedPage = "leaguePreparing";
            }
            else
            {
                leguaeRankingLabel.text = Common.LocalizedStringForKey("LEAGUE RANKING");
                onClick.Add(showLeagueWindow);
            }
        }

        void showChampionWindow()
        {
            // Every click builds a new window and hands it to PopupManager.
            ChampionMainWindow w = new ChampionMainWindow(true);
            PopupManager.Instance.ShowWindow(w);
        }

        void showLeagueWindow()
        {
            LeagueMainWindow w = new LeagueMainWindow(true);
            PopupManager.Instance.ShowWindow(w);
        }

        void showAdventureWindow()
        {
            PVEAdventureWindow w = new PVEAdventureWindow(false);
            PopupManager.Instance.ShowWindow(w);
        }

        void showTrialsWindow()
        {
            TrialWindow w = new TrialWindow();
            PopupManager.Instance.ShowWindow(w);
        }

        /// <summary>
        /// Does nothing unless canCollect allows it. A failed PveCollect shows the error and leaves
        /// the card interactive. On success, touch is disabled until
        /// PveStageBattleCollectNotification turns it back on.
        /// </summary>
        void getAdventureReward()
        {
            if (!DataHandler<PveDataHandler>.Instance.canCollect())
            {
                return;
            }
            ServerErrorCode res = DataHandler<PveDataHandler>.Instance.PveCollect();
            if (res != ServerErrorCode.Success)
            {
                PopupManager.ProcessErrorCode(res);
                return;
            }
            touchable = false;
        }

        void rendererRewardItems(int index, object obj)
        {
            // Row index maps directly to _productLineList. The count is shown with a leading "+",
            // and the icon comes from the object config for that entry's key.
            RewardHoriNode node = obj as RewardHoriNode;
            node.countLabel.text = "+" + ObjectConvert.toMPString(_productLineList[index].Count);
            string key = _productLineList[index].Key;
            ObjectConfig oc = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(key);
            node.resourceIcon.icon = oc.FullUrl;
        }

        public static BattleRankCellNode CreateInstance()
        {
            // Builds the component from the EducationUI package. The cast relies on the package
            // binding that name to this class.
            return (BattleRankCellNode)UIPackage.CreateObject("EducationUI", "BattleRankCellNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            // Children are bound by fixed index in the package layout, so reordering children
            // there requires matching index changes here. Indices not listed are not bound to
            // fields.
            base.ConstructFromXML(xml);

            status = GetControllerAt(0);
            bg = (GLoader)GetChildAt(0);
            leagueRankIcon = (GLoader)GetChildAt(1);
            chapterLabel = (GTextField)GetChildAt(2);
            pveGroup = (GGroup)GetChildAt(3);
            championRankingLabel = (GRichTextField)GetChildAt(4);
            endDesLabel = (GTextField)GetChildAt(5);
            timeLabel = (GTextField)GetChildAt(6);
            mask = (GImage)GetChildAt(8);
            preparingTimeLabel = (GTextField)GetChildAt(9);
            preparingDesLabel = (GTextField)GetChildAt(10);
            preparingGroup = (GGroup)GetChildAt(11);
            stageLabel = (GTextField)GetChildAt(12);
            lockTopLabel = (GRichTextField)GetChildAt(13);
            lockedIcon = (GImage)GetChildAt(14);
            unlockDesLabel = (GTextField)GetChildAt(15);
            pveRewardLabel = (GRichTextField)GetChildAt(16);
            pveSpeedUpPropsNode = (BattleRankSpeedNode)GetChildAt(17);
            pveRewardGroup = (GGroup)GetChildAt(19);
            trialLevelLabel = (GTextField)GetChildAt(20);
            leguaeRankingLabel = (GRichTextField)GetChildAt(21);
            trialsRankingLabel = (GRichTextField)GetChildAt(22);
            championRewardLabel = (GRichTextField)GetChildAt(23);
            championSpeedUpPropsNode = (BattleRankSpeedNode)GetChildAt(24);
            championGroup = (GGroup)GetChildAt(27);
            leagueRewardLabel = (GRichTextField)GetChildAt(28);
            leagueSpeedUpPropsNode = (BattleRankSpeedNode)GetChildAt(29);
            leagueRewardLabel1 = (GRichTextField)GetChildAt(30);
            leagueGroup = (GGroup)GetChildAt(32);
            trialsRewardLabel = (GRichTextField)GetChildAt(33);
            trialsRewardLabel1 = (GRichTextField)GetChildAt(35);
            scrollWords = (WordsNode)GetChildAt(43);
            getBtn = (GButton)GetChildAt(44);
            rewardList = (GList)GetChildAt(45);
        }
    }
}
