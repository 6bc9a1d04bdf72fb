/*
 * Sells codes for one shop product, given by id, and lists the codes already owned for that
 * product's reward. OnInit sets the price title, wires the buy and redeem buttons and asks the
 * handler for all codes. The list itself is rebuilt by reloadList when CdKeyGetAllNotification or
 * CdKeyExchangeNotification arrives. A purchase result asks for the codes again, and the redeem
 * button opens CdKeyEnterWindow.
 */
using FairyGUI;
using System.Collections.Generic;
using GameLib.NotificationCenter;

public class VipGiftWindow : PopupWindow<BoostUI.VipGiftNode>
{
    private int _productId;
    private BaseUISource _uiSource;
    private List<CdKeyData> _buyList;

    public CommonUI.ConfirmAniNode confirmAniNode;

    public VipGiftWindow(int productId)
    {
        _uiSource = new BaseUISource(true, new string[] {"BoostUI"});
        AddUISource(_uiSource);
        PackageName = "BoostUI";
        ResourceName = "VipGiftNode";
        _productId = productId;
    }

    public override void Dispose()
    {
        _uiSource.RemovePackage();
        NotificationCenter.Default.RemoveRegister("CdKeyGetAllNotification", this, null);
        NotificationCenter.Default.RemoveRegister("CdKeyExchangeNotification", this, null);
        NotificationCenter.Default.RemoveRegister("BuyProductResult", this, null);
        base.Dispose();
    }

    protected override void OnInit()
    {
        base.OnInit();
        BuglyAgent.PrintLog(LogSeverity.LogInfo, "VipGiftWindow OnInit");
        ShopProductConfig shopProduct = DataHandler<ShopDataHandler>.Instance.GetConfigData(_productId);
        UnityEngine.Purchasing.Product product =
            SingletonData<GamePurchasing.IAPManager>.Instance.GetProduct(shopProduct.ProductIdentifier);
        // The store's localized price is shown when available, and otherwise the configured price
        // in the localized template.
        _mainNode.buyBtn.title = ObjectConvert.isNull(product)
            ? string.Format(Common.LocalizedStringForKey("$ {0}"), shopProduct.Price)
            : product.metadata.localizedPriceString;
        _mainNode.buyBtn.onClick.Add(buyBtnEvent);
        _mainNode.redeemBtn.onClick.Add(RedeemBtnEvent);
        // The node is kept hidden until a success message plays through it.
        confirmAniNode = mainNode.confirmAniNode as CommonUI.ConfirmAniNode;
        confirmAniNode.visible = false;

        _mainNode.contentNode.listNode.list.itemRenderer = itemRenderer;
        // This only requests the codes. Rows are filled once reloadList runs from the notification
        // handler.
        refreshIdList();

        NotificationCenter.Default.Register("CdKeyGetAllNotification", this, msg => { reloadList(); });

        NotificationCenter.Default.Register("CdKeyExchangeNotification", this, msg =>
        {
            // A null message skips both the reload and the success animation.
            if (msg != null)
            {
                reloadList();
                string message = Common.LocalizedStringForKey("success!");
                // The second argument is half the window height plus half the node height. For
                // example, heights of 1000 and 200 give 600.
                confirmAniNode.playAni(message, this.actualHeight / 2 + confirmAniNode.actualHeight / 2);
            }
        });

        NotificationCenter.Default.Register("BuyProductResult", this, msg =>
        {
            refreshIdList();
            string message = Common.LocalizedStringForKey("success!");
            confirmAniNode.playAni(message);
        });
        BuglyAgent.PrintLog(LogSeverity.LogInfo, "VipGiftWindow OnInit Finished");
    }

    private void refreshIdList()
    {
        ConfigHandler<CdKeyDataHandler>.Instance.GetAllCdKey();
    }

    private void reloadList()
    {
        ShopProductConfig shopProductData = DataHandler<ShopDataHandler>.Instance.GetConfigData(_productId);

        GList list = _mainNode.contentNode.listNode.list;
        // Keeps only the codes whose RewardId matches this product's reward. ResizeToFit then
        // sizes the list to show every one of them, and an empty result switches the status page
        // to "noCode".
        _buyList = ConfigHandler<CdKeyDataHandler>.Instance.buyCdKeyList.FindAll(
            delegate(CdKeyData x) { return x.RewardId == shopProductData.RewardId; });
        list.numItems = _buyList.Count;
        list.ResizeToFit(_buyList.Count);

        _mainNode.contentNode.listNode.status.selectedPage = _buyList.Count > 0 ? "hasCode" : "noCode";
    }

    private void itemRenderer(int index, GObject obj)
    {
        CdKeyData cellData = ListConvert.objectValue<CdKeyData>(_buyList, index);
        BoostUI.CdKeyHistoryCellNode listCellNode = obj as BoostUI.CdKeyHistoryCellNode;
        // Each cell gets a reference back to this window along with its code data.
        listCellNode.windowNode = this;
        listCellNode.reload(cellData);
    }

    private void buyBtnEvent()
    {
        ShopProductConfig shopProduct = DataHandler<ShopDataHandler>.Instance.GetConfigData(_productId);
        // The product config is looked up again on every click, using the id given to the
        // constructor.
        SingletonData<GamePurchasing.IAPManager>.Instance.PurchaseProduct(shopProduct.ProductIdentifier);
    }

    private void RedeemBtnEvent()
    {
        SingletonData<PopupManager>.Instance.ShowWindow<CdKeyEnterWindow>();
    }
}
