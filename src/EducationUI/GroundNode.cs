/*
 * Drives the education screen's ground layer. It binds the per-area ground components, keeps
 * red-dot alert icons and two bubbles in step with game data, runs the NPC skeleton animation, and
 * routes repeated tab clicks to sub-pages. Most Refresh...AlertNode methods read handler
 * singletons, decide a flag, write it through SetAlertNode as the "alert" or "none" page and
 * return it. Bubble visibility is shared state: RefreshMantoBubble may hide the order bubble,
 * RefreshTradeBubble backs off while the manto bubble shows, and a repeating 0.5 s timer hides
 * both during guides and refreshes them once a guide ends. The humanData setter adds and removes
 * the per-frame timer that advances the NPC animation.
 */
using CommonUI;
using DG.Tweening;
using FairyGUI;
using FairyGUI.Utils;
using Google.Protobuf.Collections;
using Spine.Unity;
using System;
using System.Collections.Generic;
using UnityEngine;


namespace EducationUI
{
    public class GroundNode : GComponent
    {
        /// <summary>
        /// Id of the manto entry whose Activate status keeps the trade-order bubble hidden, while
        /// completable orders still count in RefreshTradeBubble's return value.
        /// </summary>
        private const int CancelOrderAlertBubbleMantoId = 10;
        /// <summary>
        /// Last flag computed by RefreshFuseAlertNode, after its tradeTab gate.
        /// </summary>
        public bool isFuseAlert = false;
        public AlertBubbleNode orderBubble;
        public AlertBubbleNode mantoBubble;
        /// <summary>
        /// Id of the manto entry that must be in the activated list before the mailbox and depot
        /// alerts are evaluated at all.
        /// </summary>
        private const int CancelMantoRedPointMantoId = 7;
        /// <summary>
        /// Set by setBtnClickEvent and cleared by removeTabBtnEvent, so it tracks whether
        /// idleClickTabEvent is attached to a tab button.
        /// </summary>
        public bool isAddClickEvent = false;
        /// <summary>
        /// Set while a guide runs, so hideAlertNodeEvent refreshes the bubbles once, on the first
        /// tick after the guide ends, and not on every tick.
        /// </summary>
        private bool isRefreshBubble;
        public const string URL = "ui://i5c3g3lsgwnt7";
        

        /// <summary>
        /// Assigning new data ends the old one with End(true) and moves the per-frame
        /// UpdateAnimation timer to the new value. The timer is added only for non-null data, so
        /// UpdateAnimation is not registered through this setter while the field is null.
        /// </summary>
        public HumanData humanData
        {
            get
            {
                return _humanData;
            }
            set
            {
                if (_humanData != null)
                {
                    // The timer is removed before End so no update runs on data that has already
                    // ended.
                    Timers.inst.Remove(UpdateAnimation);
                    _humanData.End(true);
                }
                _humanData = value;
                if (_humanData != null)
                {
                    Timers.inst.AddUpdate(UpdateAnimation);
                }
            }
        }

        /// <summary>
        /// Selects status page 0, then moves the whole ground to x -12000 over 2 s, holds 0.5 s and
        /// slides back to x 0 in 0.5 s.
        /// </summary>
        public void NpcUpgradeAnimation()
        {
            status.selectedIndex = 0;
            DG.Tweening.Sequence seq = FairyGUIAction.CreateSequence(this);
            seq.Append(GObjectConvert.DoTweenMoveX(this, -12000, 2)).AppendInterval(0.5f).Append(GObjectConvert.DoTweenMoveX(this, 0, 0.5f));
        }

