/*
 * Shows one decoration offer. It is bought with in-game resources, or, when the decoration has no
 * cost id, through an in-app purchase with a gift-pack countdown. Awake, run from
 * ConstructFromResource, hooks the stage events, the buy and icon clicks and the
 * ResourceDataReload notification. ReloadData then fills the cell and sets isFree, isSellout and
 * _packData, which ReloadResource and refreshDeadline read later. The buy click does not buy
 * anything itself: it raises OnBuyEvent for the owner to handle, while clicking the icon opens a
 * preview window.
 */
using FairyGUI;
using GameDefine;
using UnityEngine.Purchasing;
using GameLib.NotificationCenter;

namespace EducationUI
{
    /// <summary>
    /// Receives the cell whose buy button was clicked, so one handler can serve many cells.
    /// </summary>
    public delegate void OnDecorationBuyEvent(DecorationShopCellNode sender);

    public class DecorationShopCellNode : GComponent
    {
        public Controller status;
        public Controller nodeType;

        public GLoader background;
        public GComponent decorationIconNode;
        public GComponent decorationInfoNode;
        public GTextField limitLabel;
        public GTextField levelLabel;
        public GTextField produceLabel;
        public GTextField nameLabel;
        public GGroup nameGrounp;
        public GTextField remainTimeLabel;
        public GGraph eft264Graph;
        public BuyWeaponButton buyButton;
        public GTextField selloutLabel;
        public GGraph maskGraph;

        /// <summary>
        /// Set by ReloadData and read again by ReloadResource on every resource notification, so a
        /// free item keeps showing "0" and a sold-out item keeps its page.
        /// </summary>
        private bool isFree;
        private bool isSellout;
        private int _deadline;
        private DecorationConfig _decorationData;

        /// <summary>
        /// Spine effect created only for in-app decorations and drawn into eft264Graph.
        /// </summary>
        private Spine.Unity.SkeletonAnimation _iapDecorationSa;
        private DateTimeFormatter _dateTimeFormatter;

        /// <summary>
        /// Gift-pack state, filled only in the in-app branch; once set, AddedToStage runs the
        /// countdown.
        /// </summary>
        private GiftPackData _packData;

        public const string URL = "ui://i5c3g3lslp6u3v";

        public event OnDecorationBuyEvent OnBuyEvent;

        public DecorationShopCellNode()
        {

        }

        /// <summary>
        /// Read-only; only ReloadData changes it.
        /// </summary>
        public DecorationConfig decorationData
        {
            get { return _decorationData; }
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();

            this.Awake();
        }

        public override void Dispose()
        {
            OnDestroy();

            base.Dispose();
        }

        private void Awake()
        {
            onAddedToStage.Add(AddedToStage);
            onRemovedFromStage.Add(RemovedFromStage);

            _dateTimeFormatter = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Auto, DateTimeFormatType.Normal, 2);

            buyButton.onClick.Add(buyButtonEvent);
            decorationIconNode.onClick.Add(infoBtnEvent);
            NotificationCenter.Default.Register("ResourceDataReload", this, (NotificationMessage msg) =>
            {
                ReloadResource();
            });
        }

        /// <summary>
        /// The countdown runs only after an in-app decoration has filled _packData. It starts with
        /// an immediate refresh and then repeats every second until removed.
        /// </summary>
        private void AddedToStage()
        {
            if(!ObjectConvert.isNull(_packData))
            {
                refreshDeadline();
                Timers.inst.Add(1, 0, refreshDeadline);
            }
        }

        private void RemovedFromStage()
        {
            Timers.inst.Remove(refreshDeadline);
        }

