/*
 * Shows purchasable gift packs split into tabs: limited-time, upgrade, hire, equipment and a
 * monthly tab with VIP cards. Reload fetches the four pack lists from the gift-pack data handler.
 * ReloadTab then rebuilds the tab buttons, and the selected tab's handler highlights its button,
 * clears its red dot and resizes the virtual pack list. ListItemProvider and ListItemRenderer pick
 * and fill each row from _mainNode.tab.selectedIndex and the cached lists, so the tab index must
 * be set before packList.numItems changes. Handlers registered in OnInit react to purchase and VIP
 * notifications, and Dispose unregisters all four.
 */
using System.Collections.Generic;
using FairyGUI;
using GameLib.NotificationCenter;
using UnityEngine;

public class BoostWindow : PopupWindow<BoostUI.BoostNode>
{
    /// <summary>
    /// These tab numbers match the values the button handlers write to _mainNode.tab.selectedIndex
    /// and _tab.
    /// </summary>
    public const int limitedTab = 0;
    public const int cowboyUpgradeTab = 1;
    public const int cowboyHireTab = 2;
    public const int equipmentTab = 3;
    public const int monthlyTab = 4;

    private BaseUISource _uiSource;

    /// <summary>
    /// Set from the constructor argument, applied to the tab controller in ReloadTab, and
    /// overwritten by every tab handler, so a later Reload reopens the tab the user last chose.
    /// </summary>
    private int _tab;

    //红点prefs
    public const string hasNewUpgradePack = "hasNewUpgradePack";
    /// <summary>
    /// LimitPackBtnEvent sets these user-defaults keys to true for the pack types it finds, and
    /// ReloadTab reads them to decide the limited tab's red dot.
    /// </summary>
    public const string hasNewDecorationPack = "hasNewDecorationPack";

    /// <summary>
    /// Taken from the btnList pool in ReloadTab. Except for _monthlyBtn, each is assigned only when
    /// its list is non-empty, which is why every handler checks the list count before touching its
    /// button.
    /// </summary>
    private BoostUI.BoostWindowTabBtn _limitPackBtn;
    private BoostUI.BoostWindowTabBtn _upgradePackBtn;
    private BoostUI.BoostWindowTabBtn _hirePackBtn;
    private BoostUI.BoostWindowTabBtn _equipPackBtn;
    private BoostUI.BoostWindowTabBtn _monthlyBtn;
    private DateTimeFormatter _dateTimeFormatter;

    /// <summary>
    /// Snapshots refreshed by Reload. The provider and renderer index them with index - 1 because
    /// list row 0 is a fixed header cell.
    /// </summary>
    private List<GiftPackData> _limitPackList;
    private List<GiftPackData> _upgradePackList;
    private List<GiftPackData> _hirePackList;
    private List<GiftPackData> _equipPackList;

    public BoostWindow(int tab)
    {
        // Registers the BoostUI package as this window's UI source, and Dispose releases it
        // through RemovePackage.
        _uiSource = new BaseUISource(true, new[] {"BoostUI"});
        AddUISource(_uiSource);
        PackageName = "BoostUI";
        ResourceName = "BoostNode";
        _tab = tab;
    }

    public override void Dispose()
    {
        _uiSource.RemovePackage();
        // These four removals mirror the four Register calls in OnInit, so no callback reaches the
        // window after disposal.
        NotificationCenter.Default.RemoveRegister("BuyProductResult", this, null);
        NotificationCenter.Default.RemoveRegister("VipDataReload", this, null);
        NotificationCenter.Default.RemoveRegister("PurchaseInitialized", this, null);
        NotificationCenter.Default.RemoveRegister("PurchaseFailed", this, null);
        // The formatter is created only in OnInit, so this call relies on OnInit having run first.
        _dateTimeFormatter.Dispose();
        _dateTimeFormatter = null;
        base.Dispose();
    }