        /// <summary>
        /// Priority order: a locked manto that the user level allows, whose first unlock cost is
        /// affordable and after guide 51 is complete, shows the manto bubble. Otherwise an unlocked
        /// manto shows it. Only when there is neither a level-eligible locked manto nor an unlocked
        /// one does the trade bubble get a chance. An eligible but unaffordable locked manto ends
        /// the method with the manto bubble hidden and the order bubble left as it was.
        /// </summary>
        public void RefreshMantoBubble()
        {
            bool IsGuiding = DataHandler<GuideDataHandler>.Instance.IsGuiding;
            if (IsGuiding)
            {
                return;
            }
            // Hidden first so each branch below only has to turn it on.
            mantoBubble.visible = false;
            MantoData unlockedMantoData = DataHandler<MantoDataHandler>.Instance.GetUnlockedMantoData();
            MantoData lockedMantoData = DataHandler<MantoDataHandler>.Instance.GetLockedMantoData();
            if (lockedMantoData != null && lockedMantoData.canUnlockByUserLevel)
            {
                int unlockCostId = lockedMantoData.unlockCostId;
                ObjectKeyCount firstCost = ConfigHandler<CostDataHandler>.Instance.GetFirstCost(unlockCostId);
                // Only the first entry of the unlock cost is checked against the player's
                // holdings.
                ServerErrorCode checkResult = ConfigHandler<ObjectDataHandler>.Instance.CheckEnough(firstCost);
                if (checkResult == ServerErrorCode.Ok && DataHandler<GuideDataHandler>.Instance.GetGuideComplete(51))
                {
                    mantoBubble.visible = true;
                    orderBubble.visible = false;
                }
            }
            else if (unlockedMantoData != null)
            {
                mantoBubble.visible = true;
                orderBubble.visible = false;
            }
            else
            {
                RefreshTradeBubble();
            }
        }

        /// <summary>
        /// Returns whether any order for an unlocked ore has CanCompelte equal to 0, scanning in
        /// list order and stopping at the first such order. The order bubble is shown for that
        /// match only when the cancel entry is not activated and guide 51 is complete. During a
        /// guide, or while the manto bubble is visible, it returns false without touching the order
        /// bubble, so the manto bubble takes precedence.
        /// </summary>
        public bool RefreshTradeBubble()
        {
            bool IsGuiding = DataHandler<GuideDataHandler>.Instance.IsGuiding;
            if (IsGuiding)
            {
                return false;
            }
            if (mantoBubble.visible)
            {
                return false;
            }
            bool isOrderComplete = false;
            List<OrderData> orderList = DataHandler<OrderDataHandler>.Instance.GetOrderDatas();
            bool isCancelOrderAlert = DataHandler<MantoDataHandler>.Instance.GetCacheData(CancelOrderAlertBubbleMantoId).Status == MantoStatus.Activate;
            // Reset before the scan so a stale bubble disappears when no order qualifies.
            orderBubble.visible = false;
            foreach (OrderData item in orderList)
            {
                bool isOpen = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("ore", 
                    ObjectConvert.toString(item.OreId));
                if (isOpen)
                {
                    if (!isCancelOrderAlert)
                    {
                        if (item.CanCompelte == 0)
                        {
                            isOrderComplete = true;
                            // Before guide 51 completes the order still counts toward the return
                            // value, but the bubble stays hidden.
                            if (!DataHandler<GuideDataHandler>.Instance.GetGuideComplete(51))
                            {
                                break;
                            }
                            orderBubble.visible = true;
                            break;
                        }
                    }
                    else
                    {
                        if (item.CanCompelte == 0)
                        {
                            isOrderComplete = true;
                            break;
                        }
                    }
                }
                
            }
            return isOrderComplete;
        }


        /// <summary>
        /// Returns false and leaves the mailbox icon untouched until the manto entry with
        /// CancelMantoRedPointMantoId is activated. After that it alerts when the email system is
        /// unlocked and either local or server mail reports new mail; the || skips the server check
        /// when local mail already has new mail.
        /// </summary>
        public bool RefreshMailboxAlertNode()
        {
            MantoData mailbox = DataHandler<MantoDataHandler>.Instance.ActivatedMantoDatas.Find(x =>
            {
                return x.id == CancelMantoRedPointMantoId;
            });
            if (mailbox == null)
            {
                return false;
            }
            bool isPlay = false;
            bool isSystemUnlock = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("email");
            if (isSystemUnlock)
            {
                isPlay = DataHandler<LocalEmailDataHandler>.Instance.checkLocalNewMail() ||
                         DataHandler<EmailDataHandler>.Instance.checkNewMail();
            }
            SetAlertNode(mantoGroundNode.mailBoxButton.mailboxAlertNode, isPlay);
            return isPlay;
        }

