/*
 * Shows the starter pack, which is always gift pack 11001 from the cache: a foreman's star grade,
 * the other rewards in a list, the price, VIP points and a buy button. Awake runs from
 * ConstructFromResource; it binds the list renderer, starts the effect, calls Reload once and
 * registers the CheckCanBuyPackResult handler. Dispose removes that handler. Buying works as in
 * the Halloween cell: the button sends a server check and locks the window, and the handler buys
 * when allowed and unlocks it. The data is loaded during construction, not passed in, and there is
 * no countdown.
 */
namespace EventPackUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using GameHTTP;
    using GameLib.NotificationCenter;
    using GamePurchasing;
    using System.Collections.Generic;
    using CommonUI;
    using Spine.Unity;
    using UnityEngine;
    using UnityEngine.Purchasing;

    public class StarterPackNode : GComponent
    {
        public  GTextField efficiencyLabel;
        public  GTextField vipLabel;
        public  GTextField vipPointLabel;
        public  GList      rewardList;
        public  GTextField efficiencyCountLabel;
        public  GTextField oreSpeedLabel;
        public  GComponent starNode;
        public  BuyPackBtn buyBtn;
        public  GGraph     eftGraph;
        public  Transition showTra;
        public const  string  URL = "ui://1ldub7q9kliba";
        
        /// <summary>
        /// The non-foreman rewards that ListItemRenderer reads by index; Reload clears and refills
        /// it.
        /// </summary>
        private List<ObjectKeyCount> _rewardList;
        private StarGradeNode        _starNode;

        private GiftPackData _data;
        /// <summary>
        /// The window is set by the owner after creation. BuyBtnEvent does nothing while it is
        /// null.
        /// </summary>
        public  EventPackWindow window;
        private SkeletonAnimation        _eftSa;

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
            _starNode = starNode as StarGradeNode;
            _rewardList = new List<ObjectKeyCount>();
            buyBtn.onClick.Add(BuyBtnEvent);

            rewardList.itemRenderer = ListItemRenderer;
            // Fixed text; the UBB size tag enlarges the "x".
            efficiencyCountLabel.text = "[size=200]x[/size] 10";
            
            _eftSa = Spine.Unity.SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_291", 2.0f,eftGraph);
            _eftSa.setAnimationForTrack(0,"ui1",true);
            
            
            


            // Runs during construction, so gift pack 11001 must already be in the cache; the
            // cached result is used without a check.
            Reload();
            
            
            // Unlike the Halloween cell, this handler reads _data.Id without a null check and
            // relies on Reload having set it.
            NotificationCenter.Default.Register("CheckCanBuyPackResult", this, msg =>
            {
                WebSocketRequest request = msg.Source as WebSocketRequest;
                int productId            = DictionaryConvert.intValue(request.Params, "giftPackId", 0);
                if (productId != _data.Id) { return; }

                WebSocketMessage response = msg.UserInfo as WebSocketMessage;
                if (ServerErrorCode.NO_ERROR == response.ErrorCode) {
                    bool canBuy = DictionaryConvert.boolValue(ObjectConvert.toDictionary(response.Data),  "canBuy", false);
                    if (canBuy) {
                        SingletonData<IAPManager>.Instance.PurchaseProduct(_data.Config.ProductData.ProductIdentifier);
                    }
                }
                window.touchable = true;
            });
        }

        private void OnDestroy()
        {
            // Only one registration exists, and there is no timer to remove.
            NotificationCenter.Default.RemoveRegister("CheckCanBuyPackResult", this);
        }

        private void Reload()
        {
            // Empties the GList before its backing list so the two counts never disagree.
            this.rewardList.numItems = 0;
            _rewardList.Clear();
            
            _data = DataHandler<GiftPackDataHandler>.Instance.GetCacheData(11001);
            // Price, reward id and product identifier come from the shop config of the pack's
            // product.
            ShopProductConfig pConfig = DataHandler<ShopDataHandler>.Instance.GetConfigData(_data.Config.ProductId);

            List<ObjectKeyCount> rewardList = ConfigHandler<RewardDataHandler>.Instance.GetRewardList(pConfig.RewardId);
            foreach (ObjectKeyCount keyCount in rewardList) {
                ObjectConfig   config   = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(keyCount.Key);
                // A foreman reward sets the star count to its default grade and a fixed speed
                // text, and it is left out of the list. All other rewards keep their order in
                // _rewardList.
                if (config.Type == "foreman") {
                    ForemanConfig foremanConfig = DataHandler<ForemanDataHandler>.Instance.GetConfigData(config.Fid);
                    _starNode.list.numItems   = foremanConfig.DefaultGrade;
                    oreSpeedLabel.text        = "5600/h";
                }
                else {
                    _rewardList.Add(keyCount);
                }
            }
            // Setting numItems makes the list call ListItemRenderer for each index from 0 to Count
            // - 1.
            this.rewardList.numItems = _rewardList.Count;
            
            
            
            Product product = SingletonData<IAPManager>.Instance.GetProduct(pConfig.ProductIdentifier);
            buyBtn.title = ObjectConvert.isNull(product) ? string.Format(Common.LocalizedStringForKey("$ {0}", true), pConfig.Price): product.metadata.localizedPriceString;

            int unitScore = DataHandler<VipDataHandler>.Instance.GetVipScoreData().ConfigData.UnitScore;
            // Same formula as the Halloween cell: for example, 1.99 rounds up to 2, times the unit
            // score.
            int vipCount = Mathf.CeilToInt(pConfig.Price) * unitScore;
            vipPointLabel.text = string.Format(Common.LocalizedStringForKey("+{0}", true), vipCount.toMPString());
        }
        
        private void ListItemRenderer(int index, GObject obj)
        {
            // Each list item must be an ObjectIconNode2.
            ObjectIconNode2 itemNode = obj as ObjectIconNode2;
            itemNode.Reload(_rewardList[index]);
        }

        private void BuyBtnEvent()
        {
            if (ObjectConvert.isNull(window) || ObjectConvert.isNull(_data)) {
                return;
            }
            var errorCode = DataHandler<GiftPackDataHandler>.Instance.WebCheckCanBuyPack(_data.Id);
            if ( ServerErrorCode.NO_ERROR != errorCode ) {
                PopupManager.ProcessErrorCode(errorCode);
                return;
            }
            window.touchable = false;
        }

        /// <summary>
        /// Same test request as the Halloween cell; the reply posts BuyProductResult.
        /// </summary>
        public void TestClaimReward(int productId)
        {
            var route   = "Test";
            var handler = "iap";
            WebSocketRequest webRequest = WebSocketRequest.CreateRequest(route, handler, TestIapHandler);
            webRequest.SetParams("productId", productId);
            webRequest.RequestStart();

        }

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
        
        
        public static StarterPackNode CreateInstance()
        {
            return (StarterPackNode)UIPackage.CreateObject("EventPackUI", "StarterPackNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Children are bound by fixed index and must match the package layout.
            efficiencyLabel = (GTextField)this.GetChildAt(1);
            vipLabel = (GTextField)this.GetChildAt(2);
            vipPointLabel = (GTextField)this.GetChildAt(3);
            rewardList = (GList)this.GetChildAt(4);
            efficiencyCountLabel = (GTextField)this.GetChildAt(9);
            oreSpeedLabel = (GTextField)this.GetChildAt(11);
            starNode = (GComponent)this.GetChildAt(13);
            buyBtn = (BuyPackBtn)this.GetChildAt(14);
            eftGraph = (GGraph)this.GetChildAt(15);
            showTra = this.GetTransitionAt(0);
        }
    }
}
