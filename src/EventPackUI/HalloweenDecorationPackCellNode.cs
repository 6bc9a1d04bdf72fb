/*
 * Shows one gift-pack cell with reward slots, VIP points, a countdown, looping Spine effects and a
 * buy button. ConstructFromXML binds the children, and ConstructFromResource then runs Awake,
 * which builds the effects, hooks the buttons and registers two notification handlers. Dispose
 * runs OnDestroy to drop the timer and the handlers. Reload takes the pack data, fills every label
 * and starts a one-second timer that refreshes the countdown. Buying takes two steps: the button
 * asks the server whether the pack can be bought and locks the window, then the
 * "CheckCanBuyPackResult" handler starts the store purchase if it is allowed and unlocks the
 * window.
 */
namespace EventPackUI
{
    using CommonUI;
    using FairyGUI;
    using FairyGUI.Utils;
    using GameHTTP;
    using GameLib.NotificationCenter;
    using GamePurchasing;
    using System.Collections.Generic;
    using Spine.Unity;
    using UnityEngine;
    using UnityEngine.Purchasing;

    public class HalloweenDecorationPackCellNode : GComponent
    {
        public  EventPackWindow window;
        public  GGraph          eft262Graph;
        public  GGraph          reward1DownEft;
        public  GTextField      multipleLabel;
        public  GLoader         reward1Icon;
        public  HalloweenRewardNode reward2Node;
        public  HalloweenRewardNode reward3Node;
        public  GTextField      reward1NameLabel;
        public  GButton         infoBtn;
        public  GButton         buyBtn;
        public  GGraph          reward1UpEft;
        public  GTextField      vipLabel;
        public  GTextField      vipPointLabel;
        public  GTextField      endLabel;
        public  GTextField      eftTimeLabel;
        public  GTextField      reward1CountLabel;
        public  Transition      btnAni;
        /// <summary>
        /// FairyGUI resource URL of this component in its package.
        /// </summary>
        public const  string         URL = "ui://1ldub7q9fevnz";
        private SkeletonAnimation  _eft262Sa;
        private SkeletonAnimation  _reward1UpSa;
        private SkeletonAnimation  _reward1DownSa;
        /// <summary>
        /// Null until Reload runs; both notification handlers check for null so replies that arrive
        /// before then are ignored.
        /// </summary>
        private GiftPackData      _data;
        private ObjectConfig       _reward1;
        /// <summary>
        /// Fid of the decoration reward found by Reload, which the info button previews; it stays 0
        /// if the pack has no decoration.
        /// </summary>
        private int                _decorationId;
        private DateTimeFormatter _dateTimeFormatter;
        /// <summary>
        /// buyBtn cast to OrangeButton8; Awake uses it without a null check, so child 10 must be of
        /// that type.
        /// </summary>
        private ButtonUI.OrangeButton8 _buyBtn;

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            // The child fields are assigned in ConstructFromXML, which runs inside the base call,
            // so Awake can only run after it.
            Awake();
        }

        public override void Dispose()
        {
            // Removes the timer and the registrations before base disposal, so no callback can
            // touch disposed children or the formatter.
            OnDestroy();

            base.Dispose();
        }

        private void Awake()
        {
            // Three looping effects. Both reward1 graphs use the same skeleton, one playing "up"
            // and one playing "down2".
            _eft262Sa = Spine.Unity.SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_262", 1f,eft262Graph);
            _reward1UpSa         = Spine.Unity.SkeletonAnimation_Init. getSkeletonAnimationGGraph("eft_ui_236", 1f,reward1UpEft);
            _reward1DownSa       = Spine.Unity.SkeletonAnimation_Init. getSkeletonAnimationGGraph("eft_ui_236", 1f,reward1DownEft);
            // The pivot is centred first so the 0.8 scale shrinks the lower layer around its
            // middle and not from its corner.
            reward1DownEft.SetPivot(0.5f,0.5f);
            reward1DownEft.SetScale(0.8f,0.8f);

            _eft262Sa.setAnimationForTrack(0,"ui2",true);
            _reward1UpSa.setAnimationForTrack(0,"up",true);
            _reward1DownSa.setAnimationForTrack(0,"down2",true);

            
            _buyBtn = buyBtn as ButtonUI.OrangeButton8;
            _buyBtn.onClick.Add(buyProductEvent);
            infoBtn.onClick.Add(previewDecorationEvent);

            _dateTimeFormatter = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Auto, DateTimeFormatType.Normal);
            
            
            // Ignores replies for other packs. The store purchase starts only on a no-error reply
            // whose data has canBuy true, but touch is restored for every reply that matches this
            // pack, so the window unlocks even when the purchase is refused.
            NotificationCenter.Default.Register("CheckCanBuyPackResult", this, msg =>
            {
                WebSocketRequest request = msg.Source as WebSocketRequest;
                int productId            = DictionaryConvert.intValue(request.Params, "giftPackId", 0);
                if (ObjectConvert.isNull(_data) || productId != _data.Id) { return; }

                WebSocketMessage response = msg.UserInfo as WebSocketMessage;
                if (ServerErrorCode.NO_ERROR == response.ErrorCode) {
                    bool canBuy = DictionaryConvert.boolValue(ObjectConvert.toDictionary(response.Data),  "canBuy", false);
                    if (canBuy) {
                        SingletonData<IAPManager>.Instance.PurchaseProduct(_data.Config.ProductData.ProductIdentifier);
                    }
                }
                window.touchable = true;
            });

