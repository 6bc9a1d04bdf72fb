/*
 * Shows up to eight order or trade cards in one panel and refills them from data handlers when the
 * displayed type changes or a related notification arrives. Setting tradeType, or any of the five
 * notifications registered in Awake, leads to Reload. Reload selects the type controller page and
 * pushes fresh data into the children named order1 to order8. PlayDropTradeBgAni plays a
 * background drop animation and waits for its changeBG event before swapping the content. It keeps
 * the trade bar on the sub top bar untouchable until that animation completes. Awake registers the
 * notifications after the resource is built, and OnDestroy removes them before disposal.
 */
using UnityEngine;
using System;
using FairyGUI;
using FairyGUI.Utils;
using System.Collections.Generic;
using Spine.Unity;
using Spine;

namespace EducationUI
{
    public class TradeTabType
    {
        public const string tabTypeComplex = "complex";
        public const string tabTypeOrder = "order";
    }

    public class TradeOrderNode : GComponent
    {
        public const string URL = "ui://i5c3g3lste2yadijm";

        /// <summary>
        /// Number of card slots that Reload fills; the children must be named order1 through order8
        /// for the name lookup to find them.
        /// </summary>
        public const int tradeOrderCount = 8;

        public Controller levelStatus;
        public Controller type;
        public OrderBtn order;
        public OrderPaperCellNode order1;
        public OrderPaperCellNode order2;
        public OrderPaperCellNode order3;
        public OrderPaperCellNode order4;
        public OrderPaperCellNode order5;
        public OrderPaperCellNode order6;
        public OrderPaperCellNode order7;
        public OrderPaperCellNode order8;
        public BuildingIconNode orderAlertNode;
        public GGraph eft257Graph;

        /// <summary>
        /// Write-only, and every assignment, even of the same value, runs a full Reload; the
        /// changeBG event uses this setter to refresh the cards.
        /// </summary>
        public string tradeType
        {
            set
            {
                _tradeType = value;
                Reload();
            }
        }

        private String _tradeType;
        private SkeletonAnimation _eft257Sa;
        private List<TradeData> _tradelist;
        private List<OrderData> _orderList;

        /// <summary>
        /// Awake runs after the base construction, which binds eft257Graph in ConstructFromXML, so
        /// the graph exists when the Spine animation is attached to it.
        /// </summary>
        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            Awake();
        }

        /// <summary>
        /// Notifications are removed before the base disposal, so no handler can call Reload on a
        /// disposed component.
        /// </summary>
        public override void Dispose()
        {
            OnDestroy();
            base.Dispose();
        }

        private void Awake()
        {
            _eft257Sa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_257", 1f, eft257Graph);

            // A completion result with any error code other than NO_ERROR leaves the cards as they
            // are; only a successful one refreshes them.
            GameLib.NotificationCenter.NotificationCenter.Default.Register("CompleteTradeResult", this, (msg) =>
            {
                GameHTTP.WebSocketMessage serverListObj = msg.UserInfo as GameHTTP.WebSocketMessage;

                if (serverListObj.ErrorCode != ServerErrorCode.NO_ERROR)
                {
                    return;
                }
                Reload();
            });

            GameLib.NotificationCenter.NotificationCenter.Default.Register("ExchangeGroupDataReload", this, (msg) =>
            {
                Reload();
            });

            GameLib.NotificationCenter.NotificationCenter.Default.Register("ExchangeTradeRefreshNotification", this, (msg) =>
            {
                Reload();
            });

            GameLib.NotificationCenter.NotificationCenter.Default.Register("OrderSectionRefreshDataReload", this, (msg) =>
            {
                Reload();
            });

            GameLib.NotificationCenter.NotificationCenter.Default.Register("UnlockOrderSectionResult", this, (msg) =>
            {
                Reload();
            });
        }

        /// <summary>
        /// Removes the five registrations made in Awake; these names must stay in step with Awake
        /// or a handler would outlive the component.
        /// </summary>
        private void OnDestroy()
        {
            GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("CompleteTradeResult", this, null);
            GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("ExchangeGroupDataReload", this, null);
            GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("ExchangeTradeRefreshNotification", this, null);
            GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("OrderSectionRefreshDataReload", this, null);
            GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("UnlockOrderSectionResult", this, null);
        }