        /// <summary>
        /// Uses the same activation gate as the mailbox and alerts when storage reports an upgrade
        /// is affordable for argument 1, 2 or 3. All three checks run before they are combined.
        /// </summary>
        public bool RefreshDepotAlertNode()
        {
            MantoData mailbox = DataHandler<MantoDataHandler>.Instance.ActivatedMantoDatas.Find(x =>
            {
                return x.id == CancelMantoRedPointMantoId;
            });
            if (mailbox == null)
            {
                return false;
            }
            bool isPlay1 = DataHandler<StorageDataHandler>.Instance.IsEnoughToUpgrade(1);
            bool isPlay2 = DataHandler<StorageDataHandler>.Instance.IsEnoughToUpgrade(2);
            bool isPlay3 = DataHandler<StorageDataHandler>.Instance.IsEnoughToUpgrade(3);
            bool isPlay = isPlay1 || isPlay2 || isPlay3;
            SetAlertNode(mantoGroundNode.depot.depotAlertNode, isPlay);
            return isPlay;
        }

        /// <summary>
        /// Each later check can only turn the flag on. Cup-rank defense logs with cupRank unlocked,
        /// league defense logs while IsSetting is false and league is unlocked, or the PVE idle
        /// mark each light the bar icon.
        /// </summary>
        public bool RefreshBarAlertNode()
        {
            bool isPlay = false;
            bool isSystemUnlockBattleTab = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("battleTab");
            if (!isSystemUnlockBattleTab)
            {
                isPlay = false;
            }
            if (ConfigHandler<CupRankDataHandler>.Instance.getDefenseLogsStatus() && DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("cupRank"))
            {
                isPlay = true;
            }
            if (ConfigHandler<LeagueDataHandler>.Instance.getDefenseLogsStatus() && !ConfigHandler<LeagueDataHandler>.Instance.IsSetting && DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("league"))
            {
                isPlay = true;
            }
            if (DataHandler<PveDataHandler>.Instance.IsPveIdleAlertMark)
            {
                isPlay = true;
            }
            SetAlertNode(battePrepareGroundNode.barBuildingBtn.barAlertNode, isPlay);
            return isPlay;
        }

        public bool RefreshTradeAlertNode()
        {
            bool orderIsAlert = false;
            bool isSystemUnlockExchangeTrade = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("exchangeTrade");
            if (isSystemUnlockExchangeTrade)
            {
                bool canExchangeGroupComplete = DataHandler<TradeDataHandler>.Instance.canExchangeGroupComplete;
                if (canExchangeGroupComplete)
                {
                    List<TradeData> allTradeDatas = DataHandler<TradeDataHandler>.Instance.GetAllTradeDatas("exchange");
                    for (int i = 0; i < allTradeDatas.Count; i++)
                    {
                        var item = allTradeDatas[i];
                        if (item.CanCompelte == 0)
                        {
                            orderIsAlert = true;
                            break;
                        }
                    }

                }
            }
            // The icon follows RefreshTradeBubble, which also updates the order bubble, and is
            // forced off below while tradeTab is locked.
            orderIsAlert = RefreshTradeBubble();
            bool isSystemUnlockTradeTab = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("tradeTab");
            if (!isSystemUnlockTradeTab)
            {
                orderIsAlert = false;
            }
            SetAlertNode(tradeGroundNode.tradeOrderNode.orderAlertNode, orderIsAlert);
            return orderIsAlert;
        }

        /// <summary>
        /// Looks for a fuse slot whose CompleteTime is set (&gt; 0) and not later than the NTP
        /// time. For example, CompleteTime 1000 alerts at time 1200 but not at time 900.
        /// IsUnlockAll turns false when a slot examined before any break has a nonzero ComplexId.
        /// </summary>
        public bool RefreshFuseAlertNode()
        {
            bool isPlay = false;
            bool IsUnlockAll = true;
            Dictionary<int, FuseSlotData> gridDict = DataHandler<FuseSlotDataHandler>.Instance.fuseSlotDatas;
            foreach (KeyValuePair<int, FuseSlotData> item in gridDict)
            {
                int compTime = item.Value.CompleteTime;
                if (compTime > 0 && compTime <= NTPManger.Instance.time)
                {
                    isPlay = true;
                    break;
                }
                if (item.Value.ComplexId != 0)
                {
                    IsUnlockAll = false;
                }
            }
            bool isSystemUnlockTradeTab = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("tradeTab");
            if (!isSystemUnlockTradeTab)
            {
                isPlay = false;
            }
            // Both isFuseAlert and the fuse NPC animation get the flag after the tradeTab gate.
            isFuseAlert = isPlay;
            tradeGroundNode.playFuseNpcAni(isPlay);
            // With no finished slot but some slot holding a nonzero ComplexId, the icon shows the
            // "loading" page instead of "none" and false is returned.
            if (!isPlay && !IsUnlockAll)
            {
                tradeGroundNode.fuseNode.fuseAlertNode.status.selectedPage = "loading";
                return false;
            }
            SetAlertNode(tradeGroundNode.fuseNode.fuseAlertNode, isPlay);
            return isPlay;
        }