        /// <summary>
        /// Returns early when there is no data or the cost id is 0; for in-app items ReloadData
        /// sets the button itself. The free and sellout overrides come last, so they win over the
        /// affordability check.
        /// </summary>
        void ReloadResource()
        {
            if(_decorationData == null)
                return;

            var result      = ServerErrorCode.Success;
            long objectCount = 0;

            var costId = _decorationData.CostId;
            if(costId == 0)
                return;
            var objectArr   = _decorationData.CostConfig;

            result          = ConfigHandler<ObjectDataHandler>.Instance.CheckEnough(objectArr);
            objectCount     = objectArr.Count;

            buyButton.title         = ObjectConvert.toMPString(objectCount);
            buyButton.resourceEnough.selectedPage = result == ServerErrorCode.Success ? "enough" : "notEnough";

            if(isFree)
            {
                buyButton.title = "0";
                buyButton.resourceEnough.selectedPage = "enough";
            }
            if(isSellout)
            {
                status.selectedPage         = "sellout";
                limitLabel.visible          = false;
            }
        }

        private void OnDestroy()
        {
            
            _dateTimeFormatter.Dispose();
            _dateTimeFormatter = null;

            Timers.inst.Remove(refreshDeadline);
            onAddedToStage.Remove(AddedToStage);
            onRemovedFromStage.Remove(RemovedFromStage);
            buyButton.onClick.Remove(buyButtonEvent);

            NotificationCenter.Default.RemoveRegister("ResourceDataReload", this);
        }

        /// <summary>
        /// The null check covers a cell that no owner has subscribed to.
        /// </summary>
        private void buyButtonEvent()
        {
            if(OnBuyEvent != null)
                OnBuyEvent(this);
        }

        /// <summary>
        /// The old timer is removed first so a previous pack's countdown stops. Pages reset to the
        /// resource defaults, and the in-app branch overrides them.
        /// </summary>
        public void ReloadData(DecorationConfig data)
        {

            Timers.inst.Remove(refreshDeadline);
            eft264Graph.visible = false;

            _decorationData = data;
            nodeType.selectedPage = "decoration";
            buyButton.costType.selectedPage = "resource";

            isFree = false;
            isSellout = false;

            DecorationShopData                shopData = DataHandler<DecorationDataHandler>.Instance.GetConfigUserData(_decorationData.Id);
            // Resource cost. Example: BuyLimit 3 with 1 bought shows "limit: 2/3"; with 3 bought
            // the label shows 0/3 and isSellout becomes true.
            if(_decorationData.CostId != 0)
            {
                var cost = ConfigHandler<CostDataHandler>.Instance.GetFirstCost(_decorationData.CostId);
                buyButton.icon      = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(cost.Key).FullUrl;

                isFree              = DataHandler<DecorationDataHandler>.Instance.CheckIsFree(_decorationData.Id);

                int currBuyCount    = shopData.BuyCount;
                int limitCount      = _decorationData.BuyLimit;

                limitLabel.text     = string.Format(Common.LocalizedStringForKey("limit: {0}/{1}"), limitCount - currBuyCount, limitCount);
                isSellout           = currBuyCount >= limitCount;

                ReloadResource();
            }
            else
            {
                // In-app purchase: isSellout stays false, so this path never shows the sellout
                // page. The price is the store's localized string when IAPManager returns a
                // product, otherwise "$ " plus the configured price.
                isSellout = false;
                eft264Graph.visible = true;
                _iapDecorationSa = Spine.Unity.SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_264", 2.0f, eft264Graph);
                _iapDecorationSa.setAnimationForTrack(0, "ui1", true, 0.0f);

                nodeType.selectedPage = "iapDecoration";
                buyButton.costType.selectedPage = "money";
                buyButton.resourceEnough.selectedPage = "enough";
                var productData = DataHandler<ShopDataHandler>.Instance.GetConfigData(_decorationData.ProductId);

                Product iapProduct = SingletonData<GamePurchasing.IAPManager>.Instance.GetProduct(productData.ProductIdentifier);
                buyButton.title     = ObjectConvert.isNull(iapProduct) ? string.Format(Common.LocalizedStringForKey("$ {0}"), productData.Price) : iapProduct.metadata.localizedPriceString;

                _packData = DataHandler<GiftPackDataHandler>.Instance.GetCacheData(_decorationData.GiftPackId);
                int currBuyCount    = _packData.BuyCount;
                int limitCount      = _packData.Config.BuyLimit;

                limitLabel.text     = string.Format(Common.LocalizedStringForKey("limit: {0}/{1}"), limitCount - currBuyCount, limitCount);

                // Starts the countdown now that _packData is set.
                AddedToStage();
            }

            CommonUI.DecorationIconNode icon    = this.decorationIconNode as CommonUI.DecorationIconNode;
            icon.iconSprite.url                 = _decorationData.GetObjectData.FullUrl;
            nameLabel.text                      = Common.LocalizedStringForKey(_decorationData.GetObjectData.Title);
            CommonUI.DecorationInfoNode coin    = this.decorationInfoNode as CommonUI.DecorationInfoNode;
            string incomeCHS                    = Common.LocalizedStringForKey("decorationeffectdesc");
            coin.coinAttribute.countLabel.text  = incomeCHS + string.Format("+ {0}", _decorationData.ShowSpeedupRate);

            // A locked decoration gets the "lock" page and a non-buyable button, and sellout
            // overrides the status page. The limit label shows only when the decoration is
            // unlocked and not sold out.
            bool isunlock   = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("decorationGoods", ObjectConvert.toString(_decorationData.Id, null));
            status.selectedPage = isunlock ? "normal" : "lock";
            if(isSellout)
            {
                status.selectedPage = "sellout";
            }
            buyButton.buyable.selectedPage = isunlock ? "true" : "false";
            limitLabel.visible = isunlock && !isSellout;

            // Shows the level that unlocks this decoration.
            int needLevel       = DataHandler<UnlockSystemDataHandler>.Instance.GetUnlockLevel("decorationGoods", _decorationData.Id);
            levelLabel.text     = string.Format(Common.LocalizedStringForKey("LV.{0}"), needLevel);


        }

