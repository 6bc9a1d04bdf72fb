/*
 * Shows the event gift packs in a tabbed popup. Reload fetches the four pack sources from
 * GiftPackDataHandler, ReloadTab rebuilds one tab button per available pack, and one tab is then
 * opened through its button handler. Each handler calls Reload again if its pack is gone;
 * otherwise it marks its button, records _tab and fills contentNode, or packList for the
 * decoration list. Purchase results arrive as notifications: BuyProductResult plays the success
 * animation and reloads, and PurchaseFailed shows an alert for any reason other than
 * unavailability or user cancellation.
 */
using System.Collections.Generic;
using CommonUI;
using DG.Tweening;
using EventPackUI;
using FairyGUI;
using GameHTTP;
using GameLib.NotificationCenter;
using UnityEngine;
using UnityEngine.Purchasing;

public class EventPackWindow : PopupWindow<EventPackNode>
{
    public const string WindowResourceName = nameof(EventPackNode);
    /// <summary>
    /// Each tab value is also the type controller index and the tab button type index, and nameof
    /// of each constant is its contentNode page name, so renaming a constant changes the page it
    /// selects.
    /// </summary>
    public const int starter = 0;
    public const int halloweenCowboy = 1;
    public const int halloweenDecoration = 2;
    public const int thanksgivingCowboy = 3; 

    BaseUISource _uiSource;
    /// <summary>
    /// Tab requested by the caller. Each tab handler overwrites it with the tab it opens, and
    /// Reload reads it to pick the first tab.
    /// </summary>
    int _tab;

    /// <summary>
    /// Pack data cached by Reload; the tab buttons and handlers read these fields instead of
    /// querying GiftPackDataHandler again.
    /// </summary>
    List<GiftPackData> _halloweenDecorationList;
    GiftPackData _thanksgivingCowboy;
    GiftPackData _halloweenCowboy;
    GiftPackData _starterPack;

    /// <summary>
    /// Buttons taken from btnList's pool in ReloadTab; each field is reassigned only when its pack
    /// exists.
    /// </summary>
    EventTabBtn _thanksgivingCowboyBtn;
    EventTabBtn _halloweenDecorationBtn;
    EventTabBtn _halloweenCowboyBtn;
    EventTabBtn _starterPackBtn;

    /// <summary>
    /// Created in OnInit and disposed in Dispose without a null check, so Dispose expects OnInit to
    /// have run.
    /// </summary>
    DateTimeFormatter _dateTimeFormatter;

    public EventPackWindow(int tab)
    {
        _uiSource = new BaseUISource(true, "EventPackUI");
        this.AddUISource(_uiSource);
        this.PackageName = "EventPackUI";
        this.ResourceName = WindowResourceName;
        _tab = tab;
    }

    public override void Dispose()
    {
        _uiSource.RemovePackage();
        NotificationCenter.Default.RemoveRegister("BuyProductResult", this, null);
        NotificationCenter.Default.RemoveRegister("PurchaseInitialized", this, null);
        NotificationCenter.Default.RemoveRegister("PurchaseFailed", this, null);

        _dateTimeFormatter.Dispose();
        _dateTimeFormatter = null;

        base.Dispose();
    }

    protected override void OnInit()
    {
        base.OnInit();
        BuglyAgent.PrintLog(LogSeverity.LogInfo, "EventPackWindow OnInit");
        _dateTimeFormatter = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Auto, DateTimeFormatType.Normal, 2);
        // The renderer and contentNode.window are set before Reload, because Reload can open the
        // decoration tab and fill packList immediately.
        _mainNode.packList.itemRenderer = ListItemRenderer;

        _mainNode.contentNode.window = this;

        // Reload can call CloseAndDispose when no pack exists, and that happens before the
        // notifications below are registered.
        Reload();
        NotificationCenter.Default.Register("BuyProductResult", this, msg =>
        {
            var product = msg.UserInfo as ShopProductConfig;
            if (product != null)
            {
                var confirmAniNode = _mainNode.confirmAniNode as ConfirmAniNode;
                confirmAniNode.playAni(Common.LocalizedStringForKey("BUY SUCCESS!"));
                Reload();
            }
            // Touch is restored on every BuyProductResult, even when UserInfo is not a
            // ShopProductConfig.
            this.touchable = true;
        });

        NotificationCenter.Default.Register("PurchaseInitialized", this, msg =>
        {
            var product = msg.UserInfo as ShopProductConfig;
            if (product == null)
                Debug.Log("Initialized successful!");
        });

