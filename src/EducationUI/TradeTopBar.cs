/*
 * Drives the top bar of the trade area: the junior, senior and master fuse tabs, the trade and
 * exchange tabs with their lock overlays and red points, a speed-up ticket counter and several
 * Spine unlock effects. Awake binds the tab buttons, attaches the animations and draws the first
 * lock states. It also starts a one-second timer that refreshes the red points and re-posts fuse
 * completion. PlayUnlockTabAni and PlayExchangeUnlockAni start the unlock animations, and their
 * Spine events or a timed sequence restore visibility, tab states and touch when they end.
 * OnDestroy undoes the event handlers, timer and notifications that Awake set up.
 */
using UnityEngine;
using System;
using FairyGUI;
using FairyGUI.Utils;
using Spine.Unity;
using Spine;
using DG.Tweening;
using ButtonUI;

namespace EducationUI
{
    public class TradeTopBar : GComponent
    {
        public const string URL = "ui://i5c3g3lsv7mx57";

        public Controller status;
        public Controller type;
        public Controller tradeType;
        public FuseSlotListNode slotListNode;
        public GButton juniorBtn;
        public GButton seniorBtn;
        public GButton masterBtn;
        public GGraph seniorUnlockGraph;
        public GGraph masterUnlockGraph;
        public GGroup tabGroup;
        public GImage lockIcon;
        public GTextField levelLabel;
        public GGroup lockGroup;
        public GImage tradeLockIcon;
        public GTextField tradeLevelLabel;
        public GGroup tradeLockGroup;
        public GGraph unlockGraph;
        public GButton tradeTab;
        public GButton exchangeTab;
        public GGroup orderGrounp;
        public GGraph eft258Graph;
        public GComponent speedupTicketNode;
        public SubBarTitleNode barTitle;

        private TabBtn3 _tradeBtn;
        private TabBtn3 _exchangeBtn;
        private TabBtn3 _juniorBtn;
        private TabBtn3 _seniorBtn;
        private TabBtn3 _masterBtn;

        private SkeletonAnimation _unlockSystemSa;
        private SkeletonAnimation _unlockSeniorSa;
        private SkeletonAnimation _unlockMasterSa;
        private SkeletonAnimation _eft258Sa;

        /// <summary>
        /// User-defaults key recording that the exchange unlock animation has played to its end, so
        /// the animation runs only while the flag is unset.
        /// </summary>
        public const string exchangeUnlockAniPlayed = "exchangeUnlockAniPlayed";
        private CommonUI.ResourceNode _speedupTicketNode;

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
            // ConstructFromXML binds these tabs as GButton; the casts give access to the status
            // controller, lock icon and red point of TabBtn3, and yield null for a child of
            // another type.
            _tradeBtn = tradeTab as TabBtn3;
            _exchangeBtn = exchangeTab as TabBtn3;
            _juniorBtn = juniorBtn as TabBtn3;
            _seniorBtn = seniorBtn as TabBtn3;
            _masterBtn = masterBtn as TabBtn3;

            //事件注冊
            _exchangeBtn.onClick.Add(ReloadTradeLockGroup);
            // Clicking either tab re-evaluates the exchange lock overlay, because the overlay
            // depends on which tab is selected.
            _tradeBtn.onClick.Add(ReloadTradeLockGroup);

            _speedupTicketNode = speedupTicketNode as CommonUI.ResourceNode;
            // The ticket count comes from resource cache entry 7 and is read again on every
            // SpeedUpFuseResult notification.
            _speedupTicketNode.ResourceData = DataHandler<ResourceDataHandler>.Instance.GetCacheData(7);

            _eft258Sa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_258", 2f, eft258Graph);

            _unlockSystemSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_233", 2f, unlockGraph);
            _unlockSystemSa.state.Event += this.UnlockSystemEvent;
            // Senior and master use the same effect asset on separate graphs and share
            // UnlockTabEvent, since both tabs only need redrawing when their unlock completes.
            _unlockSeniorSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_234", 2f, seniorUnlockGraph);
            _unlockSeniorSa.state.Event += this.UnlockTabEvent;
            _unlockMasterSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_234", 2f, masterUnlockGraph);
            _unlockMasterSa.state.Event += this.UnlockTabEvent;

            // Draws the first tab lock states; later changes come from clicks, the timer and
            // unlock animation events.
            ReloadFuseLevelTab();
            ReloadExchangeLockGroup();
            ReloadTradeLockGroup();

