/*
 * Shows a scrolling FairyGUI list in one of three modes: orders, exchange trades, or fuse
 * (complex) entries, chosen by _type and _tradeType. ReloadList clears the list, sets numItems for
 * the mode, and ListItemProvider and ListItemRenderer map each index to a header row, an optional
 * section row, data cells and a footer. In fuse mode, the unlock action returned by
 * ComplexDataHandler sets animeStatus, and its setter starts a chain of timer-driven animations.
 * While that chain runs, disableScreenTouch keeps a touch-lock count raised on EducationNode.
 * Server-result notifications trigger completion animations and reloads, and OnDestroy, called
 * from Dispose, removes every timer and handler.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FairyGUI;
using Spine.Unity;
using GameLib.NotificationCenter;
using GameHTTP;
using Education;
using GameUI;
using DG.Tweening;

namespace EducationUI
{
    public class TradeNode : GComponent
    {
        public const string URL = "ui://i5c3g3lslp6u3j";

        /// <summary>
        /// The cast succeeds only if the EducationUI package binds the "TradeNode" component to
        /// this class; otherwise it throws.
        /// </summary>
        public static TradeNode CreateInstance()
        {
            return (TradeNode)UIPackage.CreateObject("EducationUI", "TradeNode");
        }

        /// <summary>
        /// Posted by the polling callbacks once the exchange group or the order section becomes
        /// ready and the list has been reloaded.
        /// </summary>
        public const string ExchangeTradeRefreshNotification = "ExchangeTradeRefreshNotification";
        public const string OrderSectionRefreshNotification = "OrderSectionRefreshNotification";

        /// <summary>
        /// Key in user defaults for the completed-trade counter that ConfirmTradeBtnEvent uses to
        /// pace congratulation popups.
        /// </summary>
        const string tradeCompleteCount = "TradeCompleteCount";
        /// <summary>
        /// Key in user defaults for an ever-growing index; its value modulo
        /// TradeCompleteCongratDescCount picks the congratulation text.
        /// </summary>
        const string tradeCompleteCongratDescIndex = "TradeCompleteCongratDescIndex";
        //Fuse
        string _type = "order";
        /// <summary>
        /// Either "trade" (order cells from OrderDataHandler) or "exchange" (trade cells from
        /// TradeDataHandler); it picks both the list layout and the completion request path.
        /// </summary>
        string _tradeType = "trade";
        /// <summary>
        /// Passed to ComplexDataHandler queries; level 1 is the case where ReloadFuseList hides the
        /// tabs when nothing is unlockable.
        /// </summary>
        int _fuseLevel = 1;
        /// <summary>
        /// Set by GetCanUnlockList: "Senior" or "Master" unlock a tab, "Junior" unlocks the
        /// building, any other non-empty value unlocks a complex, and empty means nothing to
        /// animate.
        /// </summary>
        string _action;
        List<ComplexConfig> _complexConfigDatas;
        /// <summary>
        /// When the fusible list is empty, ReloadFuseList reads UnlockUserLevel from this entry to
        /// show the required level.
        /// </summary>
        ComplexConfig _previewData;
        //Order
        TradeData _selectedTradeData;
        List<TradeData> _tradeDatas;
        OrderData _selectedOrderData;
        List<OrderData> _orderDatas;
        //Cache
        FuseUnlockAniStatus _animeStatus;
        /// <summary>
        /// Height of the header row, recorded only while rendering in order mode; playAllRefreshAni
        /// uses it to place its effect just below the header.
        /// </summary>
        float _orderTradeHeight;
        public TradeTopBar tradeTopBar;
        float _delay;
        /// <summary>
        /// Scroll position saved on every scroll end and before every reload, then restored after
        /// an order reload or a fuse reload with no animation.
        /// </summary>
        float _originY;
        /// <summary>
        /// While true, ReloadList and OnTradeConfirmEnd return without doing anything, so the list
        /// stays frozen behind the order-section reward animation.
        /// </summary>
        public bool isShowOrderSectionRewardWindow;

        /// <summary>
        /// Items are laid out as header at 0, fuse cells at 1..Count and footer at Count+1. For
        /// example, 4 configs give 6 items with the footer at 5; an empty list gives 2 items,
        /// header and footer only.
        /// </summary>
        void ReloadFuseList()
        {
            if (_complexConfigDatas.Count == 0)
            {
                tradeTopBar.slotListNode.visible = true;

                // At level 1 with nothing fusible, both the tabs and the slot list are hidden,
                // leaving only the lock group.
                if (_fuseLevel == 1)
                {
                    tradeTopBar.tabGroup.visible = false;
                    tradeTopBar.slotListNode.visible = false;
                }

                tradeTopBar.lockGroup.visible = true;
                // This branch requires _previewData to be non-null, since its unlock level is
                // shown in the lock label.
                int userLevel = _previewData.UnlockUserLevel;
                tradeTopBar.levelLabel.text = string.Format(Common.LocalizedStringForKey("LV.{0}"), userLevel);
                list.numItems = 2;
            }
            else
            {
                tradeTopBar.slotListNode.visible = true;
                list.numItems = _complexConfigDatas.Count + 2;
            }
        }

        /// <summary>
        /// Re-queries the fusible list and the pending unlock action for the current level, then
        /// assigns animeStatus. The setter has no equality check, so every call here reloads the
        /// list and may restart an animation even when the status is unchanged.
        /// </summary>
        void ReloadFuseTab()
        {
            _action = string.Empty;
            _previewData = null;
            _complexConfigDatas = DataHandler<ComplexDataHandler>.Instance.GetCanUnlockList(_fuseLevel, out _previewData, out _action);
            tradeTopBar.tabGroup.visible = true;
            tradeTopBar.status.selectedPage = "fuse";

            if (_action == "Senior" || _action == "Master")
            {
                animeStatus = FuseUnlockAniStatus.UnlockTab;
            }
            else if (_action == "Junior")
            {
                animeStatus = FuseUnlockAniStatus.UnlockBuilding;
            }
            else if (!string.IsNullOrEmpty(_action))
            {
                animeStatus = FuseUnlockAniStatus.UnlockComplex;
            }
            else
            {
                animeStatus = FuseUnlockAniStatus.None;
            }
        }

        /// <summary>
        /// Timer callback fired after the building-unlock tab animation. It returns early if the
        /// component is already disposed, because the reload would touch released UI.
        /// </summary>
        void UnlockBuildingEnd(object Params = null)
        {
            if (displayObject == null || displayObject.isDisposed)
            {
                return;
            }

            disableScreenTouch = false;
            // Re-querying here usually yields an empty action, which takes the None path: a plain
            // reload that restores the saved scroll position.
            ReloadFuseTab();
            Timers.inst.Remove(UnlockBuildingEnd);
        }

        /// <summary>
        /// Reloads the list first so the fuse cells exist behind the tab animation. Type 2 maps to
        /// the Senior tab and type 3 to the Master tab, matching ClickTabEvent.
        /// </summary>
        void SelectUnlockTab()
        {
			ReloadFuseList();

            if (_action == "Senior")
            {
                PlayUnlockTabAni(2);
            }
            else if (_action == "Master")
            {
                PlayUnlockTabAni(3);
            }
        }

        /// <summary>
        /// Marks the unlock message as viewed and jumps to the top without animation. It then
        /// schedules ClickTabEvent once, after the duration returned by the top bar's animation,
        /// passing the tab type as the timer parameter.
        /// </summary>
        void PlayUnlockTabAni(int type)
        {
            DataHandler<MessageDataHandler>.Instance.ViewMessage("UnlockComplex", _action);
            
            list.scrollPane.ScrollTop(false);
            _delay = tradeTopBar.PlayUnlockTabAni(type);
            Timers.inst.Add(_delay, 1, ClickTabEvent, type);
        }

        /// <summary>
        /// Ends the tab-unlock chain. It releases the touch lock, then switches EducationNode to
        /// the unlocked tab and marks its button selected; the type comes back from the timer
        /// parameter.
        /// </summary>
        void ClickTabEvent(object Params = null)
        {
            disableScreenTouch = false;
            int type = Params.toInt();
            Timers.inst.Remove(ClickTabEvent);

            if (type == 2)
            {
                EducationNode.educationNode.SeniorTabEvent();
                tradeTopBar.seniorBtn.selected = true;
            }
            else if (type == 3)
            {
                EducationNode.educationNode.MasterTabEvent();
                tradeTopBar.masterBtn.selected = true;
            }

            Debug.LogWarningFormat("ClickTabEvent, type: {0}", type);
        }

        /// <summary>
        /// Runs either directly or as an onScrollEnd handler. Removing itself ensures it fires only
        /// once per unlock; the animation then starts after a fixed short delay.
        /// </summary>
        void delayPlayUnlockAni()
        {
            Timers.inst.Add(0.33333334f, 1, playUnlockAni);
            list.scrollPane.onScrollEnd.Remove(delayPlayUnlockAni);
        }

        /// <summary>
        /// With the list at the bottom, the second-to-last child is the row just before the footer,
        /// which is the last fuse cell. ListItemRenderer leaves that cell locked while an action is
        /// pending, and its unlock animation is played here.
        /// </summary>
        void playUnlockAni(object Params = null)
        {
            GObject childObj = list.GetChildAt(list.numChildren - 2);
            var fuseCellNode = childObj as FuseCellNode;
            float delay = fuseCellNode.PlayUnlockAni();
            DataHandler<MessageDataHandler>.Instance.ViewMessage("UnlockComplex", fuseCellNode.complexConfigData.Id.toString());
            // The next step waits for the cell's unlock animation, plus a small fixed margin.
            Timers.inst.Add(delay + 0.16666667f, 1, CheckIsPlayShowPreviewAni);
        }

        /// <summary>
        /// Assigning fuseLevel to itself runs its setter, which calls ReloadList("complex") and so
        /// re-queries the fuse data after the unlock. The code then compares the total complex
        /// count for the level with the fusible count.
        /// </summary>
        void CheckIsPlayShowPreviewAni(object Params = null)
        {
            fuseLevel = _fuseLevel;
            int allCount = DataHandler<ComplexDataHandler>.Instance.GetAllComplexCountByComplexLevel(fuseLevel);
            List<ComplexConfig> currConfigList = DataHandler<ComplexDataHandler>.Instance.GetFusibleList(fuseLevel);

            // If some complexes at this level are still not fusible, the row before the footer
            // (the new preview cell) is scaled to zero and its show transition reveals it. Touch
            // is released only when that transition's "end" hook fires.
            if (allCount != currConfigList.Count)
            {
                GObject childObj = list.GetChildAt(list.numChildren - 2);
                var fuseCellNode = childObj as FuseCellNode;
                fuseCellNode.SetScale(0, 0);
                fuseCellNode.showTra.Play();
                fuseCellNode.showTra.SetHook("end", delegate () { disableScreenTouch = false; });
            }
            else
            {
                disableScreenTouch = false;
            }

            NotificationCenter.Default.Post("GuideStepInFuseUnlockAniEndNotification");
            Timers.inst.Remove(playUnlockAni);
            Timers.inst.Remove(CheckIsPlayShowPreviewAni);
        }

        public string type { get { return _type; } }
        /// <summary>
        /// Setting tradeType always switches the view to order mode through ReloadList("order"),
        /// then asks EducationNode to check its super exchange and super order animations.
        /// </summary>
        public string tradeType { get { return _tradeType; } set { _tradeType = value; ReloadList("order"); EducationNode.educationNode.CheckPlaySuperExchangeBreakAni(); EducationNode.educationNode.CheckPlaySuperOrderBreakAni(); } }
        /// <summary>
        /// Setting fuseLevel always reloads the fuse view, even when the value is unchanged;
        /// CheckIsPlayShowPreviewAni relies on this.
        /// </summary>
        public int fuseLevel { get { return _fuseLevel; } set { _fuseLevel = value; ReloadList("complex"); } }
        /// <summary>
        /// Assigned in ConstructFromXML as the component's first child.
        /// </summary>
        public GList list;
        /// <summary>
        /// Counts only the trade cells currently present as list children whose Page is
        /// "available"; other child types are skipped.
        /// </summary>
        public int GetAvailableTradeCellNodeCount()
        {
            int count = 0;
            GObject[] childObjs = list.GetChildren();

            foreach (GObject childObj in childObjs)
            {
                var orderCellNode = childObj as TradeCellNode;

                if (orderCellNode == null)
                {
                    continue;
                }

                if (orderCellNode.Page == "available")
                {
                    count++;
                }
            }
            return count;
        }
        /// <summary>
        /// Counts every OrderCellNode child, whatever its state.
        /// </summary>
        public int GetAvailableOrderCellNodeCount()
        {
            int count = 0;
            GObject[] childObjs = list.GetChildren();

            foreach (GObject childObj in childObjs)
            {
                var orderCellNode = childObj as OrderCellNode;

                if (orderCellNode == null)
                {
                    continue;
                }

                count++;
            }

            return count;
        }
        public List<TradeCellNode> getAllTradeCellNode()
        {
            List<TradeCellNode> tradeCellNodes = new List<TradeCellNode>();

            foreach (GObject childObj in list.GetChildren())
            {
                var tradeCell = childObj as TradeCellNode;

                if (!tradeCell.isNull())
                {
                    tradeCellNodes.Add(tradeCell);
                }
            }

            return tradeCellNodes;
        }
        /// <summary>
        /// Returns the first trade cell whose trade can be completed; if there is none, it returns
        /// the first cell that has any trade data. The chosen cell is scrolled into view, and null
        /// is returned when no child qualifies.
        /// </summary>
        public TradeCellNode GetTradeCellNode()
        {
            TradeCellNode tradeCell = null;
            int itemIndex = -1;
            GObject[] objs = list.GetChildren();

            foreach (GObject childObj in objs)
            {
                // The index advances for every child, skipped ones included, so it stays equal to
                // the child's position in the array.
                itemIndex++;
                var tradeCellNode = childObj as TradeCellNode;

                if (tradeCellNode == null)
                {
                    continue;
                }

                if (tradeCellNode.TradeData == null)
                {
                    continue;
                }

                if (tradeCellNode.TradeData.CanCompelte == ServerErrorCode.NO_ERROR)
                {
                    tradeCell = tradeCellNode;
                    list.ScrollToView(itemIndex);
                    break;
                }
            }

            if (tradeCell == null)
            {
                itemIndex = -1;
                foreach (GObject childObj in objs)
                {
                    itemIndex++;
                    var tradeCellNode = childObj as TradeCellNode;

                    if (tradeCellNode == null)
                    {
                        continue;
                    }

                    if (tradeCellNode.TradeData == null)
                    {
                        continue;
                    }

                    tradeCell = tradeCellNode;
                    list.ScrollToView(itemIndex);
                    break;
                }
            }
            return tradeCell;
        }
        /// <summary>
        /// Same two-pass search as GetTradeCellNode, but the first pass checks whether the player
        /// holds enough of the order's requested objects.
        /// </summary>
        public OrderCellNode GetOrderCellNode()
        {
            OrderCellNode orderCell = null;
            int itemIndex = -1;
            GObject[] objs = list.GetChildren();
            foreach (GObject childObj in objs)
            {
                itemIndex++;
                var orderCellNode = childObj as OrderCellNode;

                if (orderCellNode == null)
                {
                    continue;
                }

                if (orderCellNode.OrderData == null)
                {
                    continue;
                }

                if (ConfigHandler<ObjectDataHandler>.Instance.CheckEnough(orderCellNode.OrderData.Request) == ServerErrorCode.NO_ERROR)
                {
                    orderCell = orderCellNode;
                    list.ScrollToView(itemIndex);
                    break;
                }
            }

            if (orderCell == null)
            {
                itemIndex = -1;
                foreach (GObject childObj in objs)
                {
                    itemIndex++;
                    var orderCellNode = childObj as OrderCellNode;

                    if (orderCellNode == null)
                    {
                        continue;
                    }

                    if (orderCellNode.OrderData == null)
                    {
                        continue;
                    }

                    orderCell = orderCellNode;
                    list.ScrollToView(itemIndex);
                    break;
                }
            }
            return orderCell;
        }
        /// <summary>
        /// Returns the first ChestProgressNode among the list's children, or null.
        /// </summary>
        public ChestProgressNode GetProgressNode()
        {
            GObject[] objs = list.GetChildren();

            foreach (GObject childObj in objs)
            {
                var chestProgressNode = childObj as ChestProgressNode;

                if (!chestProgressNode.isNull())
                {
                    return chestProgressNode;
                }
            }

            return null;
        }
        /// <summary>
        /// Searches the props list inside the progress node for the button whose config id matches;
        /// returns null if there is no progress node or no match.
        /// </summary>
        public FastSpeedUpPropsBtn GetFastSpeedUpPropsBtn(int propsId)
        {
            ChestProgressNode chestProgressNode = GetProgressNode();

            if(!chestProgressNode.isNull())
            {
                GObject[] objs = chestProgressNode.propsNode.propsList.GetChildren();

                foreach (GObject childObj in objs)
                {
                    var fastSpeedUpPropsBtn = childObj as FastSpeedUpPropsBtn;

                    if (!fastSpeedUpPropsBtn.isNull() && fastSpeedUpPropsBtn.propsConfig.Id == propsId)
                    {
                        return fastSpeedUpPropsBtn;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Finds a fuse cell by complex id among the current children. Unlike the trade and order
        /// lookups it does not scroll, and it returns null when no child matches.
        /// </summary>
        public FuseCellNode GetFuseCellNode(int complexId)
        {
            FuseCellNode fuseCell = null;
            GObject[] childObjs = list.GetChildren();

            foreach (GObject childObj in childObjs)
            {
                var fuseCellNode = childObj as FuseCellNode;

                if (fuseCellNode == null)
                {
                    continue;
                }

                if (fuseCellNode.complexConfigData == null)
                {
                    continue;
                }

                if (fuseCellNode.complexConfigData.Id == complexId)
                {
                    fuseCell = fuseCellNode;
                    break;
                }
            }

            return fuseCell;
        }

        /// <summary>
        /// The private setter drives the fuse unlock flow. Every branch except None raises the
        /// touch lock, and the lock is released at the end of the matching timer chain.
        /// </summary>
        public FuseUnlockAniStatus animeStatus
        {
            get { return _animeStatus; }
            private set
            {
                _animeStatus = value;

                if (_animeStatus == FuseUnlockAniStatus.UnlockTab)
                {
                    disableScreenTouch = true;

                    // Away from level 1, the level-1 lists are loaded straight into the fields and
                    // the junior button is selected. _fuseLevel itself is left unchanged, and no
                    // reload runs.
                    if (_fuseLevel != 1)
                    {
                        tradeTopBar.juniorBtn.selected = true;
                        _complexConfigDatas = DataHandler<ComplexDataHandler>.Instance.GetFusibleList(1);
                        _previewData = DataHandler<ComplexDataHandler>.Instance.GetPreviewComplex(1);
                    }

                    SelectUnlockTab();
                }
                else if (_animeStatus == FuseUnlockAniStatus.UnlockBuilding)
                {
                    ReloadFuseList();
                    list.scrollPane.ScrollTop();
                    disableScreenTouch = true;
                    _delay = tradeTopBar.PlayUnlockTabAni(1);
                    DataHandler<MessageDataHandler>.Instance.ViewMessage("UnlockComplex", "Junior");
                    // UnlockBuildingEnd fires half a second after the tab animation ends and then
                    // re-queries the fuse tab.
                    Timers.inst.Add(_delay + 0.5f, 1, UnlockBuildingEnd);
                }
                else if (_animeStatus == FuseUnlockAniStatus.UnlockComplex)
                {
                    ReloadFuseList();
                    disableScreenTouch = true;
                    // ScrollBottom is animated, so percY reaches 1 here only if the list was
                    // already at the bottom; otherwise the unlock waits for the scroll to end.
                    list.scrollPane.ScrollBottom(true);

                    if (list.scrollPane.percY == 1)
                    {
                        delayPlayUnlockAni();
                    }
                    else
                    {
                        list.scrollPane.onScrollEnd.Add(delayPlayUnlockAni);
                    }

                }
                else if (_animeStatus == FuseUnlockAniStatus.None)
                {
                    ReloadFuseList();
                    list.scrollPane.SetPosY(_originY, false);
                }
            }
        }

        private bool _disableScreenTouch;
        /// <summary>
        /// Changes are forwarded only on a real transition, so EducationNode's counter goes up once
        /// per lock and down once per release. For example, setting true twice and then false once
        /// leaves a net change of zero.
        /// </summary>
        protected bool disableScreenTouch
        {
            get { return _disableScreenTouch; }
            set
            {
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

        /// <summary>
        /// Passing false lets the caller change the mode now and reload later through Reload.
        /// </summary>
        public void SetType(string type, bool reloadNow = true)
        {
            _type = type;

            if (reloadNow)
            {
                ReloadList(_type);
            }
        }
        /// <summary>
        /// The base call builds the children, and ConstructFromXML assigns list during it, so Awake
        /// must run afterwards because it configures list.
        /// </summary>
        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            Awake();
        }
        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            list = (GList)GetChildAt(0);
        }
        /// <summary>
        /// OnDestroy runs before the base dispose so that timers, scroll handlers and notifications
        /// are removed while list still exists.
        /// </summary>
        public override void Dispose()
        {
            OnDestroy();
            base.Dispose();
        }

        /// <summary>
        /// Each notification is registered with this component as owner, which is what lets
        /// OnDestroy remove them by name.
        /// </summary>
        void Awake()
        {
            list.itemProvider = ListItemProvider;
            list.itemRenderer = ListItemRenderer;
            _fuseLevel = 1;

            list.scrollPane.onScrollEnd.Add(saveListPosY);


            // Reloads only when the exchange view is showing and the server reported no error.
            NotificationCenter.Default.Register("RefreshTradeResult", this, msg =>
            {
                WebSocketMessage socketMessage = msg.UserInfo as WebSocketMessage;

                if (socketMessage.ErrorCode == ServerErrorCode.NONE)
                {
                    if (type == "order" && tradeType == "exchange")
                    {
                        Reload();
                    }
                }
            });

            // Touch is re-enabled and the list reloaded only while more than one trade cell is
            // still available.
            NotificationCenter.Default.Register("TradeCellNodeAniEnd", this, msg =>
            {
                int count = GetAvailableTradeCellNodeCount();

                if (count > 1)
                {
                    touchable = true;
                    Reload();
                }
            });
            // The request's userData holds whether this was a super trade. The available count is
            // taken before any animation changes the cells.
            NotificationCenter.Default.Register("CompleteTradeResult", this, msg =>
            {
                WebSocketRequest socketRequest = msg.Source as WebSocketRequest;
                int tradeId = socketRequest.Params.intValue("tradeId");
                bool wasSuperTrade = socketRequest.userData.toBool();
                int count = GetAvailableTradeCellNodeCount();
                WebSocketMessage socketMessage = msg.UserInfo as WebSocketMessage;

                if (socketMessage.ErrorCode == ServerErrorCode.NONE)
                {
                    TradeData tradeData = DataHandler<TradeDataHandler>.Instance.GetCacheData(tradeId);
                    // Converts the trade's position in _tradeDatas to a list item index: 1 is
                    // added for type "trade" and 2 otherwise, skipping the header and section
                    // rows. For example, the first exchange trade is item 2.
                    int itemIndex = _tradeDatas.FindIndex(x => x.Id == tradeId) + (tradeData.Type == "trade" ? 1 : 2);
                    CompleteTradeAni(itemIndex, wasSuperTrade, count);
                }
            });
            NotificationCenter.Default.Register("CompleteOrderResult", this, msg =>
            {
                WebSocketRequest socketRequest = msg.Source as WebSocketRequest;
                int oreId = socketRequest.Params.intValue("oreId");
                int count = GetAvailableOrderCellNodeCount();
                WebSocketMessage socketMessage = msg.UserInfo as WebSocketMessage;

                if (socketMessage.ErrorCode == ServerErrorCode.NONE)
                {
                    // Pending section rewards set the flag that freezes reloads and queue the
                    // section-complete animation before the popup manager is triggered.
                    if (DataHandler<OrderDataHandler>.Instance.CompleteRewardIds.Count > 0)
                    {
                        isShowOrderSectionRewardWindow = true;
                        SingletonData<PopupManager>.Instance.AddAnimation(AnimationOption.OrderSectionComplete);
                    }

                    SingletonData<PopupManager>.Instance.TriggerAniOption();
                    var position  = _orderDatas.FindIndex(x => x.OreId == oreId) + 2;
                }
            });
        }
        public void Reload()
        {
            ReloadList(_type);
        }
        /// <summary>
        /// The item index is converted to a child index because list children do not have to line
        /// up with item indices. The cell's completion animation is told whether it was the last
        /// available trade (tradeCount 1).
        /// </summary>
        private void CompleteTradeAni(int itemIndex, bool wasSuperTrade, int tradeCount)
        {
            Debug.LogWarningFormat("CompleteTradeAni itemIndex:{0}, tradeCount:{1}", itemIndex, tradeCount);
            SingletonData<PopupManager>.Instance.TriggerAniOption();
            int childIndex = list.ItemIndexToChildIndex(itemIndex);
            TradeCellNode tradeCellNode = list.GetChildAt(childIndex) as TradeCellNode;
            tradeCellNode.PlayCompleteAni(wasSuperTrade, tradeCount == 1);
            EducationNode educationNode = EducationNode.educationNode;
            // Rewards fly from a fixed point on the cell to the avatar's level background; a super
            // trade sends 10 icons instead of 5.
            Vector2 startPos = tradeCellNode.TransformPoint(new Vector2(500f, tradeCellNode.size.y / 2), educationNode);
            Vector2 endPos = educationNode.statusNode.userAvatar.lvBackground.TransformPoint(Vector2.zero, educationNode);
            ObjectConfig resourceData = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig("resource", 3);

            if (wasSuperTrade)
            {
                educationNode.TradeRewardAnimation(startPos, endPos, resourceData, 10);
            }
            else
            {
                educationNode.TradeRewardAnimation(startPos, endPos, resourceData, 5);
            }

            // In "trade" mode a second reward flies from another point on the cell, to the gold
            // counter or to the bag button, with 20 icons for a super trade and 10 otherwise.
            if (_tradeType == "trade")
            {
                Vector2 startPos2 = tradeCellNode.TransformPoint(new Vector2(1000f, tradeCellNode.size.y / 2), educationNode);

                if (tradeCellNode.originalObjectKey == "resourceGold")
                {
                    Vector2 targetPos = educationNode.statusNode.gold.TransformPoint(Vector2.zero, educationNode);
                    ObjectConfig objectData = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(tradeCellNode.originalObjectKey);

                    if (wasSuperTrade)
                    {
                        educationNode.TradeRewardAnimation(startPos2, targetPos, objectData, 20);
                    }
                    else
                    {
                        educationNode.TradeRewardAnimation(startPos2, targetPos, objectData, 10);
                    }
                }
                else if (tradeCellNode.originalObjectKey == "food1")
                {
                    GButton bagNode = educationNode.entryComboxBox.entryListNode.getBtn("bag") as GButton;
                    ObjectConfig foodData = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(tradeCellNode.originalObjectKey);

                    // The entry list is dropped open first, and the bag button's position is read
                    // inside the callback, once the button has moved to where it will be shown.
                    educationNode.entryComboxBox.dropEntryList(() =>
                    {
                        Vector2 bapPos = bagNode.TransformPoint(new Vector2(bagNode.width / 2, bagNode.height / 2), educationNode);

                        if (wasSuperTrade)
                        {
                            educationNode.TradeRewardAnimation(startPos2, bapPos, foodData, 20);
                        }
                        else
                        {
                            educationNode.TradeRewardAnimation(startPos2, bapPos, foodData, 10);
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Undoes everything added by Awake, ReloadList and the unlock flow, so no callback can
        /// reach this component after disposal.
        /// </summary>
        void OnDestroy()
        {
            Timers.inst.Remove(UnlockBuildingEnd);
            Timers.inst.Remove(updateExchangeCanCompleteStatus);
            Timers.inst.Remove(updateOrderCanCompleteStatus);
            list.scrollPane.onScrollEnd.Remove(saveListPosY);
            list.scrollPane.onScrollEnd.Remove(delayPlayUnlockAni);
            NotificationCenter.Default.RemoveRegister("TradeCellNodeAniEnd", this);
            NotificationCenter.Default.RemoveRegister("CompleteTradeResult", this);
            NotificationCenter.Default.RemoveRegister("RefreshTradeResult", this);
            NotificationCenter.Default.RemoveRegister("CompleteOrderResult", this);
        }

        /// <summary>
        /// Returns at once while the reward window flag is set. Otherwise it saves the scroll
        /// position, clears numItems before the mode changes so the provider is not asked for stale
        /// layouts, and hides the lock group; only ReloadFuseList shows it again.
        /// </summary>
        private void ReloadList(string type)
        {
            if (isShowOrderSectionRewardWindow)
            {
                return;
            }

            saveListPosY();
            _type = type;
            list.numItems = 0;
            tradeTopBar.lockGroup.visible = false;

            if (_type == "order")
            {
                //OrderType          
                tradeTopBar.status.selectedPage = "order";

                if (_tradeType == "trade")
                {
                    _orderDatas = DataHandler<OrderDataHandler>.Instance.GetOrderDatas();
                    // Layout: header 0, section row 1, orders 2..Count+1, footer Count+2. For
                    // example, 5 orders give 8 items with the footer at 7.
                    list.numItems = _orderDatas.Count + 3;
                }
                else if (_tradeType == "exchange")
                {
                    bool isExchangeUnlocked = DataHandler<TradeDataHandler>.Instance.isExchangeUnlocked();

                    // While exchange is locked the list stays empty and the saved scroll position
                    // is not restored.
                    if (!isExchangeUnlocked)
                    {
                        return;
                    }

                    _tradeDatas = DataHandler<TradeDataHandler>.Instance.GetAllTradeDatas("exchange");
                    bool exchangeCanCompelte = !DataHandler<TradeDataHandler>.Instance.canExchangeGroupComplete;

                    // The flag here is true when canExchangeGroupComplete is false. In that case
                    // only 3 items are shown (header, section row and the next-group node at index
                    // 2), and a repeating one-second timer polls until the group completes.
                    if (exchangeCanCompelte)
                    {
                        Timers.inst.Add(1, 0, updateExchangeCanCompleteStatus);
                        list.numItems = 3;
                    }
                    else
                    {
                        Timers.inst.Remove(updateExchangeCanCompleteStatus);
                        list.numItems = _tradeDatas.Count + 3;
                    }
                }

                list.scrollPane.SetPosY(_originY, false);
            }
            else
            {
                //Fuse
                ReloadFuseTab();
            }
        }

        /// <summary>
        /// Keeps polling while canExchangeGroupComplete is false. Once it turns true, the timer is
        /// removed, the list reloads with the full trade rows, and listeners are notified.
        /// </summary>
        void updateExchangeCanCompleteStatus(object param)
        {
            bool exchangeCanCompelte = !DataHandler<TradeDataHandler>.Instance.canExchangeGroupComplete;

            if (exchangeCanCompelte)
            {
                return;
            }

            Timers.inst.Remove(updateExchangeCanCompleteStatus);
            Reload();
            NotificationCenter.Default.Post(ExchangeTradeRefreshNotification);
        }

        /// <summary>
        /// Waits until the order section's RefreshSetTime reaches zero, then stops the timer,
        /// reloads and notifies.
        /// </summary>
        void updateOrderCanCompleteStatus(object param)
        {
            if (DataHandler<OrderSectionDataHandler>.Instance.RefreshSetTime != 0)
            {
                return;
            }

            Timers.inst.Remove(updateOrderCanCompleteStatus);
            Reload();
            NotificationCenter.Default.Post(OrderSectionRefreshNotification);
        }

        /// <summary>
        /// Re-enables touch. Exchange mode simply shows the cell again and reloads, while order
        /// mode plays the refresh effect over the whole list first.
        /// </summary>
        public void checkPlayAllRefreshAni(TradeCellNode cellNode)
        {
            touchable = true;

            if (_type == "order" && _tradeType == "exchange")
            {
                cellNode.isDisplay(true);
                Reload();
                return;
            }

            playAllRefreshAni();
        }
        /// <summary>
        /// The effect is added to this component rather than to the list. Its y is the header
        /// height minus the scroll offset, which lines it up with the first rows in view. The touch
        /// lock is held until the animation length returned by runRemoveActionByAnimation has
        /// passed.
        /// </summary>
        void playAllRefreshAni()
        {
            disableScreenTouch = true;
            var mosaicEffectRes = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_273", 2);
            AddChild(mosaicEffectRes.graph);
            mosaicEffectRes.Skeleton.A = 0.7f;
            mosaicEffectRes.graph.xy = new Vector2(0, _orderTradeHeight - list.scrollPane.posY);
            float showDelay = mosaicEffectRes.runRemoveActionByAnimation("ui1", 0);
            FairyGUIAction.runDelayAction(this, showDelay, playAllRefreshAniEnd);
        }
        /// <summary>
        /// Resets every trade cell currently present to page "none" and marks it as refreshing
        /// before the reload rebinds the data.
        /// </summary>
        void playAllRefreshAniEnd()
        {
            disableScreenTouch = false;
            GObject[] objs = list.GetChildren();

            foreach (GObject childObj in objs)
            {
                var tradeCellNode = childObj as TradeCellNode;

                if (tradeCellNode == null)
                {
                    continue;
                }

                tradeCellNode.Page = "none";
                tradeCellNode.isRefresh = true;
            }

            Reload();
        }

        /// <summary>
        /// Index 0 is always the header resource. For exchange the footer sits at Count+2, but
        /// while the group is incomplete every index from 2 on uses the next-group resource. Orders
        /// put the footer at Count+2, fuse puts it at Count+1, and the remaining indices use the
        /// cell resource for their mode.
        /// </summary>
        string ListItemProvider(int index)
        {
            if (index == 0)
            {
                return "ui://i5c3g3lsv7mx58";
            }
            else if (_type == "order")
            {
                if (_tradeType == "exchange")
                {
                    if (index == 1)
                    {
                        return "ui://i5c3g3lskbf9adinu";
                    }
                    else
                    {
                        bool exchangeCanCompelte = !DataHandler<TradeDataHandler>.Instance.canExchangeGroupComplete;

                        if (exchangeCanCompelte)
                        {
                            return "ui://i5c3g3lsm74padin1";
                        }

                        if (index == _tradeDatas.Count + 2)
                        {
                            return "ui://i5c3g3lsnxpeadidf";
                        }

                        return "ui://i5c3g3lslp6u3k";
                    }
                }
                else
                {
                    if (index == 1)
                    {
                        return "ui://i5c3g3lspb3ktadiqr";
                    }
                    else if (index == _orderDatas.Count + 2)
                    {
                        return "ui://i5c3g3lsnxpeadidf";
                    }

                    return "ui://i5c3g3lssqcetadis2";
                }
            }
            else
            {
                if (index == _complexConfigDatas.Count + 1)
                {
                    return "ui://i5c3g3lsnxpeadidf";
                }

                return "ui://i5c3g3lsjjhdadiim";
            }
        }
        void ListItemRenderer(int index, GObject obj)
        {
            if (index == 0)
            {
                if (_type == "order")
                {
                    // In order mode the header's height is stored for placing the refresh effect.
                    var statusNode = obj as TradeListExtraNode;
                    statusNode.status.selectedPage = "order";
                    _orderTradeHeight = statusNode.height;
                }
                else
                {
                    var statusNode = obj as TradeListExtraNode;
                    statusNode.status.selectedPage = "fuse";
                }
            } // if (index == 0)
            else if (_type == "order")
            {
                if (_tradeType == "exchange")
                {
                    if (index > 1)
                    {
                        bool exchangeCanCompelte = !DataHandler<TradeDataHandler>.Instance.canExchangeGroupComplete;

                        if (exchangeCanCompelte)
                        {
                            var cellNode = obj as NextExchangeTradeNode;
                            cellNode.exchangeGroupData = DataHandler<TradeDataHandler>.Instance.exchangeGroupData;
                        }
                        else
                        {
                            // The footer index is not bound.
                            if (index >= _tradeDatas.Count + 2)
                            {
                                return;
                            }

                            var cellNode = obj as TradeCellNode;
                            cellNode.isDisplay(true);
                            cellNode.TradeData = _tradeDatas.objectValue<TradeData>(index - 2);
                            // Removing each handler before adding it keeps a reused cell from
                            // collecting duplicate subscriptions across renders.
                            cellNode.OnConfirm -= OnTradeConfirm;
                            cellNode.OnConfirm += OnTradeConfirm;
                            cellNode.OnConfirmEnd -= OnTradeConfirmEnd;
                            cellNode.OnConfirmEnd += OnTradeConfirmEnd;
                        }
                    }
                }
                else
                {
                    // The order section row at index 1, and the footer below, need no binding.
                    if (index == 1)
                    {
                        return;
                    }
                    else
                    {
                        if (index >= _orderDatas.Count + 2)
                        {
                            return;
                        }

                        var cellNode = obj as OrderCellNode;
                        cellNode.tradeNode = this;
                        cellNode.OrderData = _orderDatas.objectValue<OrderData>(index - 2);
                    }
                }
            } // if (_type == "order")
            else
            {
                // Items 1..Count-1 are unlocked fuse cells bound to _complexConfigDatas[index-1];
                // index 0 never reaches here because the header branch catches it.
                if (index < _complexConfigDatas.Count)
                {
                    var cellNode = obj as FuseCellNode;
                    cellNode.tradeNode = this;
                    cellNode.complexConfigData = _complexConfigDatas.objectValue<ComplexConfig>(index - 1);
                    cellNode.isUnlocked = true;
                }
                else if (index == _complexConfigDatas.Count)
                {
                    var cellNode = obj as FuseCellNode;
                    cellNode.tradeNode = this;
                    cellNode.complexConfigData = _complexConfigDatas.objectValue<ComplexConfig>(index - 1);

                    if (_action.isNull() || _action == string.Empty)
                    {
                        cellNode.isUnlocked = cellNode.complexConfigData.IsUnlocked;
                    }
                    else
                    {
                        cellNode.isUnlocked = false;
                    }
                }
            }
        }

        /// <summary>
        /// Clicks are ignored while touchable is false, which ConfirmTradeBtnEvent sets after a
        /// successful completion until the animations restore it.
        /// </summary>
        void OnTradeConfirm(TradeCellNode cellNode)
        {
            if (!touchable)
            {
                return;
            }

            if (cellNode.TradeData != null)
            {
                Debug.LogWarning("OnTradeConfirm:" + cellNode.TradeData.Id);
            }
           
            NotificationCenter.Default.Post("GuideStepInTouchExchangeTradeCompleteNotification");

            _selectedTradeData = cellNode.TradeData;
            ConfirmTradeBtnEvent();
        }

        void OnTradeConfirmEnd(TradeCellNode cellNode)
        {
            if (isShowOrderSectionRewardWindow)
            {
                return;
            }

            checkPlayAllRefreshAni(cellNode);
        }

        /// <summary>
        /// In "trade" mode the id comes from _selectedOrderData and OrderDataHandler sends the
        /// request; otherwise the selected exchange trade goes through TradeDataHandler. Any result
        /// other than NONE opens the resource-shortage window for that order or trade.
        /// </summary>
        void ConfirmTradeBtnEvent()
        {
            ServerErrorCode resultCode;
            int tradeId = 0;
            int superTradeRemainingTime = 0;

            if (_tradeType == "trade")
            {
                tradeId = _selectedOrderData.Id;
                resultCode = DataHandler<OrderDataHandler>.Instance.WebCompleteTrade(tradeId);
            }
            else
            {
                tradeId = _selectedTradeData.Id;
                superTradeRemainingTime = _selectedTradeData.SuperTradeRemainingTime;
                resultCode = DataHandler<TradeDataHandler>.Instance.WebCompleteTrade(tradeId);
            }

            if (resultCode != ServerErrorCode.NONE)
            {
                String title = Common.LocalizedStringForKey("short on resource");

                if (_tradeType == "trade")
                {
                    var trasactionWindow = new GetOreTipsWinsow(title, _selectedOrderData.Request);
                    SingletonData<PopupManager>.Instance.ShowWindow(trasactionWindow);
                }
                else
                {
                    var trasactionWindow = new GetOreTipsWinsow(title, _selectedTradeData);
                    SingletonData<PopupManager>.Instance.ShowWindow(trasactionWindow);
                }
            }
            else
            {
                // A pending super trade (remaining time above zero) shows its own popup and leaves
                // the counter untouched. Otherwise every third completion shows a rotating text
                // and resets the counter. For example, stored count 2 and stored index 4 with 3
                // texts give count 3, store index 5, and show text 5 % 3 = 2.
                int count = Common.IntegerFromUserDefaults(tradeCompleteCount) + 1;

                if (superTradeRemainingTime > 0)
                {
                    EducationNode.educationNode.groundNode.SetPopupWords("congrat", string.Empty, 4f, "eft_ui_254");
                }
                else if (count >= 3)
                {
                    int nextDescIndex = Common.IntegerFromUserDefaults(tradeCompleteCongratDescIndex) + 1;
                    Common.SetIntegerToUserDefaults(nextDescIndex, tradeCompleteCongratDescIndex);
                    Common.SetIntegerToUserDefaults(0, tradeCompleteCount);
                    nextDescIndex %= TradeDataHandler.TradeCompleteCongratDescCount;

                    string desc = Common.LocalizedStringForKey(string.Format("TradeCongratDesc{0}", nextDescIndex));
                    EducationNode.educationNode.groundNode.SetPopupWords("congrat", desc, 4f, null);
                }
                else
                {
                    Common.SetIntegerToUserDefaults(count, tradeCompleteCount);
                }

                // Touch stays off until a trade-cell animation end or checkPlayAllRefreshAni turns
                // it back on.
                touchable = false;
                GameSoundManager.playSFX(CommonDefine.OrderCompleteSFX);
            }
        }

        /// <summary>
        /// Registered on onScrollEnd in Awake and also called at the start of every ReloadList.
        /// </summary>
        void saveListPosY()
        {
            _originY = list.scrollPane.posY;
        }
    }
}