            // Restores touch only when the posted ShopProductConfig has the same product id as
            // this pack.
            NotificationCenter.Default.Register("BuyProductResult", this, msg =>
            {
                ShopProductConfig data = msg.UserInfo as ShopProductConfig;
                if (null != data && !ObjectConvert.isNull(_data) && data.ProductId == _data.Config.ProductData.ProductId) {
                    window.touchable = true;
                }
            });
        }

        private void OnDestroy()
        {
            Timers.inst.Remove(RefreshTimeLabel);
            NotificationCenter.Default.RemoveRegister("CheckCanBuyPackResult", this);
            NotificationCenter.Default.RemoveRegister("BuyProductResult", this);

            // The timer was removed first; a tick after this point would call a null formatter.
            _dateTimeFormatter.Dispose();
            _dateTimeFormatter = null;
        }


        /// <summary>
        /// Fades the three effect graphs to transparent over 0.125; labels and icons are left as
        /// they are.
        /// </summary>
        public void DoHideAnimation()
        {
            eft262Graph.runAlphaAction(0f, 0.125f);
            reward1UpEft.runAlphaAction(0f, 0.125f);
            reward1DownEft.runAlphaAction(0f, 0.125f);
        }

        public void Reload(GiftPackData data)
        {
            _data = data;
            // Removing before adding keeps repeated Reload calls from stacking timers, and the
            // direct call fills the label without a one-second wait. A repeat count of 0 makes the
            // timer run until it is removed.
            Timers.inst.Remove(RefreshTimeLabel);
            RefreshTimeLabel();
            Timers.inst.Add(1f, 0, RefreshTimeLabel);

            GiftPackConfig gConfig = _data.Config;
            var pConfig = gConfig.ProductData;
            // Vip
            int unitScore = DataHandler<VipDataHandler>.Instance.GetVipScoreData().ConfigData.UnitScore;
            // VIP points are the price rounded up, times the unit score. For example, price 4.99
            // with unit score 10 gives 5 × 10 = 50.
            int vipCount = Mathf.CeilToInt(pConfig.Price) * unitScore;
            vipPointLabel.text = string.Format(Common.LocalizedStringForKey("+{0}", true), vipCount.toMPString());

            // Reward
            List<ObjectKeyCount> rewardList = ConfigHandler<RewardDataHandler>.Instance.GetRewardList(pConfig.RewardId);
            int rewNum = 0;
            // A decoration reward fills the main slot, and if there are several the last one wins.
            // Other rewards fill reward2Node and then reward3Node in order. Since rewNum only ever
            // reaches 1, any later rewards keep reloading reward3Node, so the last of them is the
            // one shown.
            for (int idx = 0; idx < rewardList.Count; ++idx) {
                ObjectKeyCount keyCount = rewardList[idx];
                ObjectConfig   config   = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(keyCount.Key);
                if (config.Type == "decoration") {
                    reward1NameLabel.text = Common.LocalizedStringForKey(config.Title, true);;
                    reward1Icon.icon      = config.FullUrl;
                    DecorationConfig decorationConfig = DataHandler<DecorationDataHandler>.Instance.GetConfigData(config.Fid);
                    string effectText = Common.LocalizedStringForKey("decorationeffectdesc", true);
                    reward1CountLabel.text    = effectText + string.Format("+ {0}", decorationConfig.ShowSpeedupRate);
                    
                    _decorationId = config.Fid;
                }
                else {
                    if (rewNum == 0) {
                        rewNum++;
                        reward2Node.Reload(keyCount);
                    }
                    else {
                        reward3Node.Reload(keyCount);
                    }
                }
            }
            

            // When the store returns no product, the title falls back to the configured price in a
            // localized "$ {0}" format.
            Product product = SingletonData<IAPManager>.Instance.GetProduct(pConfig.ProductIdentifier);
            _buyBtn.title             = ObjectConvert.isNull(product) ? string.Format(Common.LocalizedStringForKey("$ {0}", true), pConfig.Price): product.metadata.localizedPriceString;
            // Undoes the discount to get the pre-sale price: price / (1 - Off). For example, 4.99
            // with Off 0.5 gives 9.98. Off is taken as a fraction of the price.
            float originalDollar = ObjectConvert.isNull(product) ? pConfig.Price/(1-gConfig.Off) : (float)product.metadata.localizedPrice/(1-gConfig.Off);

            var formatOriginPrice = string.Format("{0:N2}", originalDollar);
            // The store figure is shown without a currency sign; the config fallback adds the
            // localized "$" format.
            _buyBtn.originalDollar.text     = ObjectConvert.isNull(product) ? string.Format(Common.LocalizedStringForKey("$ {0}", true), formatOriginPrice) : formatOriginPrice;

            multipleLabel.text = string.Format(Common.LocalizedStringForKey("X{0}", true), gConfig.Multiple);
        }

        /// <summary>
        /// Only sends the server check; the purchase itself starts in the CheckCanBuyPackResult
        /// handler. If the call returns an error code at once, a popup is shown and the window
        /// stays touchable.
        /// </summary>
        private void buyProductEvent()
        {
            var errorCode = DataHandler<GiftPackDataHandler>.Instance.WebCheckCanBuyPack(_data.Id);
            if ( ServerErrorCode.NO_ERROR != errorCode ) {
                PopupManager.ProcessErrorCode(errorCode);
                return;
            }
            window.touchable = false;
        }
        
        private void previewDecorationEvent()
        {
            PreviewDecorationWindow window = new PreviewDecorationWindow(_decorationId);
            SingletonData<PopupManager>.Instance.ShowWindow(window);
        }

        private void checkRew1InfoEvent()
        {
            string  resName = "Yes";
            CheckInfoWindow window = new CheckInfoWindow(_reward1,resName);
            SingletonData<PopupManager>.Instance.ShowWindow(window);
        }

        /// <summary>
        /// Remaining time is the pack end time minus the NTP clock. Once it reaches zero or less,
        /// the owning window is asked to reload.
        /// </summary>
        private void RefreshTimeLabel(object param = null)
        {
            int leftTime = _data.Config.EndTime - NTPManger.Instance.time;
            eftTimeLabel.text = _dateTimeFormatter.GetFormatString(leftTime);
            if (leftTime <= 0) {
                window.Reload();
            }
        }

        
        /// <summary>
        /// Sends a "Test"/"iap" request carrying the product id; TestIapHandler handles the reply.
        /// </summary>
        public void TestClaimReward(int productId)
        {
            var route   = "Test";
            var handler = "iap";
            WebSocketRequest webRequest = WebSocketRequest.CreateRequest(route, handler, TestIapHandler);
            webRequest.SetParams("productId", productId);
            webRequest.RequestStart();

        }

        /// <summary>
        /// On success it applies the changed objects, shows a "Success" popup notification, and
        /// posts BuyProductResult with the shop config of the requested product. That post reaches
        /// the BuyProductResult handlers, which compare the product id with their own pack.
        /// </summary>
        private void TestIapHandler(HTTPRequest request, HTTPMessage response)
        {
            if (ServerErrorCode.NO_ERROR == response.ErrorCode) {
                Dictionary<string, object> resData   = ObjectConvert.toDictionary(response.Data);
                var changeObject = DictionaryConvert.dictionaryValue(resData, "changeObject");
                ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);
                SingletonData<PopupManager>.Instance.PostNotification("Success");
                ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);

                int  productId = DictionaryConvert.intValue(request.Params, "productId");
                var data   = DataHandler<ShopDataHandler>.Instance.GetConfigData(productId);

                NotificationCenter.Default.Post("BuyProductResult", response ,data);
            }
        }

        /// <summary>
        /// The cast succeeds only if the package component is bound to this class.
        /// </summary>
        public static HalloweenDecorationPackCellNode CreateInstance()
        {
            return (HalloweenDecorationPackCellNode)UIPackage.CreateObject("EventPackUI", "HalloweenDecorationPackCellNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Children are fetched by fixed index, and indexes 2, 4, 14 and 15 are not bound.
            // Reordering the children in the package would break these casts.
            eft262Graph = (GGraph)this.GetChildAt(0);
            reward1DownEft = (GGraph)this.GetChildAt(1);
            multipleLabel = (GTextField)this.GetChildAt(3);
            reward1Icon = (GLoader)this.GetChildAt(5);
            reward2Node = (HalloweenRewardNode)this.GetChildAt(6);
            reward3Node = (HalloweenRewardNode)this.GetChildAt(7);
            reward1NameLabel = (GTextField)this.GetChildAt(8);
            infoBtn = (GButton)this.GetChildAt(9);
            buyBtn = (GButton)this.GetChildAt(10);
            reward1UpEft = (GGraph)this.GetChildAt(11);
            vipLabel = (GTextField)this.GetChildAt(12);
            vipPointLabel = (GTextField)this.GetChildAt(13);
            endLabel = (GTextField)this.GetChildAt(16);
            eftTimeLabel = (GTextField)this.GetChildAt(17);
            reward1CountLabel = (GTextField)this.GetChildAt(18);
            btnAni = this.GetTransitionAt(0);
        }
    }
}