        void infoBtnEvent()
        {
            if(!ObjectConvert.isNull(_decorationData))
            {
                PreviewDecorationWindow window = new PreviewDecorationWindow(_decorationData.Id);
                SingletonData<PopupManager>.Instance.ShowWindow(window);
            }
        }

        /// <summary>
        /// Remaining time is EffectTime minus the NTP clock, for example 1000 − 940 = 60 formatted.
        /// At 0 or below the timer stops and the label keeps its last text.
        /// </summary>
        void refreshDeadline(object Params = null)
        {
            int length = _packData.EffectTime - NTPManger.Instance.time;
            if(length > 0)
            {
                remainTimeLabel.text = _dateTimeFormatter.GetFormatString(length);
            }
            else
            {
                Timers.inst.Remove(refreshDeadline);
            }
        }

        public static DecorationShopCellNode CreateInstance()
        {
            // The cast works only if the package item is bound to this class.
            return (DecorationShopCellNode)UIPackage.CreateObject("EducationUI", "DecorationShopCellNode");
        }

        /// <summary>
        /// Fields are bound by child position, so the indexes must match the UI package layout.
        /// </summary>
        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            status              = GetControllerAt(0);
            nodeType            = GetControllerAt(1);
            background          = (GLoader)GetChildAt(0);
            decorationIconNode  = (GComponent)GetChildAt(1);
            decorationInfoNode  = (GComponent)GetChildAt(2);
            limitLabel          = (GTextField)GetChildAt(3);
            levelLabel          = (GTextField)GetChildAt(6);
            produceLabel        = (GTextField)GetChildAt(9);
            nameLabel           = (GTextField)GetChildAt(10);
            nameGrounp          = (GGroup)GetChildAt(11);
            remainTimeLabel     = (GTextField)GetChildAt(16);
            eft264Graph         = (GGraph)GetChildAt(18);
            buyButton           = (BuyWeaponButton)GetChildAt(19);
            selloutLabel        = (GTextField)GetChildAt(21);
            maskGraph           = (GGraph)GetChildAt(23);
        }
    }
}
