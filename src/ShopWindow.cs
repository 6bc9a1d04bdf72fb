/*
 * Runs the shop popup with four product lists and two bundle package buttons. OnInit binds a
 * renderer to each list, caches the product data, fills the counts and starts a one-second
 * countdown for the gold pack refresh. It also subscribes to product purchase, store
 * initialization, purchase failure, resource reload and package purchase notifications, all of
 * which Dispose removes again. Package buys pass an affordability check and then a confirm window,
 * and purchase results lead to thank-you or error alerts.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using FairyGUI;
using FairyGUIUtil;
using ShopUI;
using SFSocketIO;
using CommonUI;
using GamePurchasing;
using GameLib.NotificationCenter;
using UnityEngine.Purchasing;

public class ShopWindow : PopupWindow<ShopNode>
{
	private BaseUISource _uiSource;
	private ShopListNode shopList;

	private List<ShopProductConfig> dollarProductDatas;
	/// <summary>
	/// Gold entries are gift packs rather than shop product configs, so they use their own renderer
	/// and button type.
	/// </summary>
	private List<GiftPackData> goldProductDatas;
    private List<ShopProductConfig> ticketProductDatas;

	private List<ShopProductConfig> speedUpPropsDatas;

	private DateTimeFormatter _dateTimeFormatter;
	/// <summary>
	/// This periodic gold pack supplies the remaining refresh time for the countdown label, and it
	/// must be set before the first RefreshTimeLabel call.
	/// </summary>
	private GiftPackData _goldPackData;
    
    public ShopWindow()
	{
		this._uiSource = new BaseUISource(true,"ShopUI");
		this.AddUISource(this._uiSource);
		PackageName = "ShopUI";
		ResourceName = "ShopNode";
	}

	public override void Dispose()
	{
		FairyGUI.Timers.inst.Remove(RefreshTimeLabel);
		NotificationCenter.Default.RemoveRegister("BuyProductResult", this);
		NotificationCenter.Default.RemoveRegister("PurchaseInitialized", this);
		NotificationCenter.Default.RemoveRegister("PurchaseFailed", this);
		NotificationCenter.Default.RemoveRegister("ResourceDataReload", this);
        NotificationCenter.Default.RemoveRegister("CowboyPackageBuyResult", this);
		_uiSource.RemovePackage();
		_dateTimeFormatter.Dispose();
		_dateTimeFormatter = null;
		base.Dispose();
	}

	protected override void OnInit()
	{
		base.OnInit();
		shopList = _mainNode.shopListNode.shopList;
		shopList.dollarsList.itemRenderer = ListDollarRenderer;
		shopList.goldList.itemRenderer = ListGoldRenderer;
		shopList.ticketList.itemRenderer = ListTicketRenderer;
		shopList.speedUpPropsList.itemRenderer = ListSpeedUpPropsRenderer;
		// The renderers index these cached lists, while ReloadList counts a fresh GetShopProducts
		// result for the dollar, ticket and speed-up lists, so those counts assume both lookups
		// have the same length.
		dollarProductDatas = DataHandler<ShopDataHandler>.Instance.GetShopProducts("resourceDollar");
		goldProductDatas = DataHandler<GiftPackDataHandler>.Instance.GoldPackList;
		// The gold list is counted here directly; ReloadUI never reloads or resizes it.
		shopList.goldList.numItems = goldProductDatas.Count;
        ticketProductDatas = DataHandler<ShopDataHandler>.Instance.GetShopProducts("resourceTicket");
		speedUpPropsDatas = DataHandler<ShopDataHandler>.Instance.GetShopProducts("speedUpProps");
        shopList.juniorBtn.onClick.Add(BuyJuniorPackageEvent);
        shopList.seniorBtn.onClick.Add(BuySeniorPackageEvent);
		ReloadList(shopList.dollarsList, "resourceDollar");
        ReloadUI();
		_dateTimeFormatter = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Auto, DateTimeFormatType.Normal, 2);
		_goldPackData = DataHandler<GiftPackDataHandler>.Instance.GetPeriodicPackData("gold");
		
		RefreshTimeLabel(null);
		// Ticks every second until Dispose removes the callback.
		FairyGUI.Timers.inst.Add(1, -1, RefreshTimeLabel);
		NotificationCenter.Default.Register("BuyProductResult", this, (NotificationMessage msg) =>
		{
			BuyProduct(msg);
		});
		NotificationCenter.Default.Register("PurchaseInitialized", this, (NotificationMessage msg) =>
		{
			PurchaseInitialized(msg);
		});
		NotificationCenter.Default.Register("PurchaseFailed", this, (NotificationMessage msg) =>
		{
			PurchaseFailed(msg);
		});
        NotificationCenter.Default.Register("ResourceDataReload", this, (NotificationMessage msg) =>
		{
			ReloadUI();
		});
        NotificationCenter.Default.Register("CowboyPackageBuyResult", this, (NotificationMessage msg) =>
		{
            GameHTTP.HTTPRequest httpRequest = msg.Source as GameHTTP.HTTPRequest;
            // userData is read as a flag that falls back to false, and false is the case that
            // shows the thank-you alert.
            bool isFirst = ObjectConvert.toBool(httpRequest.userData, false);
            if(isFirst == false)
            {
                SimpleAlertWindow win = new SimpleAlertWindow(Common.LocalizedStringForKey("THANK YOU"), 
                                                              Common.LocalizedStringForKey("BUY SUCCESS! OPEN PACKAGE IN COWBOY PACK!"), () =>
                                                              {
                                                                  // The callback given to the alert runs the boost
                                                                  // display check for the dollar-usage key.
                                                                  DataHandler<BoostDataHandler>.Instance.checkShow("BoostUsageDollarCount");
                                                              });
                SingletonData<PopupManager>.Instance.ShowWindow(win);
            }
        });
    }

	private void ReloadUI()
	{
		// Re-reads the lists and buttons that depend on resources. The dollar list is reloaded
		// only on init and when the store finishes initializing.
		ReloadList(shopList.speedUpPropsList, "speedUpProps");
        ReloadPackBtn(shopList.juniorBtn);
        ReloadPackBtn(shopList.seniorBtn);
        ReloadList(shopList.ticketList, "resourceTicket");
    }

    private void ReloadPackBtn(BuyProductsBtn btn)
    {
        // The button's type page picks the package: "senior" maps to id 1 and anything else to id
        // 2, matching BuySeniorPackageEvent and BuyJuniorPackageEvent.
        int packageId = btn.type.selectedPage=="senior" ? 1 : 2;
        CowboyPackageData data = DataHandler<CowboyPackageDataHandler>.Instance.GetCacheData(packageId);
        CowboyPackageConfig packConfig = DataHandler<CowboyPackageDataHandler>.Instance.GetConfigData(packageId);
        //设置数量
        btn.resourceCountLabel.text = string.Format(Common.LocalizedStringForKey("X{0}"), data.Count);
        //设置消耗
        int costId = packConfig.RealCostId;
        // Only the first cost entry's count is shown, formatted by toMPString.
        long costValue = ConfigHandler<CostDataHandler>.Instance.GetFirstCost(costId).Count;
        btn.resourceCountLabel.text = costValue.toMPString();
        ServerErrorCode checkCode = ConfigHandler<ObjectDataHandler>.Instance.CheckEnough(costId);
        // The status page reflects whether the player has the cost now, and it is refreshed only
        // when ReloadUI runs again on a ResourceDataReload notification.
        btn.status.selectedPage = checkCode == ServerErrorCode.Succeeded ? "enough" : "lack";
        //设置标题大小
        if (btn.type.selectedPage == "senior")
        {
            // Only the senior button's title size is set: 55 for French and 65 for every other
            // language.
            if (Common.GetCurrentLanguage() == "fr")
            {
                btn.titleFontSize = 55;
            }
            else
            {
                btn.titleFontSize = 65;
            }
        }
    }

    private void BuySeniorPackageEvent()
    {
        BuyPack(1);
    }

    private void BuyJuniorPackageEvent()
    {
        BuyPack(2);
    }

    private void BuyPack(int packageId)
    {
        CowboyPackageConfig packConfig = DataHandler<CowboyPackageDataHandler>.Instance.GetConfigData(packageId);
        int costId = packConfig.RealCostId;
        // Affordability is checked again at click time instead of relying on the button's status
        // page.
        ServerErrorCode checkCode = ConfigHandler<ObjectDataHandler>.Instance.CheckEnough(costId);
        if (checkCode == ServerErrorCode.Succeeded)
        {
            //购买
            BuyPackageConfirmWindow win = new BuyPackageConfirmWindow(packageId, false);
            SingletonData<PopupManager>.Instance.ShowWindow(win);
        }
        else
        {
            // The error handler gets a retry callback that runs BuyPack again, so the cost is
            // re-checked before the confirm window can open.
            PopupManager.ProcessErrorCode(checkCode, costId,()=>
            {
                BuyPack(packageId);
            });
        }
    }

	/// <summary>
	/// Sets the count from a fresh product lookup and, unless isResize is false, resizes the list
	/// to show all of its items.
	/// </summary>
	private void ReloadList(GList list, string type, bool isResize=true)
	{
		List<ShopProductConfig> productConfigs = DataHandler<ShopDataHandler>.Instance.GetShopProducts(type);
		list.numItems = productConfigs.Count;
		if (isResize)
		{
			list.ResizeToFit(productConfigs.Count);
		}
	}

	private void ListDollarRenderer(int index, GObject obj)
	{
        BuyProductsBtn btn = obj as BuyProductsBtn;
		btn.type.SetSelectedPage("dollar");
		btn.productData = dollarProductDatas[index];
	}

	private void ListGoldRenderer(int index, GObject obj)
	{
        BuyGiftBtn btn = obj as BuyGiftBtn;
		btn.GiftPackData = goldProductDatas[index];
	}

	private void ListTicketRenderer(int index, GObject obj)
	{
        BuyProductsBtn btn = obj as BuyProductsBtn;
		btn.type.SetSelectedPage("ticket");
		btn.productData = ticketProductDatas[index];
	}

	private void ListSpeedUpPropsRenderer(int index, GObject obj)
	{
        BuyProductsBtn btn = obj as BuyProductsBtn;
		btn.type.SetSelectedPage("speedupprops");
		btn.productData = speedUpPropsDatas[index];
	}

	private void BuyProduct(NotificationMessage msg)
	{
		// The purchased product arrives as UserInfo; anything else, including null, is logged and
		// ignored.
		ShopProductConfig dataConfig = msg.UserInfo as ShopProductConfig;
        if (dataConfig == null)
        {
			UnityEngine.Debug.Log("Product Data is Null!!!");
			return;
        }

        // A "vip" product gets its own message and no boost check; every other type runs the boost
        // check from the alert's callback.
        if (dataConfig.Type == "vip")
        {
            SimpleAlertWindow win = new SimpleAlertWindow(Common.LocalizedStringForKey("THANK YOU"), Common.LocalizedStringForKey("BUY SUCCESS! YOU ARE THE REAL TYCOON!"));
            SingletonData<PopupManager>.Instance.ShowWindow(win);
        }
        else
        {
            SimpleAlertWindow win = new SimpleAlertWindow(Common.LocalizedStringForKey("THANK YOU"), Common.LocalizedStringForKey("BUY SUCCESS!"), () =>
            {
                DataHandler<BoostDataHandler>.Instance.checkShow("BoostUsageDollarCount");
            });
            SingletonData<PopupManager>.Instance.ShowWindow(win);
        }
	}

	private void PurchaseInitialized(NotificationMessage msg)
	{
		// When the store finishes initializing, only the dollar list is recounted.
		ReloadList(shopList.dollarsList, "resourceDollar");
	}

	private void PurchaseFailed(NotificationMessage msg)
	{
        Product product = msg.Source as Product;
        if(product == null)
		{
			UnityEngine.Debug.Log("Product is Null!!!");
			return;
		}
        // UserInfo is unboxed straight to the enum, so a null value throws NullReferenceException
        // and a value of another type throws InvalidCastException.
        PurchaseFailureReason reason = (PurchaseFailureReason)msg.UserInfo;

        // User cancellation and unavailable purchasing show nothing; any other reason shows the
        // connection alert.
        if(reason != PurchaseFailureReason.PurchasingUnavailable  && reason != PurchaseFailureReason.UserCancelled)
        {
            SimpleAlertWindow failAppleWin = new SimpleAlertWindow(string.Empty, Common.LocalizedStringForKey("Cannot connect to iTunes Store, please try it later."));
            SingletonData<PopupManager>.Instance.ShowWindow(failAppleWin);
        }
    }
    
    /// <summary>
    /// Jumps the scroll pane straight to a fixed vertical offset of 3550, with no animation.
    /// </summary>
    public void moveToPay()
    {
        shopList.scrollPane.SetPosY(3550, false);
    }
    #region 刷新
    private void RefreshTimeLabel(object param=null)
	{
		// Shows the gold pack's remaining refresh time. OnInit sets the formatter and
		// _goldPackData before the timer starts, and Dispose removes the timer before disposing
		// the formatter.
		_mainNode.shopListNode.shopList.timeLabel.text = _dateTimeFormatter.GetFormatString(_goldPackData.RemainRefreshTime);
	}
    #endregion 刷新
}
