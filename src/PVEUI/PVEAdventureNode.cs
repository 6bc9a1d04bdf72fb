/*
 * Runs the PvE adventure screen: an endless idle duel between the player's foreman and the current
 * stage's foreman, the idle reward list with its collect button, and a stage panel that slides
 * with battle notifications. ConstructFromXML binds children by index, then ConstructFromResource
 * runs awake. Awake builds the effect skeletons, starts the duel loop, calls reload and registers
 * four notifications; Dispose runs onDestroy to cancel timers and unregister. The duel chains
 * Timers callbacks and Spine Complete events through the hold, attack, death and showdown methods,
 * which share _atkCount, _atkMaxCount and _isDead.
 */
using System;
using System.Collections.Generic;
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using Spine;
using Spine.Unity;

namespace PVEUI
{
    public class PVEAdventureNode : GComponent
    {
        private SkeletonAnimation _playerCowboy;
        private SkeletonAnimation _enemyCowboy;

        /// <summary>
        /// Set in reloadCowboyAni; when true, getAniName prefixes enemy animation names with boss_.
        /// </summary>
        private bool _enemyBoss;

        /// <summary>
        /// _atkCount counts player attacks in the current round. The round ends when it equals
        /// _atkMaxCount, and _isDead then stops the player from scheduling new attacks.
        /// </summary>
        private int _atkMaxCount;
        private int _atkCount;
        private bool _isDead;
        private SkeletonAnimation _impactSa;
        private SkeletonAnimation _playerGunfireSa;
        private SkeletonAnimation _enemyGunfireSa;

        private PveStageListData _stageData;
        private List<ObjectKeyCount> _productLineRewardList;
        /// <summary>
        /// Stays false until the first hideBattleNotification. While false, stagesShowAni and
        /// stagesHideAni animate only stages at index 0 of their chapter.
        /// </summary>
        private bool _hideAnimation;

        public Controller status;
        public Controller bgStatus;
        public Controller rewardStatus;
        public GLoader bg;
        public GGraph playerCowboyGraph;
        public GGraph enemyCowboyGraph;
        public GGraph playerGunfireGraph;
        public GGraph enemyGunfireGraph;
        public GGraph impactGraph;
        public GLabel titleBg;
        public GButton closeButton;
        public GButton infoBtn;
        public GGroup topGroup;
        public PVEStageNode checkpointNode;
        public PVEStageOutPutNode stageNode;
        public GButton battleBtn;
        public GGraph guideTouchNode;
        public GList rewardsList;
        public GButton mapBtn;
        public GButton getBtn;
        public GTextField desLabel;
        public GTextField infoLabel;
        public GGraph mask1;
        public GGroup maskGroup;
        public Transition showStageAni;
        public Transition hideStageAni;
        public const string URL = "ui://m8hjm7w9hhza0";

        private void reloadCowboyAni()
        {
            bool enemyBoss = false;
            int foremanId = DataHandler<BattlePrepareDataHandler>.Instance.getIdleForemanConfigId();
            // The enemy foreman id comes from the current stage, and enemyBoss reports whether it
            // is a boss, which selects the boss_ animation set.
            int enemyForemanId = DataHandler<PveDataHandler>.Instance.getIdleCurrentStageForemanConfigId(ref enemyBoss);
            _enemyBoss = enemyBoss;

            string pForemanName = string.Format("Foreman{0}", foremanId);
            _playerCowboy = SkeletonAnimation_Init.getSkeletonAnimationGGraph(pForemanName, 2f, playerCowboyGraph);
            string eForemanName = string.Format("Foreman{0}", enemyForemanId);
            _enemyCowboy = SkeletonAnimation_Init.getSkeletonAnimationGGraph(eForemanName, 2f, enemyCowboyGraph);
            resetCowboyAniValue();
        }

        private string getAniName(string name)
        {
            if (_enemyBoss)
            {
                name = string.Format("boss_{0}", name);
            }
            return name;
        }

        /// <summary>
        /// The TrackEntry parameter lets this method be attached directly as a Spine Complete
        /// handler. Each round resets the counters, draws a new attack target of 3 plus
        /// toCCRandomIndex on 3, and restarts both hold loops.
        /// </summary>
        private void resetCowboyAniValue(TrackEntry trackEntry = null)
        {
            _atkCount = 0;
            _isDead = false;
            _atkMaxCount = 3.toCCRandomIndex() + 3;

            PlayerHoldAni();
            EnemyHoldAni();
        }