            // Calls RefreshTabAlert every second; with a repeat count of 0 the FairyGUI timer
            // keeps repeating until OnDestroy removes it.
            FairyGUI.Timers.inst.Add(1.0f, 0, RefreshTabAlert);

            GameLib.NotificationCenter.NotificationCenter.Default.Register("SpeedUpFuseResult", this, (msg) =>
            {
                _speedupTicketNode.ResourceData = DataHandler<ResourceDataHandler>.Instance.GetCacheData(7);
            });

            // Queues the exchange unlock popup animation only when the unlocked system is
            // exchangeTrade, the education page is trade and the trade node's type is order; in
            // every other case the notification is ignored.
            GameLib.NotificationCenter.NotificationCenter.Default.Register("UnlockSystemReloadData", this, (msg) =>
            {
                string name = msg.Source.toString();
                if (name != "exchangeTrade")
                {
                    return;
                }

                // 解锁exchange系统，进入页面的表现
                if (EducationNode.educationNode.page.selectedPage != "trade") //如果不是交易页
                {
                    return;
                }

                if (EducationNode.educationNode.tradeNode.type != "order") // 订单页
                {
                    return;
                }

                SingletonData<PopupManager>.Instance.AddAnimation(AnimationOption.UnlockExchange);
                return;
            });
        }

        private void OnDestroy()
        {
            // The null checks let OnDestroy skip animations that were never created, and clearing
            // each field keeps its handler from being removed twice.
            if (_unlockSystemSa != null)
            {
                _unlockSystemSa.state.Event -= this.UnlockSystemEvent;
                _unlockSystemSa = null;
            }

            if (_unlockSeniorSa != null)
            {
                _unlockSeniorSa.state.Event -= this.UnlockTabEvent;
                _unlockSeniorSa = null;
            }

            if (_unlockMasterSa != null)
            {
                _unlockMasterSa.state.Event -= this.UnlockTabEvent;
                _unlockMasterSa = null;
            }

            FairyGUI.Timers.inst.Remove(RefreshTabAlert);

            GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("SpeedUpFuseResult", this, null);
            GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("UnlockSystemReloadData", this, null);
        }

        /// <summary>
        /// Tiers 1, 2 and 3 map to the junior, senior and master tabs, each compared with the
        /// player's current level.
        /// </summary>
        private void ReloadFuseLevelTab()
        {
            int userLevel = DataHandler<UserDataHandler>.Instance.GameUserData.userLevel;
            ReloadBtn(_juniorBtn, 1, userLevel);
            ReloadBtn(_seniorBtn, 2, userLevel);
            ReloadBtn(_masterBtn, 3, userLevel);
        }

        /// <summary>
        /// The hint label is rewritten only while exchange is locked; its format takes the unlock
        /// experience as {0} and the unlock level as {1}.
        /// </summary>
        private void ReloadExchangeLockGroup()
        {
            if (!DataHandler<TradeDataHandler>.Instance.isExchangeUnlocked())
            {
                int unlockLevel = DataHandler<UnlockSystemDataHandler>.Instance.GetUnlockLevel("exchangeTrade");
                int unlockExp = DataHandler<UnlockSystemDataHandler>.Instance.GetUnlockExp("exchangeTrade");
                String tip = Common.LocalizedStringForKey("unlock at exp {0} in Lv.{1}");
                this.tradeLevelLabel.text = string.Format(tip, unlockExp.toMPString(), unlockLevel);
                _exchangeBtn.status.selectedPage = "locked";
            }
            else
            {
                _exchangeBtn.status.selectedPage = "normal";
            }
        }

        /// <summary>
        /// The overlay shows only when the exchange tab is selected and exchange is still locked,
        /// so selecting the trade tab always hides it; the exchange unlock effect graph is also
        /// hidden here.
        /// </summary>
        private void ReloadTradeLockGroup()
        {
            eft258Graph.visible = false;
            bool exchangeUnlocked = DataHandler<TradeDataHandler>.Instance.isExchangeUnlocked();
            tradeLockGroup.visible = exchangeTab.selected && !exchangeUnlocked;
   
            //判断订单系统是否解锁
            bool TradeMenuIsOpen = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("orderSection");
            // The trade group is refreshed through the order section handler only once the
            // orderSection system is unlocked; before that nothing is requested.
            if (TradeMenuIsOpen)
            {
                DataHandler<OrderSectionDataHandler>.Instance.WebRefreshTradeGroup();
            }

        }