        public bool RefreshItemAlertNode()
        {
            bool isPlay = false;
            // alert装饰
            isPlay = Common.BoolFromUserDefaults("isNewUnlockDecoration");
            // Mirrors the stored "isNewUnlockDecoration" flag onto the decoration shop icon.
            SetAlertNode(weaponGroundNode.decorationShopBtn.propAlertNode, isPlay);
            return isPlay;
        }

        public bool RefreshWestShopAlertNode()
        {
            bool isPlay = false;
            isPlay = Common.BoolFromUserDefaults("wasRefreshWestShop");
            // if select this page delete red point
            if (EducationNode.educationNode.page.selectedPage == "weapon" && weaponGroundNode.westShopBtn.selected)
            {
                isPlay = false;
                Common.SetBoolToUserDefaults(false, "wasRefreshWestShop");
            }
            // The icon and the stored "wasRefreshWestShop" flag both end up equal to CheckCanBuy,
            // and the flag is rewritten on every call.
            isPlay = DataHandler<WestShopDataHandler>.Instance.CheckCanBuy();
            Common.SetBoolToUserDefaults(isPlay, "wasRefreshWestShop");
            SetAlertNode(weaponGroundNode.westShopBtn.weaponAlertNode, isPlay);
            return isPlay;
        }

        /// <summary>
        /// Rebinds the mates tab click as well as the icon. All three handlers are removed first.
        /// The list handler is then added when friendship points can be given, and the request
        /// handler when requests are pending; both can be attached at once. The default handler is
        /// added whenever the final flag is false. While matesTab is locked the flag is forced
        /// false, so the default handler is added even if the others were.
        /// </summary>
        public bool RefreshMatesAlertNode()
        {
            // 显示alert红点
            EducationNode edu = EducationNode.educationNode;
            bool isPlay = false;
            edu.matesTabBtn.onClick.Remove(MatesListClickEvent);
            edu.matesTabBtn.onClick.Remove(MatesRequestClickEvent);
            edu.matesTabBtn.onClick.Remove(MatesDefaultClickEvent);
            // 有可赠送友情点的好友
            if (DataHandler<FriendDataHandler>.Instance.haveFriendShipPoint())
            {
                isPlay = true;
                // Handlers from the previous call are removed above, so repeated refreshes keep
                // one handler of each kind.
                edu.matesTabBtn.onClick.Add(MatesListClickEvent);
            }
            List<FriendData> requestDatas = DataHandler<FriendDataHandler>.Instance.RequestDatas;
            if (requestDatas.Count != 0)
            {
                isPlay = true;
                edu.matesTabBtn.onClick.Add(MatesRequestClickEvent);
            }
            // 未解锁情况下显示addBtn
            bool isSystemFriendOpen = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("matesTab");
            if (!isSystemFriendOpen)
            {
                isPlay = false;
            }
            if (!isPlay)
            {
                edu.matesTabBtn.onClick.Add(MatesDefaultClickEvent);
            }

            SetAlertNode(matesGroundNode.inn.innAlertNode, isPlay);
            return isPlay;
        }

        private void MatesListClickEvent()
        {
            EducationNode.educationNode.ListBtnEvent();
        }

        private void MatesRequestClickEvent()
        {
            EducationNode.educationNode.RequestBtnEvent();
        }