        /// <summary>
        /// The new type is stored at once, but the cards are not reloaded here; ReloadEvent reloads
        /// them when the animation reaches its changeBG event, so the new content appears behind
        /// the dropping background.
        /// </summary>
        public void PlayDropTradeBgAni(string type)
        {
            // Taps on the trade bar stay blocked until DropAniCompleteEvent runs, so this relies
            // on the non-looping ui2 animation reaching its end.
            EducationNode.educationNode.subTopBar.tradeBar.touchable = false;
            var entry = _eft257Sa.setAnimationForTrack(0, "ui2", false);
            _tradeType = type;
            if (_tradeType == "trade")
            {
                _orderList = DataHandler<OrderDataHandler>.Instance.GetOrderDatas();
            }
            else
            {
                _tradelist = DataHandler<TradeDataHandler>.Instance.GetReadyTradeDatas(_tradeType);
            }
            // The handlers are attached to this track entry, so they fire only for this playback
            // of ui2.
            entry.Event += ReloadEvent;
            entry.Complete += DropAniCompleteEvent;
        }

        /// <summary>
        /// Assigns through the tradeType setter rather than the field so that Reload runs; every
        /// other Spine event on the track is ignored.
        /// </summary>
        private void ReloadEvent(TrackEntry trackEntry, Spine.Event e)
        {
            if (e.Data.Name == "changeBG")
            {
                tradeType = _tradeType;
            }
        }
        private void DropAniCompleteEvent(TrackEntry trackEntry)
        {
            EducationNode.educationNode.subTopBar.tradeBar.touchable = true;
        }

        private void Reload()
        {
            // The controller page is chosen by the raw type string, so its page names must match
            // the values used here, such as trade and exchange.
            type.selectedPage = _tradeType;
            if (_tradeType == "trade")
            {
                _orderList = DataHandler<OrderDataHandler>.Instance.GetOrderDatas();

                //文字刷新
                for (int i = 0; i < tradeOrderCount; i++)
                {
                    // For i = 0 this builds order1 and for i = 7 order8; a child that is missing
                    // or of another type is skipped.
                    string index = "order" + (i + 1);
                    var node = this.GetChild(index) as OrderPaperCellNode;
                    if (node == null)
                    {
                        continue;
                    }
                    // Indexes the order list directly, so it needs at least tradeOrderCount
                    // entries.
                    node.OrderData = _orderList[i];
                }
            }
            else
            {
                if (_tradeType == "exchange")
                {
                    // While exchange is locked, every card shows its noTrade page and the method
                    // returns before any trade data is fetched.
                    if (!DataHandler<TradeDataHandler>.Instance.isExchangeUnlocked())
                    {
                        for (int i = 0; i < tradeOrderCount; i++)
                        {
                            string index = "order" + (i + 1);
                            var node = this.GetChild(index) as OrderPaperCellNode;
                            node.status.selectedPage = "noTrade";
                        }
                        return;
                    }
                }
                
                // Any type other than trade, including exchange once it is unlocked, is passed
                // straight to GetReadyTradeDatas as the category.
                _tradelist = DataHandler<TradeDataHandler>.Instance.GetReadyTradeDatas(_tradeType);
                //文字刷新
                for (int i = 0; i < tradeOrderCount; i++)
                {
                    string index = "order" + (i + 1);
                    var node = this.GetChild(index) as OrderPaperCellNode;
                    if (node == null)
                    {
                        continue;
                    }
                    // Takes position i of the ready-trade list through ListConvert.objectValue
                    // rather than direct indexing.
                    node.TradeData = ListConvert.objectValue(_tradelist, i);
                }
            }
        }

        public static TradeOrderNode CreateInstance()
        {
            return (TradeOrderNode)UIPackage.CreateObject("EducationUI", "TradeOrderNode");
        }

        /// <summary>
        /// Binds fields by controller and child index, so these indices must follow the component's
        /// layout order; child 1 is not bound to any field.
        /// </summary>
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            levelStatus = GetControllerAt(0);
            type = GetControllerAt(1);
            order = (OrderBtn)GetChildAt(0);
            order1 = (OrderPaperCellNode)GetChildAt(2);
            order2 = (OrderPaperCellNode)GetChildAt(3);
            order3 = (OrderPaperCellNode)GetChildAt(4);
            order4 = (OrderPaperCellNode)GetChildAt(5);
            order5 = (OrderPaperCellNode)GetChildAt(6);
            order6 = (OrderPaperCellNode)GetChildAt(7);
            order7 = (OrderPaperCellNode)GetChildAt(8);
            order8 = (OrderPaperCellNode)GetChildAt(9);
            orderAlertNode = (BuildingIconNode)GetChildAt(10);
            eft257Graph = (GGraph)GetChildAt(11);
        }
    }
}