        private void PlayerHoldAni(TrackEntry trackEntry = null)
        {
            // Hold is set even after death so the player keeps idling; only the scheduling of the
            // next attack is skipped.
            _playerCowboy.setAnimationForTrack(0, "normalAttackHold", true, 0f);

            if (_isDead)
            {
                return;
            }
            // The next attack waits a random delay in tenths of a second, from toCCRandomIndex on
            // 10 divided by 10.
            float time = (10.toCCRandomIndex()) / 10f;
            Timers.inst.Add(time, 1, PlayPlayerAtkAni);
        }

        /// <summary>
        /// Unlike PlayerHoldAni this has no death check; for the final round, PlayAtkAni detaches
        /// it from the enemy's track instead.
        /// </summary>
        private void EnemyHoldAni(TrackEntry trackEntry = null)
        {
            _enemyCowboy.setAnimationForTrack(0, getAniName("normalAttackHold"), true, 0f);
            float time = (10.toCCRandomIndex()) / 10f;
            Timers.inst.Add(time, 1, PlayEnemyAtkAni);
        }

        private void PlayPlayerAtkAni(System.Object param)
        {
            PlayAtkAni(true);
        }

        private void PlayEnemyAtkAni(System.Object param)
        {
            PlayAtkAni(false);
        }

        /// <summary>
        /// A player attack plays attack on the player and hurt on the enemy; an enemy attack swaps
        /// the roles. Both tracks return to hold when they complete, and hold schedules the next
        /// attack, which keeps the loop running.
        /// </summary>
        private void PlayAtkAni(System.Object param = null)
        {
            bool isPlayer = param.toBool(false);
            if (isPlayer)
            {
                _atkCount++;
            }

            TrackEntry pEntry = _playerCowboy.setAnimationForTrack(0, isPlayer ? "normalAttack" : "hurt", false, 0.0f);
            TrackEntry eEntry = _enemyCowboy.setAnimationForTrack(0, isPlayer ? getAniName("hurt") : getAniName("normalAttack"), false, 0.0f);

            HurtEffect(isPlayer ? _enemyCowboy : _playerCowboy);
            ShootEffect(isPlayer ? _playerCowboy : _enemyCowboy, isPlayer);

            if (pEntry != null)
            {
                pEntry.Complete += PlayerHoldAni;
            }

            if (eEntry != null)
            {
                eEntry.Complete += EnemyHoldAni;
            }

            // When the player's attack count reaches _atkMaxCount, the enemy's hurt no longer
            // returns to hold and the death animation replaces it. For example, with _atkMaxCount
            // 4 the fourth player hit starts PlayDeadAni.
            if (_atkCount == _atkMaxCount)
            {
                if (eEntry != null)
                {
                    eEntry.Complete -= EnemyHoldAni;
                }

                PlayDeadAni();
            }
        }

        private void PlayDeadAni()
        {
            _isDead = true;
            // When death completes, reborn waits 1.5 seconds before starting the showdown
            // animation.
            TrackEntry trackEntry = _enemyCowboy.setAnimationForTrack(0, getAniName("death2"), false, 0.0f);
            trackEntry.Complete += reborn;
        }

        private void reborn(TrackEntry trackEntry)
        {
            Timers.inst.Add(0.5f + 1f, 1, PlayShowDownAni);
        }

        private void PlayShowDownAni(System.Object param = null)
        {
            TrackEntry trackEntry = _enemyCowboy.setAnimationForTrack(0, getAniName("showdown"), false, 0.0f);
            // If no showdown entry comes back, the round restarts at once; otherwise it restarts
            // when showdown completes.
            if (trackEntry.isNull())
            {
                resetCowboyAniValue();
                return;
            }
            trackEntry.Complete += resetCowboyAniValue;
        }

        private void HurtEffect(SkeletonAnimation cowboySa)
        {
            string aniName = "impact1";
            if (cowboySa == _enemyCowboy)
            {
                aniName = getAniName(aniName);
            }

            // The impact graph is moved onto the target's eft_hurt bone before the effect plays,
            // so it appears on whoever was hit.
            impactGraph.xy = cowboySa.getBonePosition(impactGraph, "eft_hurt");
            _impactSa.setAnimationForTrack(0, aniName, false, 0.0f);
        }