        /// <summary>
        /// Calls ListBtnEvent when there is at least one friend, otherwise AddBtnEvent.
        /// </summary>
        private void MatesDefaultClickEvent()
        {
            EducationNode edu = EducationNode.educationNode;
            List<FriendData> friendList = DataHandler<FriendDataHandler>.Instance.FriendDatas;
            if (friendList.Count != 0)
            {
                edu.ListBtnEvent();
            }
            else
            {
                edu.AddBtnEvent();
            }
        }

        /// <summary>
        /// Every alert icon is switched through its status controller's "alert" and "none" pages.
        /// </summary>
        private void SetAlertNode(BuildingIconNode node, bool isPlay)
        {
            node.status.selectedPage = isPlay ? "alert" : "none";
        }

        private HumanData _humanData;
        /// <summary>
        /// The tab button idleClickTabEvent was attached to, kept so removeTabBtnEvent can detach
        /// it later.
        /// </summary>
        private EduTabButton _tabBtn;
        /// <summary>
        /// Skeleton created by ReloadNPC and handed to the NPC's initial animation state.
        /// </summary>
        SkeletonAnimation _npcsa;
        public FairyGUI.Controller status;
        public BackgroundNode bgNode;
        public MantoGroundNode mantoGroundNode;
        public BattlePrepareGroundNode battePrepareGroundNode;
        public TradeGroundNode tradeGroundNode;
        public WeaponGroundNode weaponGroundNode;
        public MatesGroundNode matesGroundNode;

        public NpcButton npcButton;

        /// <summary>
        /// Awake runs after the base construction has bound the child fields it reads.
        /// </summary>
        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            Awake();
        }

        /// <summary>
        /// Clears the NPC data and its update timer, then stops the repeating bubble timer, before
        /// the base dispose.
        /// </summary>
        public override void Dispose()
        {
            Debug.Log("GroundNode Dispose");
            OnDestroy();
            Timers.inst.Remove(hideAlertNodeEvent);
            base.Dispose();
        }

        private void Awake()
        {
            mantoGroundNode.mailBoxButton.mailboxAlertNode.visible = DataHandler<GuideDataHandler>.Instance.GetGuideComplete(51);
            // The -1 repeat count keeps this 0.5 s timer running until Dispose removes it.
            Timers.inst.Add(0.5f, -1, hideAlertNodeEvent);
        }

        /// <summary>
        /// During a guide both bubbles are forced hidden on every tick; after the guide, the flag
        /// lets one refresh run and is then cleared.
        /// </summary>
        private void hideAlertNodeEvent(object param = null)
        {
            bool IsGuiding = DataHandler<GuideDataHandler>.Instance.IsGuiding;
            if (IsGuiding)
            {
                isRefreshBubble = true;
                orderBubble.visible = false;
                mantoBubble.visible = false;
            }
            else if (isRefreshBubble)
            {
                RefreshMantoBubble();
                RefreshTradeBubble();
                isRefreshBubble = false;
            }
        }

        /// <summary>
        /// Assigning null through the setter ends the current data with End(true) and removes its
        /// update timer.
        /// </summary>
        private void OnDestroy()
        {
            humanData = null;
            npcButton.npcGraph.SetNativeObject(null);
            Timers.inst.Remove(UpdateAnimation);
        }

        /// <summary>
        /// The old data is ended with End(false) and cleared through the backing field, which
        /// bypasses the setter's End(true) path. The new NPC data then goes through the setter,
        /// which adds the update timer. The skeleton path comes from npcLevel; for example, level 3
        /// loads "Npc3". The initial state receives the skeleton and this component before Begin
        /// starts it.
        /// </summary>
        public void ReloadNPC()
        {
            if (humanData != null)
            {
                Timers.inst.Remove(UpdateAnimation);
                humanData.End(false);
                _humanData = null;
            }
            humanData = ConfigHandler<HumanDataHandler>.Instance.GetCacheData((int)HumanUIType.NPC);
            int level = DataHandler<UserDataHandler>.Instance.GameUserData.userLevel;
            int npcLevel = DataHandler<UserDataHandler>.Instance.GameUserData.npcLevel;
            string path = "Npc" + npcLevel;
            _npcsa = SkeletonAnimation_Init.getSkeletonAnimationGGraph(path, 2f, npcButton.npcGraph);
            npcButton.humanData = humanData;
            var initState = humanData.GetInitState<EducationAnimation.AnimateState>();
            initState.sa = _npcsa;
            initState.com = this;
            humanData.Begin(initState);
        }

