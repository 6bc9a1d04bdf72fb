/*
 * A shop product button. Assigning productData calls Reload, which picks texts by the "type"
 * controller page, shows either a store price or an in-game cost, and sets the title font size by
 * language. A tap buys products without a store identifier through the server and disables the
 * button. Products with an identifier go to the in-app purchase manager. A BuyProductResult
 * notification for the same ProductId enables the button again. TestClaimReward sends a test "iap"
 * request whose handler applies the changed objects and posts that same notification.
 */
using System;
using System.Collections.Generic;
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
using UnityEngine.Purchasing;

namespace ShopUI {
    public class BuyProductsBtn : GButton {
        #region Initialization and UI logic functions

        ShopProductConfig _productData;
        public Controller type;
        public Controller status;
        public Controller bgStatus;
        public GLoader bg;
        public GImage ordinary;
        public GLabel speedUpPropsNode;
        public GLoader resourceIcon;
        public GTextField resourceCountLabel;
        public GTextField desc;
        public GTextField moneyCount;

        #endregion

        //
        // 自动代码
        //
        public const string URL = "ui://xm3lzsavh2sul";

        public ShopProductConfig productData {
            get { return _productData; }
            set {
                // Assigning null stores it but skips Reload, so the old display stays on screen.
                _productData = value;
                if (_productData != null) {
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

            NotificationCenter.Default.Register("BuyProductResult", this, (msg) => {
                // Every button hears every post, so this one ignores results until it has a
                // product and then filters by ProductId.
                if (ObjectConvert.isNull(_productData)) {
                    return;
                }

                ShopProductConfig rProduceData = msg.UserInfo as ShopProductConfig;
                if (ObjectConvert.isNull(rProduceData) ||
                    rProduceData.ProductId != _productData.ProductId) {
                    return;
                }
                // The result only enables the button again; the display is not reloaded here.
                touchable = true;
            });

            #endregion
        }

        void OnDestroy() {
            NotificationCenter.Default.RemoveRegister("BuyProductResult", this);
        }

        void Reload() {
            // Reload reads the type page set by the package or the caller and does not change it.
            // "ticket" and "speedupprops" put the raw count into "X {0}", while other pages use
            // toMPString.
            if (type.selectedPage == "ticket") {
                string strFormat = Common.LocalizedStringForKey("X {0}");
                string strNum = string.Format(strFormat, ConfigHandler<RewardDataHandler>.Instance.GetFirstReward(_productData.RewardId).Count);
                desc.text = strNum;
                title = Common.LocalizedStringForKey(_productData.Desc);
            } else if (type.selectedPage == "speedupprops") {
                string strFormat = Common.LocalizedStringForKey("X {0}");
                string strNum = string.Format(strFormat, ConfigHandler<RewardDataHandler>.Instance.GetFirstReward(_productData.RewardId).Count);
                desc.text = strNum;
                title = Common.LocalizedStringForKey(_productData.Title);
                RewardConfig rReward = ConfigHandler<RewardDataHandler>.Instance.GetRewardConfig(_productData.RewardId);
                // The speed-up icon node gets the object config of the reward's first entry;
                // speedUpPropsNode must really be a SpeedUpPropsIconNode or this throws.
                ObjectConfig objectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(rReward.FirstReward.Key);
                CommonUI.SpeedUpPropsIconNode speedUpPropsIconNode = speedUpPropsNode as CommonUI.SpeedUpPropsIconNode;
                speedUpPropsIconNode.Config = objectConfig;
            } else {
                desc.text = ConfigHandler<RewardDataHandler>.Instance.GetFirstReward(_productData.RewardId).Count.toMPString();
                title = Common.LocalizedStringForKey(_productData.Desc);
            }
            icon = _productData.Url;
            if (_productData.ProductIdentifier != null) {
                Product rProduct = SingletonData<IAPManager>.Instance.GetProduct(_productData.ProductIdentifier);
                // A store product uses its localized price; when the store returns no product, the
                // configured Price is put into "$ {0}".
                moneyCount.text = rProduct == null ? string.Format(Common.LocalizedStringForKey("$ {0}"), _productData.Price) : rProduct.metadata.localizedPriceString;
            } else if (type.selectedPage == "gold" || type.selectedPage == "ticket" || type.selectedPage == "speedupprops") {
                long cost = ConfigHandler<CostDataHandler>.Instance.GetFirstCost(_productData.CostId).Count;
                var bEnough = DataHandler<ResourceDataHandler>.Instance.CheckEnough(2, cost);
                status.SetSelectedPage(bEnough ? "enough" : "lack");
                resourceCountLabel.text = string.Format(Common.LocalizedStringForKey("{0}"), cost.toMPString());
            }
            // Ticket titles use 55 for French and German; other pages use 55 only for German.
            // Every other case gets 65, so a French speedupprops title is 65.
            if (type.selectedPage == "ticket") {
                if (Common.GetCurrentLanguage() == "fr") {
                    titleFontSize = 55;
                } else if (Common.GetCurrentLanguage() == "de") {
                    titleFontSize = 55;
                } else {
                    titleFontSize = 65;
                }
            } else {
                if (Common.GetCurrentLanguage() == "de") {
                    titleFontSize = 55;
                } else {
                    titleFontSize = 65;
                }
            }

        }
        //------------------------Begin: 请求 -----------------------------
        // 购买按钮事件
        void BuyProductEvent() {
            if (ObjectConvert.isNull(_productData)) {
                return;
            }
            // A missing identifier means a server-side purchase, which disables the button until
            // BuyProductResult. The in-app path leaves it touchable.
            if (ObjectConvert.isNull(_productData.ProductIdentifier)) {
                // 购买免费商品
                ServerErrorCode result = DataHandler<ShopDataHandler>.Instance.WebBuyProduct(_productData.ProductId, null);
                if (result != ServerErrorCode.NoError) {
                    // On failure, BuyProductEvent is passed to the error handler as a callback.
                    PopupManager.ProcessErrorCode(result, _productData.CostId, BuyProductEvent);
                    return;
                } else {
                    touchable = false;
                }
            } else {
                // 购买IAP商品
                SingletonData<IAPManager>.Instance.PurchaseProduct(_productData.ProductIdentifier);
            }
        }

        // 测试代码
        // 假设内购返回成功 处理服务器claim成功处理逻辑
        public void TestClaimReward(int productId) {
            string path = "Test";
            string method = "iap";
            WebSocketRequest request = WebSocketRequest.CreateRequest(path, method, TestIapHandler);
            // The productId travels in the request params so the handler can read it back.
            request.SetParams("productId", productId);
            request.RequestStart();
        }

        private void TestIapHandler(HTTPRequest request, HTTPMessage response) {
            if (response.ErrorCode == ServerErrorCode.NoError) {
                var responseDictionary = ObjectConvert.toDictionary(response.Data, null);
                Dictionary<string, object> objectsDictionary = responseDictionary.dictionaryValue("changeObject");
                ConfigHandler<ModuleManager>.Instance.SetObjects(objectsDictionary);
                SingletonData<PopupManager>.Instance.PostNotification("Success");
                ConfigHandler<ModuleManager>.Instance.SetObjects(objectsDictionary);
                // The productId is read back from the request so the posted config names the
                // button to re-enable.
                int productId = request.Params.intValue("productId");
                ShopProductConfig productConfig = DataHandler<ShopDataHandler>.Instance.GetConfigData(productId);
                // Posting the config as UserInfo matches what the BuyProductResult handler reads
                // to match ProductId.
                NotificationCenter.Default.Post("BuyProductResult", response, productConfig);
            }
        }
        //------------------------End: 请求 -----------------------------

        public static BuyProductsBtn CreateInstance() {
            return (BuyProductsBtn)UIPackage.CreateObject("ShopUI", "BuyProductsBtn");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
            base.ConstructFromXML(xml);

            // Children 2, 3 and 7 to 16 are left unbound; the indices must match the package
            // layout.
            type = GetControllerAt(0);
            status = GetControllerAt(1);
            bgStatus = GetControllerAt(2);
            bg = (GLoader)GetChildAt(0);
            ordinary = (GImage)GetChildAt(1);
            speedUpPropsNode = (GLabel)GetChildAt(4);
            resourceIcon = (GLoader)GetChildAt(5);
            resourceCountLabel = (GTextField)GetChildAt(6);
            desc = (GTextField)GetChildAt(17);
            moneyCount = (GTextField)GetChildAt(18);
        }
    }
}