        private void ShootEffect(SkeletonAnimation cowboySa, bool isPlayer)
        {
            // Player and enemy have separate gunfire skeletons and graphs, each placed at the
            // shooter's shoot bone; only the enemy's animation name gets the boss_ prefix.
            if (isPlayer)
            {
                playerGunfireGraph.xy = cowboySa.getBonePosition(playerGunfireGraph, "shoot");
                _playerGunfireSa.setAnimationForTrack(0, "gunfire1", false, 0.0f);
            }
            else
            {
                string aniName = getAniName("gunfire1");
                enemyGunfireGraph.xy = cowboySa.getBonePosition(enemyGunfireGraph, "shoot");
                _enemyGunfireSa.setAnimationForTrack(0, aniName, false, 0.0f);
            }
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            awake();
        }

        public override void Dispose()
        {
            onDestroy();
            base.Dispose();
        }

        private void awake()
        {
            infoBtn.onClick.Add(infoBtnEvent);
            mapBtn.onClick.Add(mapBtnEvent);
            getBtn.onClick.Add(getBtnEvent);
            rewardsList.itemRenderer = rewardListItemRenderer;

            // These effect skeletons are created once here and reused by every HurtEffect and
            // ShootEffect call.
            _impactSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_impact_202", 2f, impactGraph);
            _playerGunfireSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_gunfire_101", 2f, playerGunfireGraph);
            _enemyGunfireSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_gunfire_101", 2f, enemyGunfireGraph);

            // Enemy-side graphs are flipped horizontally about their bottom centre so the enemy
            // and its gunfire face the player.
            enemyGunfireGraph.SetPivot(0.5f, 1);
            enemyGunfireGraph.SetScale(-1, 1);

            reloadCowboyAni();
            enemyCowboyGraph.SetPivot(0.5f, 1);
            enemyCowboyGraph.SetScale(-1, 1);
            reload();

            GameLib.NotificationCenter.NotificationCenter.Default.Register("hideAdventureMapNotification", this,
                (msg) =>
                {
                    // Closing the map clears IsClearance before reload, which makes reload pick
                    // the current status page.
                    DataHandler<PveDataHandler>.Instance.IsClearance = false;
                    reload();
                });

            GameLib.NotificationCenter.NotificationCenter.Default.Register("showBattleNotification", this,
                (msg) =>
                {
                    stagesShowAni(msg);
                });

            GameLib.NotificationCenter.NotificationCenter.Default.Register("hideBattleNotification", this,
                (msg) =>
                {
                    // The flag is raised after stagesHideAni, so the first hide still uses the
                    // first-stage-only gate.
                    stagesHideAni(msg);
                    _hideAnimation = true;
                });

            GameLib.NotificationCenter.NotificationCenter.Default.Register("PveStageBattleCollectNotification", this, (msg) =>
            {
                // Touch was disabled by a successful getBtnEvent and is restored on any response,
                // including errors.
                touchable = true;
                var message = msg.UserInfo as GameHTTP.WebSocketMessage;
                if (message.ErrorCode != 0) return;

                // Each reward icon flies from its on-screen position in root coordinates before
                // the list is rebuilt with the new counts.
                foreach (var item in rewardsList.GetChildren())
                {
                    var node = item as PVEResNode;
                    var key = node.objKeyCount;
                    Vector2 startPosition = node.resourceIcon.TransformPoint(node.resourceIcon.position, root);
                    GlobalController.Instance.CollectObjectAnimation(key, startPosition, Vector2.one, true, 0.65f, true);
                }
                reloadReward();
            });
        }

        private void onDestroy()
        {
            // Pending timers are cancelled so their callbacks do not touch this node after
            // disposal.
            Timers.inst.Remove(PlayAtkAni);
            Timers.inst.Remove(PlayPlayerAtkAni);
            Timers.inst.Remove(PlayEnemyAtkAni);
            Timers.inst.Remove(PlayShowDownAni);
            Timers.inst.Remove(reloadReward);

            GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("showBattleNotification", this, null);
            GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("hideBattleNotification", this, null);
            GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("PveStageBattleCollectNotification", this, null);
            GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("hideAdventureMapNotification", this, null);
        }

        private void rewardListItemRenderer(int index, object obj)
        {
            var node = obj as PVEResNode;
            node.reload(_productLineRewardList[index]);
        }

        private void infoBtnEvent()
        {
            var window = new PVEIntroduceWindow();
            PopupManager.Instance.ShowWindow(window);
        }

        private void mapBtnEvent()
        {
            var window = new PVEMapWindow();
            PopupManager.Instance.ShowWindow(window);
        }