        NotificationCenter.Default.Register("PurchaseFailed", this, msg =>
        {
            var product = msg.Source as Product;
            if (product == null)
            {
                Debug.Log("Product is Null!!!");
                return;
            }
            // UserInfo is unboxed directly to PurchaseFailureReason, so the sender must post that
            // enum there.
            var reason = (PurchaseFailureReason)msg.UserInfo;
            switch (reason)
            {
                // Unavailability and user cancellation are ignored; every other reason shows the
                // store alert.
                case PurchaseFailureReason.PurchasingUnavailable:
                    break;
                case PurchaseFailureReason.UserCancelled:
                    break;
                default:
                    {
                        var window = new SimpleAlertWindow(string.Empty, Common.LocalizedStringForKey("Cannot connect to iTunes Store, please try it later."));
                        SingletonData<PopupManager>.Instance.ShowWindow(window);
                    }
                    break;
            }
        });
    }

    protected override void DoHideAnimation()
    {
        base.DoHideAnimation();
        // Forwards the hide animation to each decoration cell in packList; children of any other
        // type are skipped.
        var list = this._mainNode.packList.GetChildren();
        foreach (var item in list)
        {
            var packNode = item as HalloweenDecorationPackCellNode;
            if (!ObjectConvert.isNull(packNode))
            {
                packNode.DoHideAnimation();
            }
        }
    }

    public void TestClaimReward(int productId)
    {
        string ctrlName = "Test";
        string actName = "iap";

        // Sends a Test/iap request for productId. TestIapHandler applies the result and posts
        // BuyProductResult, which drives the same success path as a real purchase.
        var request = WebSocketRequest.CreateRequest(ctrlName, actName, TestIapHandler);
        request.SetParams("productId", productId);
        request.RequestStart(); 
    }

    void TestIapHandler(HTTPRequest request, HTTPMessage response)
    {
        if (response.ErrorCode == ErrorCode.Ok)
        {
            var dic = response.Data.toDictionary();
            var changeObject = dic.dictionaryValue("changeObject");
            
            ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);
            SingletonData<PopupManager>.Instance.PostNotification("Success");
            ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);

            // The product id is read back from the request params, so the result maps to the
            // product this request asked for.
            var productId = request.Params.intValue("productId");
            ShopProductConfig product = DataHandler<ShopDataHandler>.Instance.GetConfigData(productId);
            // Posting with the config as UserInfo makes this window's BuyProductResult handler
            // play the success animation and reload.
            NotificationCenter.Default.Post("BuyProductResult", response, product);
        }
    }

    /// <summary>
    /// Refetches every pack source, rebuilds the tabs and opens one tab. A requested
    /// thanksgivingCowboy tab is opened directly when its pack exists. Otherwise the tabs are tried
    /// in the fixed order halloweenCowboy, halloweenDecoration, starter, and the window closes when
    /// none has a pack. For example, _tab set to starter while a Halloween cowboy pack exists opens
    /// the Halloween cowboy tab.
    /// </summary>
    public void Reload()
    {
        _halloweenDecorationList = DataHandler<GiftPackDataHandler>.Instance.GetHalloweenDecorationPackList();
        _thanksgivingCowboy = DataHandler<GiftPackDataHandler>.Instance.GetThanksgivingCowboyPack();
        _halloweenCowboy = DataHandler<GiftPackDataHandler>.Instance.GetHalloweenCowboyPack();
        _starterPack = DataHandler<GiftPackDataHandler>.Instance.GetStarterPack();

        ReloadTab();

        _mainNode.type.selectedIndex = _tab;
        if (_mainNode.type.selectedIndex == thanksgivingCowboy && ObjectConvert.isNull(_thanksgivingCowboy) == false)
        {
            _mainNode.type.selectedIndex = thanksgivingCowboy;
            // Each handler called from here has its pack checked first, so the handler's own
            // Reload fallback is not reached from this method.
            ThanksgivingCowboyBtnEvent();
        }
        else
        {
            _mainNode.type.selectedIndex = halloweenCowboy;
            if (_mainNode.type.selectedIndex == halloweenCowboy && ObjectConvert.isNull(_halloweenCowboy) == false)
            {
                _mainNode.type.selectedIndex = halloweenCowboy;
                HalloweenCowboyBtnEvent();
            }
            else
            {
                _mainNode.type.selectedIndex = halloweenDecoration;
                if (_mainNode.type.selectedIndex == halloweenDecoration && _halloweenDecorationList.Count > 0)
                {
                    _mainNode.type.selectedIndex = halloweenDecoration;
                    HalloweenDecorationBtnEvent();
                }
                else
                {
                    { // 0
                        _mainNode.type.selectedIndex = starter;
                        if (_mainNode.type.selectedIndex == starter && ObjectConvert.isNull(_starterPack) == false)
                        {
                            _mainNode.type.selectedIndex = starter;
                            StarterBtnEvent();
                        }
                        else
                        {
                            // No tab has a pack, so the window closes itself.
                            this.CloseAndDispose();
                        }
                    }
                }
            }
        }
    }

    void ReloadTab()
    {
        // Setting numItems to 0 returns all tab buttons to the pool. One button is then added per
        // available pack, in the order thanksgiving, Halloween cowboy, decoration, starter.
        _mainNode.btnList.numItems = 0;
        if (ObjectConvert.isNull(_thanksgivingCowboy) == false)
        {
            _thanksgivingCowboyBtn = _mainNode.btnList.AddItemFromPool() as EventTabBtn;
            _thanksgivingCowboyBtn.type.selectedIndex = thanksgivingCowboy;
            // Pooled buttons may still hold a handler from an earlier ReloadTab; clearing before
            // adding keeps exactly one handler per button.
            _thanksgivingCowboyBtn.onClick.Clear();
            _thanksgivingCowboyBtn.onClick.Add(ThanksgivingCowboyBtnEvent);
        }

        if (ObjectConvert.isNull(_halloweenCowboy) == false)
        {
            _halloweenCowboyBtn = _mainNode.btnList.AddItemFromPool() as EventTabBtn;
            _halloweenCowboyBtn.type.selectedIndex = halloweenCowboy;
            _halloweenCowboyBtn.onClick.Clear();
            _halloweenCowboyBtn.onClick.Add(HalloweenCowboyBtnEvent);
        }

        if (_halloweenDecorationList.Count > 0)
        {
            _halloweenDecorationBtn = _mainNode.btnList.AddItemFromPool() as EventTabBtn;
            _halloweenDecorationBtn.type.selectedIndex = halloweenDecoration;
            _halloweenDecorationBtn.onClick.Clear();
            _halloweenDecorationBtn.onClick.Add(HalloweenDecorationBtnEvent);
        }

        if (ObjectConvert.isNull(_starterPack) == false)
        {
            _starterPackBtn = _mainNode.btnList.AddItemFromPool() as EventTabBtn;
            _starterPackBtn.type.selectedIndex = starter;
            _starterPackBtn.onClick.Clear();
            _starterPackBtn.onClick.Add(StarterBtnEvent);
        }
    }

    void ClearBtnSelected()
    {
        // Every child of btnList must be an EventTabBtn, since the cast result is used without a
        // check.
        var btns = _mainNode.btnList.GetChildren();
        foreach (var btn in btns)
        {
            var item = btn as EventTabBtn;
            item.selected = false;
        }
    }

    void ThanksgivingCowboyBtnEvent()
    {
        // If the pack has disappeared since the tabs were built, Reload rebuilds them and picks
        // another tab instead.
        if (ObjectConvert.isNull(_thanksgivingCowboy))
        {
            Reload();
            return;
        }
        ClearBtnSelected();
        _thanksgivingCowboyBtn.selected = true;
        _mainNode.type.selectedIndex = thanksgivingCowboy;
        _tab = thanksgivingCowboy;
        _mainNode.contentNode.Reload(_thanksgivingCowboy);
        _mainNode.contentNode.type.selectedPage = nameof(thanksgivingCowboy);
    }

    void HalloweenDecorationBtnEvent()
    {
        if (_halloweenDecorationList.Count <= 0)
        {
            Reload();
            return;
        }

        ClearBtnSelected();
        _halloweenDecorationBtn.selected = true;
        // Resetting packList to zero before setting the count makes ListItemRenderer fill every
        // cell again from _halloweenDecorationList.
        _mainNode.packList.numItems = 0;
        _mainNode.type.selectedIndex = halloweenDecoration;
        _tab = halloweenDecoration;
        _mainNode.contentNode.type.selectedPage = nameof(halloweenDecoration);
        _mainNode.packList.numItems = _halloweenDecorationList.Count;
    }

    void HalloweenCowboyBtnEvent()
    {
        if (ObjectConvert.isNull(_halloweenCowboy))
        {
            Reload();
            return;
        }

        ClearBtnSelected();
        _halloweenCowboyBtn.selected = true;
        _mainNode.type.selectedIndex = halloweenCowboy;
        _tab = halloweenCowboy;
        _mainNode.contentNode.Reload(_halloweenCowboy);
        _mainNode.contentNode.type.selectedPage = nameof(halloweenCowboy);
    }

    void StarterBtnEvent()
    {
        if (ObjectConvert.isNull(_starterPack))
        {
            Reload();
            return;
        }

        ClearBtnSelected();
        _starterPackBtn.selected = true;
        _mainNode.type.selectedIndex = starter;
        _tab = starter;
        _mainNode.contentNode.Reload(_starterPack);
        _mainNode.contentNode.type.selectedPage = nameof(starter);
    }

    void ListItemRenderer(int index, GObject obj)
    {
        var node = obj as HalloweenDecorationPackCellNode;
        node.window = this;
        // The index stays below the count set in HalloweenDecorationBtnEvent; each cell receives
        // this window and its own pack.
        node.Reload(_halloweenDecorationList[index]);
    }
}
