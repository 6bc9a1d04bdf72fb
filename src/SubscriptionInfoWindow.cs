/*
 * Describes a weekly subscription tied to shop product 5. OnInit loads the VIP data and builds the
 * buy title from the store's localized price, or from the configured price when the store has no
 * product. It then sets the buy or sold-out page through Reload and calls Reload again when
 * VipDataReload arrives for product 5. Two link labels open configured pages in the browser.
 */
using FairyGUI;
using GameLib.NotificationCenter;
using UnityEngine;

public class SubscriptionInfoWindow : PopupWindow<BoostUI.SubScriptionInfoNode>
{
    private BaseUISource _uiSource;
    /// <summary>
    /// These are page indices of the status controller: buy when no subscription time remains,
    /// sellout otherwise.
    /// </summary>
    private const int buy = 0;
    private const int sellout = 1;

    private VipData _vipData;

    public SubscriptionInfoWindow()
    {
        _uiSource = new BaseUISource(true, new[] {"BoostUI"});
        AddUISource(_uiSource);
        PackageName = "BoostUI";
        ResourceName = "SubScriptionInfoNode";
    }

    protected override void OnInit()
    {
        base.OnInit();
        _mainNode.buyBtn.onClick.Add(BuyBtnEvent);
        _vipData = DataHandler<VipDataHandler>.Instance.GetVip4Data();

        ShopProductConfig shopProduct = DataHandler<ShopDataHandler>.Instance.GetConfigData(5);
        UnityEngine.Purchasing.Product product =
            SingletonData<GamePurchasing.IAPManager>.Instance.GetProduct(shopProduct.ProductIdentifier);
        // The store's localized price is used when the purchasing manager knows the product.
        // Otherwise the configured price is formatted into the localized template. The result is
        // followed by the localized "/week" suffix on the button.
        string buyPrice = ObjectConvert.isNull(product)
            ? string.Format(Common.LocalizedStringForKey("$ {0}"), shopProduct.Price)
            : product.metadata.localizedPriceString;
        string weekString = Common.LocalizedStringForKey("/week");
        _mainNode.buyBtn.title = buyPrice + weekString;

        _mainNode.labelInfoNode.infoLabel1.text = string.Format(Common.LocalizedStringForKey("subscriptioninfodesc1"),
            buyPrice);

        _mainNode.labelInfoNode.infoLabel2.onClickLink.Add(Link2Event);
        _mainNode.labelInfoNode.infoLabel6.onClickLink.Add(Link6Event);

        Reload();
        NotificationCenter.Default.Register("VipDataReload", this, msg =>
        {
            var userInfo = msg.UserInfo as VipData;
            if (userInfo != null)
            {
                if (userInfo.ConfigData.ProductId == 5)
                {
                    Reload();
                }
            }

            touchable = true;
        });
    }

    public override void Dispose()
    {
        NotificationCenter.Default.RemoveRegister("VipDataReload", this, null);
        _uiSource.RemovePackage();
        base.Dispose();
    }

    private void Reload()
    {
        // Zero or negative remaining time means the subscription isn't active, so the buy page is
        // shown.
        if (_vipData.RemainTime <= 0)
        {
            _mainNode.status.selectedIndex = buy;
        }
        else
        {
            _mainNode.status.selectedIndex = sellout;
        }
    }

    private void BuyBtnEvent()
    {
        // Without VIP data there is no product to buy, so the click does nothing.
        if (ObjectConvert.isNull(_vipData))
            return;

        // The purchase uses the product id from the VIP config, not the fixed id used for the
        // price display.
        var config = DataHandler<ShopDataHandler>.Instance.GetConfigData(_vipData.ConfigData.ProductId);
        SingletonData<GamePurchasing.IAPManager>.Instance.PurchaseProduct(config.ProductIdentifier);
    }

    private void Link2Event()
    {
        Application.OpenURL(CommonConfig.GameAutoSubUrl);
    }

    private void Link6Event(EventContext context)
    {
        // The link data is compared with each URL wrapped in ‘ ’ marks, so the label's link values
        // must carry those same marks. The two checks are independent.
        string termsLink = string.Format("‘{0}’", CommonConfig.GameTermsOfUseUrl);
        string policyLink = string.Format("‘{0}’", CommonConfig.GamePrivacyPolicyUrl);

        if (ObjectConvert.toString(context.data).CompareTo(termsLink) == 0)
        {
            Application.OpenURL(CommonConfig.GameTermsOfUseUrl);
        }

        if (ObjectConvert.toString(context.data).CompareTo(policyLink) == 0)
        {
            Application.OpenURL(CommonConfig.GamePrivacyPolicyUrl);
        }
    }
}