    protected override void OnInit()
    {
        base.OnInit();

        _dateTimeFormatter = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Auto, DateTimeFormatType.Normal, 2);
        // Both delegates must be in place before Reload sets packList.numItems, because the list
        // calls them to build its rows.
        _mainNode.packList.itemProvider = ListItemProvider;
        _mainNode.packList.itemRenderer = ListItemRenderer;
        // The VIP cards are built once here. Reload then fetches the lists, rebuilds the tabs and
        // opens the requested tab.
        ReloadMonthlyCardUI();
        Reload();

        // When the payload is a ShopProductConfig, this plays the success animation and rebuilds
        // the data only while tab 0 or 2 is showing. Other tabs keep their current rows. touchable
        // is set back to true whatever the payload is.
        NotificationCenter.Default.Register("BuyProductResult", this, msg =>
        {
            var userInfo = msg.UserInfo as ShopProductConfig;
            if (userInfo != null)
            {
                CommonUI.ConfirmAniNode confirmAniNode = _mainNode.confirmAniNode as CommonUI.ConfirmAniNode;
                confirmAniNode.playAni(Common.LocalizedStringForKey("BUY SUCCESS!"));
                if (_mainNode.tab.selectedIndex == 0 || _mainNode.tab.selectedIndex == 2)
                {
                    Reload();
                }
            }

            touchable = true;
        });

        // For VIP data with product id 5, this plays the subscription message. Any other VIP data
        // gets the generic purchase message. Either way the monthly cards are rebuilt, and
        // touchable is restored even when the payload isn't VipData.
        NotificationCenter.Default.Register("VipDataReload", this, msg =>
        {
            var userInfo = msg.UserInfo as VipData;
            if (userInfo != null)
            {
                CommonUI.ConfirmAniNode confirmAniNode = _mainNode.confirmAniNode as CommonUI.ConfirmAniNode;
                if (userInfo.ConfigData.ProductId == 5)
                {
                    confirmAniNode.playAni(Common.LocalizedStringForKey("subscribesuccess"));
                }
                else
                {
                    confirmAniNode.playAni(Common.LocalizedStringForKey("BUY SUCCESS!"));
                }

                ReloadMonthlyCardUI();
            }

            touchable = true;
        });

        // The log line is written only when UserInfo isn't a ShopProductConfig, which includes a
        // null payload.
        NotificationCenter.Default.Register("PurchaseInitialized", this, msg =>
        {
            var userInfo = msg.UserInfo as ShopProductConfig;
            if (userInfo == null)
            {
                Debug.Log("Initialized successful!");
            }
        });