        private void RefreshTabAlert(object Params = null)
        {
            //订单页签
            _tradeBtn.redPoint.visible = false;
            // Both red points are cleared first, so each stays hidden for this tick unless its own
            // check below turns it on.
            _exchangeBtn.redPoint.visible = false;

            var fuseSlotDatas = DataHandler<FuseSlotDataHandler>.Instance.fuseSlotDatas;
            // The break posts FuseCompleteResult at most once per tick, however many slots are
            // complete, and the post repeats every second while any slot stays complete.
            foreach (var item in fuseSlotDatas)
            {
                if (item.Value.Status == FuseSlotStatus.Complete)
                {
                    GameLib.NotificationCenter.NotificationCenter.Default.Post("FuseCompleteResult");
                    break;
                }
            }

            bool TradeMenuIsOpen = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("orderSection");
            // The trade tab's red point comes from the order section handler once orderSection is
            // unlocked, and from the trade handler before that.
            if (TradeMenuIsOpen)
            {
                _tradeBtn.redPoint.visible = DataHandler<OrderSectionDataHandler>.Instance.HasTradeCanComplete();
            }
            else
            {
                _tradeBtn.redPoint.visible = DataHandler<TradeDataHandler>.Instance.HasTradeCanComplete();
            }

            bool exchangeisOpen = DataHandler<TradeDataHandler>.Instance.isExchangeUnlocked();
            if (exchangeisOpen) //兑换red
            {
                _exchangeBtn.redPoint.visible = DataHandler<TradeDataHandler>.Instance.HasExchangeCanComplete();
            }
        }

        /// <summary>
        /// Runs only when exchange is unlocked and the played flag is not set yet; otherwise it
        /// does nothing.
        /// </summary>
        public void PlayExchangeUnlockAni()
        {
            bool exchangeUnlocked = DataHandler<TradeDataHandler>.Instance.isExchangeUnlocked();
            bool playedAni = Common.BoolFromUserDefaults(exchangeUnlockAniPlayed);
            if (exchangeUnlocked && playedAni == false)
            {
                EducationNode.educationNode.currentList.scrollPane.ScrollTop();
                GameLib.NotificationCenter.NotificationCenter.Default.Post("GuideUnlockExchangeAniBeginNotification");
                EducationNode.educationNode.TradeTabEvent();
                // Touch stays disabled until ExchangeUnlockAniComplete calls decreaseDisableTouch,
                // so the two calls must stay paired.
                EducationNode.educationNode.increaseDisableTouch();
                eft258Graph.visible = true;
                _exchangeBtn.status.selectedPage = "normal";

                // setAnimation returns the clip length, and the sequence on eft258Graph waits that
                // long before calling the completion method, instead of listening for a Spine
                // event.
                float time = _eft258Sa.setAnimation("ui1", false);
                Sequence seq = FairyGUIAction.CreateSequence(eft258Graph);
                seq.AppendInterval(time);
                seq.AppendCallback(this.ExchangeUnlockAniComplete);
            }
        }

        private void ExchangeUnlockAniComplete()
        {
            GameLib.NotificationCenter.NotificationCenter.Default.Post("GuideStepInExchangeUnlockAniEndNotification");
            eft258Graph.visible = false;
            EducationNode.educationNode.decreaseDisableTouch();
            // The flag is written only here, so if the sequence never completes, the animation
            // still counts as unplayed and can run again.
            Common.SetBoolToUserDefaults(true, exchangeUnlockAniPlayed);
        }

        private void ReloadBtn(ButtonUI.TabBtn3 btn, int ComplexType, int userLevel)
        {
            int level = DataHandler<ComplexDataHandler>.Instance.GetTabUnlockUserLevel(ComplexType);
            // Example: a tab that unlocks at level 10 stays locked for a level 9 player and turns
            // normal at level 10 or above.
            if (level <= userLevel)
            {
                btn.status.selectedPage = "normal";
            }
            else
            {
                btn.status.selectedPage = "locked";
            }
        }