        private void getBtnEvent()
        {
            // The guide notification is posted before the canCollect check, so the guide step
            // advances even when nothing is collected.
            GameLib.NotificationCenter.NotificationCenter.Default.Post("GuideTouchPveGetBtnStepNotification", null);

            if (!DataHandler<PveDataHandler>.Instance.canCollect()) return;
            ServerErrorCode errorCode = DataHandler<PveDataHandler>.Instance.PveCollect();
            if (errorCode != ServerErrorCode.Success)
            {
                PopupManager.ProcessErrorCode(errorCode);
            }
            else
            {
                // The whole node stays untouchable until PveStageBattleCollectNotification
                // arrives.
                touchable = false;
            }
        }

        private void reload()
        {
            PveDataHandler pveHandler = DataHandler<PveDataHandler>.Instance;
            PveData pveUserData = pveHandler.PveUserData;
            int chapterId = pveUserData.ChapterId;
            int stageId = pveUserData.StageId;

            ButtonUI.OrangeButton3 ms = mapBtn as ButtonUI.OrangeButton3;
            var isUnlock = AdventureCommon.newMapUnlock();
            ms.redPoint.visible = isUnlock;
            // When a new map is unlocked, saved lastChapterIdKey and lastStageIdKey values
            // override the user's progress. A stored 0 is treated as no saved value.
            if (isUnlock)
            {
                ms.ScaleAni.SetAutoPlay(isUnlock, -1, 0f);
                int lastChapterId = Common.IntegerFromUserDefaults("lastChapterIdKey");
                if (lastChapterId != 0)
                {
                    chapterId = lastChapterId;
                }

                int lastStageId = Common.IntegerFromUserDefaults("lastStageIdKey");
                if (lastStageId != 0)
                {
                    stageId = lastStageId;
                }
            }
            else
            {
                ms.ScaleAni.Stop();
            }

            stageNode.status.selectedPage = "none";
            // The background page name embeds the chapter, so chapter 3 selects PVEC3.
            bgStatus.selectedPage = string.Format("PVEC{0}", chapterId);
            reloadReward();

            bool canCollect = DataHandler<PveDataHandler>.Instance.getProductLineKeyCount().Count > 0;
            stageNode.rewardStatus.selectedPage = (canCollect) ? "idle" : "none";
            if (canCollect)
            {
                // Repeats every second while rewards exist. FairyGUI's Timers updates an existing
                // entry for the same callback, so a later reload does not add a second timer.
                Timers.inst.Add(1f, -1, reloadReward);
            }

            _stageData = pveHandler.getStageData(stageId);
            string statusPage = "past";
            // The panel counts as current when the chapter is not cleared, the stage is the last
            // one, or its stage index is 0; otherwise it shows past.
            if (!pveHandler.IsClearance || pveHandler.checkStageIsLast(stageId) || pveHandler.getStageIndex(_stageData.StageId, _stageData.ChapterId) == 0)
            {
                statusPage = "current";
            }
            status.selectedPage = statusPage;

            if (DataHandler<GuideDataHandler>.Instance.IsGuiding)
            {
                string key = "GuideTouchPveStageStep";
                bool hasGuide = Common.BoolFromUserDefaults(key);
                // On the first guided visit the flag is stored and the method returns, so only
                // later reloads reach stagesShowAni.
                if (!hasGuide)
                {
                    Common.SetBoolToUserDefaults(true, key);//不展示stages动画
                    return;
                }
            }

            stagesShowAni();
        }

        private void reloadReward(object param = null)
        {
            _productLineRewardList = DataHandler<PveDataHandler>.Instance.getProductLineKeyCount();
            rewardsList.numItems = 0;
            int count = _productLineRewardList.Count;
            rewardsList.numItems = count;
            // The page is the reward count capped at 3, so five rewards select page 3.
            rewardStatus.selectedPage = Mathf.Min(3, count).toString();

            // The collect button is enabled only if some reward has a positive Count; an empty
            // list or all zeros leaves it grayed and untouchable.
            ObjectKeyCount first = _productLineRewardList.Find(x => x.Count > 0);
            getBtn.grayed = first.isNull();
            getBtn.touchable = !getBtn.grayed;
        }