        /// <summary>
        /// Posts the animation name, words and delay as a dictionary on
        /// "HousekeeperCustomizeWords". The effect notification is sent only when an effect name is
        /// given.
        /// </summary>
        public void SetPopupWords(string animation, string words, float delay, string effectName = null)
        {
            var dict = new Dictionary<string, object>();
            dict.Add("animation", animation);
            dict.Add("words", words);
            dict.Add("delay", delay);
            GameLib.NotificationCenter.NotificationCenter.Default.Post("HousekeeperCustomizeWords", null, dict);
            if (effectName != null)
            {
                GameLib.NotificationCenter.NotificationCenter.Default.Post("HousekeeperEffectAnimation", null, effectName);
            }
        }

        void UpdateAnimation(System.Object param)
        {
            // Stops updates once the display object is gone or disposed, since the timer is
            // removed separately from disposal.
            if (displayObject == null || displayObject.isDisposed) return;
            humanData.Update(UnityEngine.Time.deltaTime);
        }

        /// <summary>
        /// 建筑升级变换 特效 Icon 
        /// </summary>
        public void ChangeBuildEvent(int level)
        {
            mantoGroundNode.mailBoxButton.selectedIcon = string.Format("ui://Level{0}UI/MailBoxSelected{0}", level);
            mantoGroundNode.depot.selectedIcon = string.Format("ui://Level{0}UI/DepotSelected{0}", level);
            battePrepareGroundNode.teamNode.selectedIcon = string.Format("ui://Level{0}UI/TeamSelected{0}", level);
            battePrepareGroundNode.barBuildingBtn.selectedIcon = string.Format("ui://Level{0}UI/BarSelected{0}", level);
            tradeGroundNode.fuseNode.fuseButton.selectedIcon = string.Format("ui://Level{0}UI/FuseSelected{0}", level);
            tradeGroundNode.tradeOrderNode.order.selectedIcon = string.Format("ui://Level{0}UI/OrderSelected{0}", level);
            weaponGroundNode.decorationShopBtn.selectedIcon = string.Format("ui://Level{0}UI/DecorationSelected{0}", level);
            weaponGroundNode.westShopBtn.selectedIcon = string.Format("ui://Level{0}UI/WestShopSelected{0}", level);
            matesGroundNode.inn.selectedIcon = string.Format("ui://Level{0}UI/InnSelected{0}", level);
            matesGroundNode.allianceBtn.selectedIcon = string.Format("ui://Level{0}UI/AllianceSelected{0}", level);

            // Only the manto ground reloads right away; the other grounds just receive the new
            // level.
            mantoGroundNode.buildingLevel = level;
            mantoGroundNode.reloadBuildingLevel();
            tradeGroundNode.buildingLevel = level;
            battePrepareGroundNode.buildingLevel = level;
            weaponGroundNode.buildingLevel = level;
            matesGroundNode.buildingLevel = level;
        }

        /// <summary>
        /// Detaches the idle click handler if a tab was bound, then routes the current page to its
        /// default sub-page event. The manto page, and any page not listed, gets no call.
        /// </summary>
        public void removeTabBtnEvent()
        {
            if (_tabBtn != null)
            {
                _tabBtn.onClick.Remove(idleClickTabEvent);
                isAddClickEvent = false;
            }
            EducationNode edu = EducationNode.educationNode;
            string selectedPage = edu.page.selectedPage;
            if (selectedPage == "mates")
            {
                edu.HolidayButtonEvent();
            }
            else if (selectedPage == "trade")
            {
                edu.GotoTradeOrderEvent();
            }
            else if (selectedPage == "weapon")
            {
                edu.WestShopSelectedEvent();
            }
            else if (selectedPage == "battle")
            {
                edu.GotoBattleRankEvent();
            }
        }

