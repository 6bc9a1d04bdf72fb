/*
 * A shop gift-pack button. Assigning GiftPackData redraws it. A tap starts a two-step server
 * exchange: a can-buy check, then the real purchase once the check succeeds. Every button hears
 * every result notification, so each handler compares the request's giftPackId with its own pack.
 * touchable stays false while a request is pending and is turned back on by the result handlers.
 * Dispose removes both registrations.
 */
using GameLib;
using GameHTTP;
using GameLib.NotificationCenter;
using play.collection;
using play.game;
using FairyGUI;
using UnityEngine;
using play.game.config;
using play.game.presentation;
using GamePurchasing;

namespace ShopUI {
    public class BuyGiftBtn : GButton {
        #region Initialization and UI logic functions

        GiftPackData _giftPackData;
        public Controller type;
        public Controller status;
        public Controller bgStatus;
        public GLoader bg;
        public GLoader resourceIcon;
        public GTextField resourceCountLabel;
        public GTextField desc;
        public GTextField tipsLabel;

        #endregion

        //
        // 自动代码
        //
        public const string URL = "ui://xm3lzsavnq4dz";

        public GiftPackData GiftPackData {
            get { return _giftPackData; }
            // Assigning null stores null but skips Reload, so the old display stays on screen.
            set {
                _giftPackData = value;
                if (_giftPackData != null) {
                    Reload();
                }
            }
        }

        public override void ConstructFromResource() {
            base.ConstructFromResource();
            Awake();
        }

        public override void Dispose() {
            OnDestroy();
            base.Dispose();
        }

        void Awake() {
            onClick.Add(BuyProductEvent);

            #region Custom load added

            NotificationCenter.Default.Register("CheckCanBuyPackResult", this, (msg) => {
                var request = msg.Source as WebSocketRequest;
                int giftPackId = request.Params.intValue("giftPackId");
                // The request's giftPackId tells which button sent the request, so other buttons
                // ignore this result.
                if (giftPackId != _giftPackData.Id) {
                    return;
                }
                WebSocketMessage response = msg.UserInfo as WebSocketMessage;
                // The real purchase is sent only after the server approves the check, and the
                // button stays untouchable until BuyPackResult arrives.
                if (response.ErrorCode == ServerErrorCode.NoError) {
                    ServerErrorCode errorCode = DataHandler<GiftPackDataHandler>.Instance.WebBuyPack(_giftPackData.Id);
                    if (errorCode == ServerErrorCode.NoError) {
                        touchable = false;
                    } else {
                        // If sending the buy fails, the button is enabled again and
                        // BuyProductEvent is handed to the error handler as its callback.
                        touchable = true;
                        PopupManager.ProcessErrorCode(errorCode, _giftPackData.Config.ProductData.CostId, BuyProductEvent);
                    }
                } else {
                    touchable = true;
                }
            });

            NotificationCenter.Default.Register("BuyPackResult", this, (msg) => {
                var request = msg.Source as WebSocketRequest;
                int giftPackId = request.Params.intValue("giftPackId");
                if (giftPackId != _giftPackData.Id) {
                    return;
                }
                // The button is enabled again before Reload, which turns it off again if the pack
                // is now sold out.
                touchable = true;

                CommonUI.AlertWindowOkEvent action = delegate() {
                    // The boost check runs only when the user confirms the thank-you alert.
                    DataHandler<BoostDataHandler>.Instance.checkShow("BoostUsageDollarCount");
                };

                string message = Common.LocalizedStringForKey("BUY SUCCESS!");
                
                CommonUI.SimpleAlertWindow alertWindow = new CommonUI.SimpleAlertWindow(Common.LocalizedStringForKey("THANK YOU"), message, action);
                SingletonData<PopupManager>.Instance.ShowWindow(alertWindow);
                Reload();
            });

            #endregion
        }

        void OnDestroy() {
            NotificationCenter.Default.RemoveRegister("CheckCanBuyPackResult", this);
            NotificationCenter.Default.RemoveRegister("BuyPackResult", this);
        }

        void Reload() {
            ShopProductConfig productData = _giftPackData.Config.ProductData;
            // desc shows the count of the first reward under the product's LevelRewardId.
            desc.text = ConfigHandler<RewardDataHandler>.Instance.GetFirstReward(productData.LevelRewardId).Count.toMPString();
            title = Common.LocalizedStringForKey(productData.Desc);
            icon = productData.Url;
            GiftPackData cacheData = DataHandler<GiftPackDataHandler>.Instance.GetCacheData(_giftPackData.Id);
            // Sold out is judged from the cached BuyCount against the config's BuyLimit; for
            // example, limit 1 and count 1 gives sold out and an untouchable button.
            if (_giftPackData.Config.BuyLimit <= cacheData.BuyCount) {//售完状态
                type.selectedPage = "sellout";
                bgStatus.selectedPage = "sellout";
                touchable = false;
                string collected = Common.LocalizedStringForKey("claimed");
                string saildOut = Common.LocalizedStringForKey("sell out");
                // A CostId of 1 marks a free pack, so its sold-out tip reads "claimed" instead of
                // "sell out".
                tipsLabel.text = productData.CostId == 1 ? collected : saildOut;
            } else {
                if (productData.CostId == 1) {//福利包
                    type.selectedPage = "free";
                    bgStatus.selectedPage = "free";
                } else {//普通礼包
                    // For paid packs, the status page shows "enough" or "lack" depending on
                    // whether the first cost's count is covered.
                    long cost = ConfigHandler<CostDataHandler>.Instance.GetFirstCost(productData.CostId).Count;
                    var bEnough = DataHandler<ResourceDataHandler>.Instance.CheckEnough(2, cost);
                    status.SetSelectedPage(bEnough ? "enough" : "lack");
                    resourceCountLabel.text = cost.toMPString();
                }
            }
        }
        //------------------------Begin: 请求 -----------------------------
        // 购买按钮事件
        void BuyProductEvent() {
            // Only the check is sent here; the purchase waits for CheckCanBuyPackResult. Turning
            // off touch blocks repeat taps in the meantime.
            ServerErrorCode response = DataHandler<GiftPackDataHandler>.Instance.WebCheckCanBuyPack(_giftPackData.Id);
            if (response != ServerErrorCode.NoError) {
                // On this path the error handler gets cost id 0 and no callback.
                PopupManager.ProcessErrorCode(response, 0, null);
            } else {
                touchable = false;
            }
        }
        //------------------------End: 请求 -----------------------------

        public static BuyGiftBtn CreateInstance() {
            return (BuyGiftBtn)UIPackage.CreateObject("ShopUI", "BuyGiftBtn");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
            base.ConstructFromXML(xml);

            // Children 1 and 4 are left unbound; the indices must match the package layout.
            type = GetControllerAt(0);
            status = GetControllerAt(1);
            bgStatus = GetControllerAt(2);
            bg = (GLoader)GetChildAt(0);
            resourceIcon = (GLoader)GetChildAt(2);
            resourceCountLabel = (GTextField)GetChildAt(3);
            desc = (GTextField)GetChildAt(5);
            tipsLabel = (GTextField)GetChildAt(6);
        }
    }
}
