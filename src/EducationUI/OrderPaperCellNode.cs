/*
 * Drives one paper cell that shows either a trade or an order: setting TradeData clears the order
 * and the reverse, so at most one is held, and each setter redraws through ReloadTrade or
 * ReloadOrder. ConstructFromResource calls Awake to subscribe to NotificationCenter messages, and
 * Dispose calls OnDestroy to remove each one before the base disposes. A completion result for
 * this cell's own trade or order redraws it with the canComplete badge suppressed and plays a
 * completion transition, while a result that lists this cell only among changed entries plays
 * refreshTran. The isRefreshStatus flag stays false until an animation-end or data-reload message
 * sets it back to true and ReloadSelect redraws.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using FairyGUI;
using GameLib.Singleton;
using GameLib.NotificationCenter;
using GameHTTP;

namespace EducationUI
{
    public partial class OrderPaperCellNode : GComponent
    {
        private TradeData _tradeData;
        private OrderData _orderData;
        /// <summary>
        /// When false, every redraw forces paperNode.status to "normal" instead of "canComplete";
        /// completion and single-data reload messages clear it, and animation-end, ore and complex
        /// reload messages restore it.
        /// </summary>
        private bool isRefreshStatus = true;

        public TradeData TradeData
        {
            set
            {
                // Clearing the other field first keeps ReloadSelect's either-or test working,
                // since it redraws nothing when both or neither are set.
                _orderData = null;
                _tradeData = value;
                ReloadTrade();
            }
            get
            {
                return _tradeData;
            }
        }

        public OrderData OrderData
        {
            set
            {
                _tradeData = null;
                _orderData = value;
                ReloadOrder();
            }
            get
            {
                return _orderData;
            }
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            // Awake follows base construction, and Dispose mirrors it by unsubscribing before the
            // base disposes, so the handlers stop firing for this cell.
            Awake();
        }

        public override void Dispose()
        {
            OnDestroy();
            base.Dispose();
        }

        private void Awake()
        {
            NotificationCenter.Default.Register("CompleteTradeResult", this, (msg) =>
            {
                if (_tradeData == null)
                    return;
                HTTPMessage message = msg.UserInfo as HTTPMessage;
                // A nonzero ErrorCode means the request failed, so the cell returns without
                // redrawing.
                if (message.ErrorCode != 0)
                    return;
                HTTPRequest source = msg.Source as HTTPRequest;
                // The trade is identified by the request's own tradeId parameter, not by the
                // response body.
                int tradeId = DictionaryConvert.intValue(source.Params, "tradeId");
                if (tradeId == _tradeData.Id)
                {
                    // Keeps the redraw on status "normal" while the transition plays;
                    // RefreshTradeAniEnd later sets it back to true.
                    isRefreshStatus = false;
                    ReloadTrade();
                    // A ConfigId of 0 is the case where ReloadTrade just chose the noTrade page,
                    // so only completeTran plays; any other id plays the combined
                    // complete-and-refresh transition.
                    if (_tradeData.ConfigId == 0)
                        completeTran.Play();
                    else
                        completeAndRefreshTran.Play();
                }
                else
                {
                    // Walks message.Data through changeObject, trade and main, then looks up this
                    // trade's id as a string key, e.g. id 12 as "12"; a hit plays refreshTran for
                    // a cell whose trade was not the one completed.
                    object data = DictionaryConvert.dictionaryValue(
                        DictionaryConvert.dictionaryValue(
                        DictionaryConvert.dictionaryValue(
                        ObjectConvert.toDictionary(message.Data), "changeObject"), "trade"), "main");
                    if (DictionaryConvert.containsKey(data as Dictionary<string, object>, ObjectConvert.toString(_tradeData.Id)))
                        refreshTran.Play();
                }
            });

            //完成订单
            NotificationCenter.Default.Register("CompleteOrderResult", this, (msg) =>
            {
                if (_orderData == null)
                    return;
                HTTPMessage message = msg.UserInfo as HTTPMessage;
                if (message.ErrorCode != 0)
                    return;
                HTTPRequest source = msg.Source as HTTPRequest;
                // Orders are matched by OreId against the request's oreId parameter, and a match
                // always plays completeAndRefreshTran, with no ConfigId split as for trades.
                int oreId = DictionaryConvert.intValue(source.Params, "oreId");
                if (oreId == _orderData.OreId)
                {
                    isRefreshStatus = false;
                    ReloadOrder();
                    completeAndRefreshTran.Play();
                }
                else
                {
                    object data = DictionaryConvert.dictionaryValue(
                        DictionaryConvert.dictionaryValue(
                        DictionaryConvert.dictionaryValue(
                        ObjectConvert.toDictionary(message.Data), "changeObject"), "order"), "main");
                    // Same lookup as for trades, but under changeObject, order, main and keyed by
                    // OreId as a string.
                    if (DictionaryConvert.containsKey(data as Dictionary<string, object>, ObjectConvert.toString(_orderData.OreId)))
                        refreshTran.Play();
                }
            });

            //交易相关数据更新
            NotificationCenter.Default.Register("TradeSingleDataReload", this, (msg) =>
            {
                if (_tradeData == null)
                    return;
                TradeData data = msg.UserInfo as TradeData;
                // Single-data reloads match on Id and redraw with no transition, also leaving the
                // badge suppressed.
                if (data.Id == _tradeData.Id)
                {
                    isRefreshStatus = false;
                    ReloadTrade();
                }
            });

            //订单相关数据更新
            NotificationCenter.Default.Register("OrderSingleDataReload", this, (msg) =>
            {
                if (_orderData == null)
                    return;
                OrderData data = msg.UserInfo as OrderData;
                if (data.Id == _orderData.Id)
                {
                    isRefreshStatus = false;
                    ReloadOrder();
                }
            });

            NotificationCenter.Default.Register("EducationTabChangeNotification", this, (msg) =>
            {
                string tabType = ObjectConvert.toString(msg.UserInfo);
                // Only a switch to the "trade" tab redraws, and the flag keeps its current value.
                if (tabType != "trade")
                    return;
                ReloadSelect();
            });

            NotificationCenter.Default.Register("RefreshTradeAniEnd", this, (msg) =>
            {
                // Every cell holding a trade restores the badge, not only the one that animated;
                // cells holding an order ignore this, and RefreshOrderAniEnd does the same for
                // orders.
                if (ObjectConvert.isNull(_tradeData))
                    return;
                isRefreshStatus = true;
                ReloadSelect();
            });

            NotificationCenter.Default.Register("RefreshOrderAniEnd", this, (msg) =>
            {
                if (ObjectConvert.isNull(_orderData))
                    return;
                isRefreshStatus = true;
                ReloadSelect();
            });

            NotificationCenter.Default.Register("OreDataReload", this, (msg) =>
            {
                // These reloads re-enable the badge whichever kind of data the cell holds.
                isRefreshStatus = true;
                ReloadSelect();
            });

            NotificationCenter.Default.Register("ComplexDataReload", this, (msg) =>
            {
                isRefreshStatus = true;
                ReloadSelect();
            });

            // 超级订单结果
            NotificationCenter.Default.Register("SuperTradeEndResult", this, (msg) =>
            {
                // Unlike the reloads above, this redraw leaves isRefreshStatus as it was.
                ReloadSelect();
            });
        }

        private void OnDestroy()
        {
            _tradeData = null;
            // Each message registered in Awake is removed here, matched by name and this instance.
            NotificationCenter.Default.RemoveRegister("CompleteTradeResult", this);
            NotificationCenter.Default.RemoveRegister("TradeSingleDataReload", this);
            NotificationCenter.Default.RemoveRegister("CompleteOrderResult", this);
            NotificationCenter.Default.RemoveRegister("OrderSingleDataReload", this);
            NotificationCenter.Default.RemoveRegister("EducationTabChangeNotification", this);
            NotificationCenter.Default.RemoveRegister("RefreshTradeAniEnd", this);
            NotificationCenter.Default.RemoveRegister("OreDataReload", this);
            NotificationCenter.Default.RemoveRegister("ComplexDataReload", this);
            NotificationCenter.Default.RemoveRegister("SuperTradeEndResult", this);
            NotificationCenter.Default.RemoveRegister("RefreshOrderAniEnd", this);
        }

        private void ReloadSelect()
        {
            // Redraws whichever of trade or order is held; with neither set it does nothing.
            if (ObjectConvert.isNull(_tradeData) && !ObjectConvert.isNull(_orderData))
            {
                ReloadOrder();
            }
            else if (!ObjectConvert.isNull(_tradeData) && ObjectConvert.isNull(_orderData))
            {
                ReloadTrade();
            }
        }

        private void ReloadTrade()
        {
            // A null or locked trade hides the whole cell and skips the rest of the redraw.
            visible = _tradeData != null && _tradeData.Unlocked;
            if (!visible)
                return;
            //显示
            this.paperNode.alpha = 1f;
            this.paperNode.rotation = 0f;
            this.paperNode.xy = Vector2.zero;
            //超级订单
            if (_tradeData.SuperTradeRemainingTime > 0)
            {
                paperNode.type.selectedPage = "super";
                paperNode.multipleLabel.visible = true;
                // The localized "X{0}" format receives the multiplier, e.g. a multiple of 3 gives
                // "X3" if the key is unchanged by localization.
                paperNode.multipleLabel.text = string.Format(Common.LocalizedStringForKey("X{0}"), _tradeData.SuperTradeMultiple);
            }
            else
            {
                paperNode.type.selectedPage = "ordinary";
                paperNode.multipleLabel.visible = false;
            }
            // This sets the cell's own controller: ConfigId 0 gives "noTrade", any other id
            // "normal".
            this.status.selectedPage = _tradeData.ConfigId != 0 ? "normal" : "noTrade";
            // CanCompelte holds a server error code, and only NO_ERROR counts as completable.
            bool isAbleComplete = _tradeData.CanCompelte == ServerErrorCode.NO_ERROR;
            // On the super look just above, the multiplier shows only while the trade cannot yet
            // be completed; an ordinary trade keeps it hidden.
            paperNode.multipleLabel.visible = _tradeData.SuperTradeRemainingTime > 0 && !isAbleComplete;
            // Example: a completable trade with the flag true shows "canComplete"; right after its
            // completion message the flag is false, so it shows "normal".
            if (isRefreshStatus)
                paperNode.status.selectedPage = isAbleComplete ? "canComplete" : "normal";
            else
                paperNode.status.selectedPage = "normal";
        }

        private void ReloadOrder()
        {
            // Unlike ReloadTrade, order redraws stop when the display object is missing or already
            // disposed.
            if (this.displayObject == null || this.displayObject.isDisposed)
                return;
            visible = _orderData != null;
            if (!visible)
                return;
            //显示
            this.paperNode.alpha = 1f;
            this.paperNode.rotation = 0f;
            this.paperNode.xy = Vector2.zero;
            //超级订单
            paperNode.type.selectedPage = "ordinary";
            paperNode.multipleLabel.visible = false;
            this.status.selectedPage = "normal";
            // An order also needs its ore unlocked, checked by OreId as a string, before
            // "canComplete" can show.
            bool isUnlock = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("ore", ObjectConvert.toString(_orderData.OreId));
            bool isAbleComplete = _orderData.CanCompelte == ServerErrorCode.NO_ERROR;
            if (isRefreshStatus)
                paperNode.status.selectedPage = (isAbleComplete && isUnlock) ? "canComplete" : "normal";
            else
                paperNode.status.selectedPage = "normal";
        }
    }
}