        /// <summary>
        /// Returns the chosen animation's duration so callers can wait for it; any level other than
        /// 1, 2 or 3 plays nothing and returns 0.
        /// </summary>
        public float PlayUnlockTabAni(int complexLevel)
        {
            if (complexLevel == 1)
            {
                // Level 1 hides the tab group, slot list, trade node and fuse NPC and shows the
                // lock group while the system unlock plays; UnlockSystemEvent restores them.
                tabGroup.visible = false;
                slotListNode.visible = false;
                EducationNode.educationNode.tradeNode.visible = false;
                EducationNode.educationNode.groundNode.tradeGroundNode.fuseNpcGraph.visible = false;
                lockGroup.visible = true;
                var entry = _unlockSystemSa.setAnimationForTrack(0, "ui1", false);
                return entry.Animation.Duration;
            }
            else if (complexLevel == 2)
            {
                // The tab stays on its locked page with the lock icon hidden so the effect can
                // reveal it; UnlockTabEvent later redraws the tab from the player's level.
                _seniorBtn.lockIcon.visible = false;
                _seniorBtn.status.selectedPage = "locked";
                var entry = _unlockSeniorSa.setAnimationForTrack(0, "ui1", false);
                return entry.Animation.Duration;
            }
            else if (complexLevel == 3)
            {
                _masterBtn.lockIcon.visible = false;
                _masterBtn.status.selectedPage = "locked";
                var entry = _unlockMasterSa.setAnimationForTrack(0, "ui1", false);
                return entry.Animation.Duration;
            }
            else
            {
                return 0f;
            }
        }

        private void UnlockTabEvent(TrackEntry trackEntry, Spine.Event e)
        {
            // Redraws all three tabs from the player's level, not only the tab whose animation
            // played.
            if (e.Data.Name == "UnlockComplete")
            {
                ReloadFuseLevelTab();
            }
        }

        private void UnlockSystemEvent(TrackEntry trackEntry, Spine.Event e)
        {
            // UnlockComplete turns the fuse status on and restores what PlayUnlockTabAni hid for
            // level 1; the other two events start ground animations at their points in this
            // timeline.
            if (e.Data.Name == "UnlockComplete")
            {
                ReloadFuseLevelTab();
                EducationNode.educationNode.groundNode.tradeGroundNode.SetFuseStatus(true);

                tabGroup.visible = true;
                slotListNode.visible = true;
                EducationNode.educationNode.tradeNode.visible = true;
                lockGroup.visible = false;
            }
            else if (e.Data.Name == "ani.play.eft_ui_247.ui1")
            {
                EducationNode.educationNode.groundNode.tradeGroundNode.playFuseUnlockAni();
            }
            else if (e.Data.Name == "ani.play.Fuse_Npc.showdown1")
            {
                EducationNode.educationNode.groundNode.tradeGroundNode.playFuseNpcShowAni();
            }
        }

        public static TradeTopBar CreateInstance()
        {
            return (TradeTopBar)UIPackage.CreateObject("EducationUI", "TradeTopBar");
        }

        /// <summary>
        /// Binds by controller and child index in layout order; child indices such as 0, 9, 10, 12
        /// and 14 are not bound to fields.
        /// </summary>
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            status = GetControllerAt(0);
            type = GetControllerAt(1);
            tradeType = GetControllerAt(2);
            slotListNode = (FuseSlotListNode)GetChildAt(1);
            juniorBtn = (GButton)GetChildAt(2);
            seniorBtn = (GButton)GetChildAt(3);
            masterBtn = (GButton)GetChildAt(4);
            seniorUnlockGraph = (GGraph)GetChildAt(5);
            masterUnlockGraph = (GGraph)GetChildAt(6);
            tabGroup = (GGroup)GetChildAt(7);
            lockIcon = (GImage)GetChildAt(8);
            levelLabel = (GTextField)GetChildAt(11);
            lockGroup = (GGroup)GetChildAt(13);
            tradeLockIcon = (GImage)GetChildAt(15);
            tradeLevelLabel = (GTextField)GetChildAt(16);
            tradeLockGroup = (GGroup)GetChildAt(17);
            unlockGraph = (GGraph)GetChildAt(18);
            tradeTab = (GButton)GetChildAt(19);
            exchangeTab = (GButton)GetChildAt(20);
            orderGrounp = (GGroup)GetChildAt(21);
            eft258Graph = (GGraph)GetChildAt(22);
            speedupTicketNode = (GComponent)GetChildAt(23);
            barTitle = (SubBarTitleNode)GetChildAt(24);
        }
    }
}