        // Source must be a Product, or the handler returns after logging. UserInfo is then unboxed
        // straight into a PurchaseFailureReason. PurchasingUnavailable and UserCancelled stay
        // silent, and every other reason opens a connection-error alert.
        NotificationCenter.Default.Register("PurchaseFailed", this, msg =>
        {
            var userInfo = msg.Source as UnityEngine.Purchasing.Product;
            if (userInfo == null)
            {
                Debug.Log("Product is Null!!!");
                return;
            }
            else
            {
                var reason = (UnityEngine.Purchasing.PurchaseFailureReason) msg.UserInfo;
                if (reason != UnityEngine.Purchasing.PurchaseFailureReason.PurchasingUnavailable
                    && reason != UnityEngine.Purchasing.PurchaseFailureReason.UserCancelled)
                {
                    CommonUI.SimpleAlertWindow window =
                        new CommonUI.SimpleAlertWindow(string.Empty,
                            Common.LocalizedStringForKey("Cannot connect to iTunes Store, please try it later."));
                    SingletonData<PopupManager>.Instance.ShowWindow(window);
                }
            }
        });
    }

    /// <summary>
    /// After the base animation, each child row that is an upgrade cell or a decoration cell runs
    /// its own hide animation. Rows of any other type, such as the header or refreshable cells, are
    /// skipped.
    /// </summary>
    protected override void DoHideAnimation()
    {
        base.DoHideAnimation();

        GObject[] items = _mainNode.packList.GetChildren();
        foreach (GObject node in items)
        {
            BoostUI.CowboyUpgradePackCellNode cowboyNode = node as BoostUI.CowboyUpgradePackCellNode;
            if (!ObjectConvert.isNull(cowboyNode))
            {
                cowboyNode.DoHideAnimation();
            }
            else
            {
                BoostUI.DecorationPackCellNode decorationNode = node as BoostUI.DecorationPackCellNode;
                if (!ObjectConvert.isNull(decorationNode))
                {
                    decorationNode.DoHideAnimation();
                }
            }
        }
    }

    /// <summary>
    /// The lists are fetched again before ReloadTab runs, because ReloadTab decides from their
    /// counts which buttons exist. ReloadTab also restores selectedIndex from _tab, so the dispatch
    /// below reopens that tab. An index outside 0 to 4 runs no handler.
    /// </summary>
    public void Reload()
    {
        _limitPackList = DataHandler<GiftPackDataHandler>.Instance.GetLimitPackList();
        _upgradePackList = DataHandler<GiftPackDataHandler>.Instance.GetUpgradePackList();
        _hirePackList = DataHandler<GiftPackDataHandler>.Instance.GetHirePackList();
        _equipPackList = DataHandler<GiftPackDataHandler>.Instance.GetEquipPackList();
        ReloadTab();

        // For example, if the window opens with tab 2 and the hire list is empty,
        // CowboyHireBtnEvent sees a count of 0 and falls back to MonthlyBtnEvent, which sets both
        // the tab and _tab to 4.
        if (_mainNode.tab.selectedIndex == 0)
        {
            LimitPackBtnEvent();
        }
        else if (_mainNode.tab.selectedIndex == 1)
        {
            CowboyUpgradeBtnEvent();
        }
        else if (_mainNode.tab.selectedIndex == 2)
        {
            CowboyHireBtnEvent();
        }
        else if (_mainNode.tab.selectedIndex == 3)
        {
            EquipmentBtnEvent();
        }
        else if (_mainNode.tab.selectedIndex == 4)
        {
            MonthlyBtnEvent();
        }
    }

    private void ReloadTab()
    {
        // Setting numItems to 0 returns every button to the pool before they are added again, so
        // repeated Reloads don't stack duplicates. Buttons go in the order limited, upgrade, hire,
        // equipment, monthly, skipping empty lists. Each button is identified by its type index,
        // not by its position.
        _mainNode.btnList.numItems = 0;
        if (_limitPackList.Count > 0)
        {
            _limitPackBtn = _mainNode.btnList.AddItemFromPool() as BoostUI.BoostWindowTabBtn;
            // The dot shows while either key is still false. For example, if only cowboyUpgrade
            // packs are present, viewing the tab sets hasNewUpgradePack but leaves
            // hasNewDecorationPack false, so the dot is visible again on the next ReloadTab.
            _limitPackBtn.redPoint.visible = !Common.BoolFromUserDefaults(hasNewUpgradePack) ||
                                            !Common.BoolFromUserDefaults(hasNewDecorationPack);
            _limitPackBtn.type.selectedIndex = 0;
            // Pooled buttons keep the listeners from their earlier use. Clearing first makes sure
            // one click runs exactly one handler.
            _limitPackBtn.onClick.Clear();
            _limitPackBtn.onClick.Add(LimitPackBtnEvent);
            _limitPackBtn.titleFontSize = 50;
        }

        if (_upgradePackList.Count > 0)
        {
            _upgradePackBtn = _mainNode.btnList.AddItemFromPool() as BoostUI.BoostWindowTabBtn;
            // The dot shows if any of the five refresh flags is set. CowboyUpgradeBtnEvent clears
            // only the flags for the pack types actually present in the list.
            _upgradePackBtn.redPoint.visible =
                Common.BoolFromUserDefaults("IsRefreshPackRefreshTimelevelGrowth")
                || Common.BoolFromUserDefaults("IsRefreshPackRefreshTimelevelGold")
                || Common.BoolFromUserDefaults("IsRefreshPackRefreshTimetierPackage")
                || Common.BoolFromUserDefaults("IsRefreshPackRefreshTimecowboySkill")
                || Common.BoolFromUserDefaults("IsRefreshPackRefreshTimecowboyFood");
            _upgradePackBtn.type.selectedIndex = 1;
            _upgradePackBtn.onClick.Clear();
            _upgradePackBtn.onClick.Add(CowboyUpgradeBtnEvent);
            _upgradePackBtn.titleFontSize = 50;
        }

        if (_hirePackList.Count > 0)
        {
            _hirePackBtn = _mainNode.btnList.AddItemFromPool() as BoostUI.BoostWindowTabBtn;
            _hirePackBtn.redPoint.visible = Common.BoolFromUserDefaults("IsRefreshPackRefreshTimecowboyPackage");
            _hirePackBtn.type.selectedIndex = 2;
            _hirePackBtn.onClick.Clear();
            _hirePackBtn.onClick.Add(CowboyHireBtnEvent);
            // French uses a title size of 40 for the hire tab, and every other language uses 50.
            if (Common.GetCurrentLanguage() == "fr")
            {
                _hirePackBtn.titleFontSize = 40;
            }
            else
            {
                _hirePackBtn.titleFontSize = 50;
            }
        }

        if (_equipPackList.Count > 0)
        {
            _equipPackBtn = _mainNode.btnList.AddItemFromPool() as BoostUI.BoostWindowTabBtn;
            _equipPackBtn.redPoint.visible = Common.BoolFromUserDefaults("IsRefreshPackRefreshTimecowboyEquipment");
            _equipPackBtn.type.selectedIndex = 3;
            _equipPackBtn.onClick.Clear();
            _equipPackBtn.onClick.Add(EquipmentBtnEvent);
            _equipPackBtn.titleFontSize = 50;
        }

        // The monthly button is always added, so the fallback in each pack handler always has a
        // button to select.
        _monthlyBtn = _mainNode.btnList.AddItemFromPool() as BoostUI.BoostWindowTabBtn;
        _monthlyBtn.type.selectedIndex = 4;
        _monthlyBtn.onClick.Clear();
        _monthlyBtn.onClick.Add(MonthlyBtnEvent);
        _monthlyBtn.titleFontSize = 50;

        // This applies the stored tab. The handler dispatch in Reload then redirects it to monthly
        // if that tab's list is empty.
        _mainNode.tab.selectedIndex = _tab;

        // German and French use a level-label size of 80, and other languages use 100. Each format
        // is copied, changed and written back through the setter so the label picks up the new
        // size.
        if (Common.GetCurrentLanguage() == "de" || Common.GetCurrentLanguage() == "fr")
        {
            TextFormat labelFormat1 = _mainNode.levelLabel1.textFormat;
            labelFormat1.size = 80;
            _mainNode.levelLabel1.textFormat = labelFormat1;

            TextFormat labelFormat2 = _mainNode.levelLabel2.textFormat;
            labelFormat2.size = 80;
            _mainNode.levelLabel2.textFormat = labelFormat2;

            TextFormat labelFormat3 = _mainNode.levelLabel3.textFormat;
            labelFormat3.size = 80;
            _mainNode.levelLabel3.textFormat = labelFormat3;
        }
        else
        {
            TextFormat labelFormat1 = _mainNode.levelLabel1.textFormat;
            labelFormat1.size = 100;
            _mainNode.levelLabel1.textFormat = labelFormat1;

            TextFormat labelFormat2 = _mainNode.levelLabel2.textFormat;
            labelFormat2.size = 100;
            _mainNode.levelLabel2.textFormat = labelFormat2;

            TextFormat labelFormat3 = _mainNode.levelLabel3.textFormat;
            labelFormat3.size = 100;
            _mainNode.levelLabel3.textFormat = labelFormat3;
        }
    }

    private void ReloadMonthlyCardUI()
    {
        // The card list is cleared first, so each call leaves exactly two cards, reloaded with 1
        // and 3.
        _mainNode.vipCardList.numItems = 0;
        BoostUI.MonthlyCardCellNode monthlyVipCard = _mainNode.vipCardList.AddItemFromPool() as BoostUI.MonthlyCardCellNode;
        monthlyVipCard.Reload(1);
        BoostUI.MonthlyCardCellNode weeklyVipCard = _mainNode.vipCardList.AddItemFromPool() as BoostUI.MonthlyCardCellNode;
        weeklyVipCard.Reload(3);
    }

    /// <summary>
    /// Deselects every tab button, so the caller can then select exactly one. The cast expects
    /// every btnList child to be a BoostWindowTabBtn.
    /// </summary>
    private void ClearBtnSelected()
    {
        foreach (GObject childBtn in _mainNode.btnList.GetChildren())
        {
            BoostUI.BoostWindowTabBtn tabBtn = childBtn as BoostUI.BoostWindowTabBtn;
            tabBtn.selected = false;
        }
    }

    private void LimitPackBtnEvent()
    {
        // With no limited packs, the handler falls back to the monthly tab, since _limitPackBtn
        // would not have been rebuilt.
        if (_limitPackList.Count <= 0)
        {
            MonthlyBtnEvent();
            return;
        }

        ClearBtnSelected();
        _limitPackBtn.selected = true;

        // Records which pack types the user has now seen. ReloadTab reads these keys on the next
        // rebuild.
        foreach (GiftPackData data in _limitPackList)
        {
            if (data.Config.Type == "cowboyUpgrade")
            {
                Common.SetBoolToUserDefaults(true, hasNewUpgradePack);
            }
            else if (data.Config.Type == "decoration")
            {
                Common.SetBoolToUserDefaults(true, hasNewDecorationPack);
            }
        }

        _limitPackBtn.redPoint.visible = false;

        // Clearing the rows, then setting the tab, then repopulating makes the provider and
        // renderer choose resources and data for the new tab. The +1 adds the header row: 3
        // limited packs give 4 rows, and row 2 renders _limitPackList[1].
        _mainNode.packList.numItems = 0;
        _mainNode.tab.selectedIndex = 0;
        _tab = 0;
        _mainNode.packList.numItems = _limitPackList.Count + 1;
    }

    private void CowboyUpgradeBtnEvent()
    {
        if (_upgradePackList.Count <= 0)
        {
            MonthlyBtnEvent();
            return;
        }

        // The flags are cleared only while the dot is showing, and each pack type clears its own
        // key. A refresh flag for a type missing from the list stays set.
        if (_upgradePackBtn.redPoint.visible)
        {
            foreach (GiftPackData data in _upgradePackList)
            {
                if (data.Config.Type == "levelGrowth")
                {
                    Common.SetBoolToUserDefaults(false, "IsRefreshPackRefreshTimelevelGrowth");
                }
                else if (data.Config.Type == "levelGold")
                {
                    Common.SetBoolToUserDefaults(false, "IsRefreshPackRefreshTimelevelGold");
                }
                else if (data.Config.Type == "tierPackage")
                {
                    Common.SetBoolToUserDefaults(false, "IsRefreshPackRefreshTimetierPackage");
                }
                else if (data.Config.Type == "cowboySkill")
                {
                    Common.SetBoolToUserDefaults(false, "IsRefreshPackRefreshTimecowboySkill");
                }
                else if (data.Config.Type == "cowboyFood")
                {
                    Common.SetBoolToUserDefaults(false, "IsRefreshPackRefreshTimecowboyFood");
                }
            }
        }

        ClearBtnSelected();
        _upgradePackBtn.selected = true;

        _upgradePackBtn.redPoint.visible = false;


        // This uses the same clear, set tab, repopulate order as LimitPackBtnEvent, with one extra
        // header row.
        _mainNode.packList.numItems = 0;
        _mainNode.tab.selectedIndex = 1;
        _tab = 1;
        _mainNode.packList.numItems = _upgradePackList.Count + 1;
    }

    private void CowboyHireBtnEvent()
    {
        if (_hirePackList.Count <= 0)
        {
            MonthlyBtnEvent();
            return;
        }

        // Clearing the flag only when the dot is visible avoids a needless user-defaults write on
        // repeat visits.
        if (_hirePackBtn.redPoint.visible)
        {
            Common.SetBoolToUserDefaults(false, "IsRefreshPackRefreshTimecowboyPackage");
        }

        ClearBtnSelected();
        _hirePackBtn.selected = true;

        _hirePackBtn.redPoint.visible = false;

        _mainNode.packList.numItems = 0;
        _mainNode.tab.selectedIndex = 2;
        _tab = 2;
        _mainNode.packList.numItems = _hirePackList.Count + 1;
    }

    private void EquipmentBtnEvent()
    {
        if (_equipPackList.Count <= 0)
        {
            MonthlyBtnEvent();
            return;
        }

        if (_equipPackBtn.redPoint.visible)
        {
            Common.SetBoolToUserDefaults(false, "IsRefreshPackRefreshTimecowboyEquipment");
        }

        ClearBtnSelected();
        _equipPackBtn.selected = true;
        _equipPackBtn.redPoint.visible = false;

        // The row count is the equipment list size plus the header row.
        _mainNode.packList.numItems = 0;
        _mainNode.tab.selectedIndex = 3;
        _tab = 3;
        _mainNode.packList.numItems = _equipPackList.Count + 1;
    }

    /// <summary>
    /// This doesn't touch packList.numItems, so switching to monthly only changes the button
    /// selection and the tab index.
    /// </summary>
    private void MonthlyBtnEvent()
    {
        ClearBtnSelected();
        _monthlyBtn.selected = true;
        _monthlyBtn.redPoint.visible = false;
        
        _mainNode.tab.selectedIndex = 4;
        _tab = 4;
    }

    /// <summary>
    /// Row 0 is always the header resource. On tab 0, cowboyUpgrade packs and other pack types get
    /// different resources, and tabs 1 to 3 share one refreshable cell resource. These choices must
    /// match the casts in ListItemRenderer.
    /// </summary>
    private string ListItemProvider(int index)
    {
        if (index == 0)
        {
            return "ui://i66vpns0kwbx3w";
        }

        //限时
        if (_mainNode.tab.selectedIndex == 0)
        {
            var data = _limitPackList[index - 1];
            if (data.Config.Type == "cowboyUpgrade")
            {
                return "ui://i66vpns0liy91o";
            }

            return "ui://i66vpns0liy91q";
        }

        return "ui://i66vpns0n4uq3v";
    }

    private void ListItemRenderer(int index, GObject obj)
    {
        // Row 0 is the header and has no data to fill.
        if (index == 0)
        {
        }
        else
        {
            //限时
            if (_mainNode.tab.selectedIndex == 0)
            {
                // On the limited tab the pack type selects the cell class, matching the resource
                // the provider chose for this index.
                GiftPackData data = _limitPackList[index - 1];
                if (data.Config.Type == "cowboyUpgrade")
                {
                    BoostUI.CowboyUpgradePackCellNode cellNode = obj as BoostUI.CowboyUpgradePackCellNode;
                    cellNode.window = this;
                    cellNode.reload(data);
                }
                else
                {
                    BoostUI.DecorationPackCellNode cellNode = obj as BoostUI.DecorationPackCellNode;
                    cellNode.window = this;
                    cellNode.reload(data);
                }
            }
            else
            {
                // Tabs 1 to 3 use the refreshable cell with the current tab's list. Any other tab
                // index leaves the cell with only its window set.
                BoostUI.RefreshablePackCellNode cellNode = obj as BoostUI.RefreshablePackCellNode;
                cellNode.window = this;
                if (_mainNode.tab.selectedIndex == 1)
                {
                    cellNode.Reload(_upgradePackList[index - 1]);
                }
                else if (_mainNode.tab.selectedIndex == 2)
                {
                    cellNode.Reload(_hirePackList[index - 1]);
                }
                else if (_mainNode.tab.selectedIndex == 3)
                {
                    cellNode.Reload(_equipPackList[index - 1]);
                }
            }
        }
    }
}