        public void setBtnClickEvent()
        {
            EducationNode edu = EducationNode.educationNode;
            // The tab is looked up by the current page name plus "Tab"; for example, "trade" gives
            // "tradeTab".
            _tabBtn = edu.getTabBtn(edu.page.selectedPage + "Tab");
            // Removing before adding keeps the handler attached at most once when this runs
            // repeatedly on the same tab.
            _tabBtn.onClick.Remove(idleClickTabEvent);
            _tabBtn.onClick.Add(idleClickTabEvent);
            isAddClickEvent = true;
        }
        /// <summary>
        /// A click on the bound tab switches the current page to its other building or view. It is
        /// ignored on the manto page and during a guide.
        /// </summary>
        private void idleClickTabEvent()
        {
            EducationNode edu = EducationNode.educationNode;
            if (edu.page.selectedPage == "manto")
            {
                return;
            }
            bool IsGuiding = DataHandler<GuideDataHandler>.Instance.IsGuiding;
            if (IsGuiding)
            {
                return;
            }
            if (edu.page.selectedPage == "trade")
            {
                if (tradeGroundNode.tradeOrderNode.order.selected)
                {
                    edu.GotoTradeFuseEvent();
                }
                else if (DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("fuseSlot") && tradeGroundNode.fuseNode.fuseButton.selected)
                {
                    edu.GotoTradeOrderEvent();
                }
                else if (edu.groundNode.tradeGroundNode.tradeFuseLockNode.fuseLockBtn.selected)
                {
                    edu.GotoTradeOrderEvent();
                }
            }
            else if (edu.page.selectedPage == "battle")
            {
                if (battePrepareGroundNode.barBuildingBtn.selected)
                {
                    edu.GotoBattlePrepareHeroEvent();
                }
                else
                {
                    edu.GotoBattleRankEvent();
                }
            }
            else if (edu.page.selectedPage == "weapon")
            {
                // Leaving the decoration shop for the west shop happens when westShop is locked,
                // or when it is unlocked and the stored wasRefreshWestShop flag is set. In the
                // second case the flag is first recomputed from CheckCanBuy and the shop alert is
                // refreshed afterwards.
                if ((weaponGroundNode.decorationShopBtn.selected && DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("decoration")) || weaponGroundNode.decorationShopLockBtn.fuseLockBtn.selected)
                {
                    bool isWestOpen = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("westShop");
                    if (isWestOpen)
                    {
                        bool wasRefreshWestShop = Common.BoolFromUserDefaults("wasRefreshWestShop");
                        if (wasRefreshWestShop)
                        {
                            Common.SetBoolToUserDefaults(DataHandler<WestShopDataHandler>.Instance.CheckCanBuy(), "wasRefreshWestShop");
                            edu.WestShopSelectedEvent();
                            edu.RefreshShopAlertNode();
                        }
                    }
                    else
                    {
                        edu.WestShopSelectedEvent();
                    }

                }
                else if (weaponGroundNode.westShopBtn.selected && DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("westShop") || weaponGroundNode.westShopLockBtn.fuseLockBtn.selected)
                {

                    edu.DecorationShopSelectedEvent();
                }
            }
            else if (edu.page.selectedPage == "mates")
            {
                // Goes to the holiday view when the alliance button is selected or the mates node
                // is not on its Manage tab; only otherwise does a selected inn lead to the
                // alliance.
                if (matesGroundNode.allianceBtn.selected || edu.matesNode.Tab != MatesNodeTab.Manage)
                {
                    edu.HolidayButtonEvent();
                }
                else if (matesGroundNode.inn.selected)
                {
                    edu.GotoAllianceEvent();
                }
            }
        }

        public static GroundNode CreateInstance()
        {
            return (GroundNode)UIPackage.CreateObject("EducationUI", "GroundNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Children are bound by position, and Awake and every Refresh method rely on these
            // fields being set here.
            status = GetControllerAt(0);
            bgNode = (BackgroundNode)GetChildAt(0);
            mantoGroundNode = (MantoGroundNode)GetChildAt(1);
            battePrepareGroundNode = (BattlePrepareGroundNode)GetChildAt(2);
            tradeGroundNode = (TradeGroundNode)GetChildAt(3);
            weaponGroundNode = (WeaponGroundNode)GetChildAt(4);
            matesGroundNode = (MatesGroundNode)GetChildAt(5);
            npcButton = (NpcButton)GetChildAt(6);
        }
    }
} // namespace EducationUI