        public void stagesShowAni(GameLib.NotificationCenter.NotificationMessage msg = null)
        {
            PveDataHandler pveHandler = DataHandler<PveDataHandler>.Instance;
            PveData pveUserData = pveHandler.PveUserData;

            if (msg != null)
            {
                // A battle notification's stage replaces _stageData; without one, the stage chosen
                // by reload is shown.
                _stageData = msg.UserInfo as PveStageListData;
            }

            string statusPage = "past";
            // Stages behind the user's progress, or any stage once Passed is set, only get the
            // passed or move-on text and the past page.
            if (pveUserData.StageId > _stageData.StageId || pveUserData.Passed)
            {
                desLabel.text = AdventureCommon.newMapUnlock() ? Common.LocalizedStringForKey("PLEASE MOVE TO NEXT AREA") : Common.LocalizedStringForKey("STAGE PASSED! NICE WORK!");
                status.selectedPage = statusPage;
                return;
            }

            stageNode.reload(_stageData);
            // The battle button appears only for the user's current stage, and the info label only
            // for stages ahead of it.
            battleBtn.visible = (pveUserData.StageId == _stageData.StageId);
            infoLabel.visible = (pveUserData.StageId < _stageData.StageId);

            if (!pveHandler.IsClearance)
            {
                statusPage = "current";
                status.selectedPage = statusPage;

                int stageIndex = pveHandler.getStageIndex(_stageData.StageId, _stageData.ChapterId);
                // Before any battle hide, only a stage at index 0 plays the slide-in; others stay
                // on the current page without it.
                if (!_hideAnimation && stageIndex != 0)
                {
                    Debug.LogWarningFormat("Don't play stage show animation, chapterId:{0} stageId:{1} stageIndex{2}", _stageData.ChapterId, _stageData.StageId, stageIndex);
                    return;
                }

                GameLib.NotificationCenter.NotificationCenter.Default.Post("GuideInHideGesturesNotification", null);
                showStageAni.Play(() =>
                {
                    GameLib.NotificationCenter.NotificationCenter.Default.Post("GuideTouchPveStageStepNotification", null);
                });
            }
        }

        private void stagesHideAni(GameLib.NotificationCenter.NotificationMessage msg)
        {
            string ShowStatu = status.selectedPage;
            // Nothing happens if the panel has already slid out, shows a past stage, or the
            // message carries no stage.
            if (ShowStatu == "slide" || ShowStatu == "past" || msg.UserInfo == null)
            {
                return;
            }
            // The slide page is set before the gate below, so the panel switches even when the
            // hide animation is skipped.
            status.selectedPage = "slide";
            if (DataHandler<PveDataHandler>.Instance.PveUserData.StageId <= _stageData.StageId)
            {
                int stageIndex = DataHandler<PveDataHandler>.Instance.getStageIndex(_stageData.StageId, _stageData.ChapterId);
                if (!_hideAnimation && stageIndex != 0)
                {
                    return;
                }
            }

            showStageAni.Stop();
            hideStageAni.Play();
        }

        public static PVEAdventureNode CreateInstance()
        {
            return (PVEAdventureNode)UIPackage.CreateObject("PVEUI", "PVEAdventureNode");
        }

        /// <summary>
        /// Children and controllers are bound by index, so these indices must match the package
        /// layout.
        /// </summary>
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            status = GetControllerAt(0);
            bgStatus = GetControllerAt(1);
            rewardStatus = GetControllerAt(2);
            bg = (GLoader)GetChildAt(1);
            playerCowboyGraph = (GGraph)GetChildAt(2);
            enemyCowboyGraph = (GGraph)GetChildAt(3);
            playerGunfireGraph = (GGraph)GetChildAt(4);
            enemyGunfireGraph = (GGraph)GetChildAt(5);
            impactGraph = (GGraph)GetChildAt(6);
            titleBg = (GLabel)GetChildAt(7);
            closeButton = (GButton)GetChildAt(8);
            infoBtn = (GButton)GetChildAt(9);
            topGroup = (GGroup)GetChildAt(10);
            checkpointNode = (PVEStageNode)GetChildAt(11);
            stageNode = (PVEStageOutPutNode)GetChildAt(12);
            battleBtn = (GButton)GetChildAt(13);
            guideTouchNode = (GGraph)GetChildAt(14);
            rewardsList = (GList)GetChildAt(17);
            mapBtn = (GButton)GetChildAt(18);
            getBtn = (GButton)GetChildAt(19);
            desLabel = (GTextField)GetChildAt(20);
            infoLabel = (GTextField)GetChildAt(21);
            mask1 = (GGraph)GetChildAt(22);
            maskGroup = (GGroup)GetChildAt(26);
            showStageAni = GetTransitionAt(0);
            hideStageAni = GetTransitionAt(1);
        }
    }
}
