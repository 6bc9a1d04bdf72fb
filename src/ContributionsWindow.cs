/*
 * Lists the contributions to an alliance trade order. OnInit first renders the rank list with
 * users hidden, then registers for PlayerSummaryResult and asks the order data for its donor list.
 * The first result with a non-empty id list switches to showing users and rebuilds the list.
 */
using System.Collections.Generic;
using CheckInfoUI;
using CommonUI;
using FairyGUI;
using GameLib.NotificationCenter;
using TrainOrdersUI;
using UnityEngine;

public class ContributionsWindow : PopupWindow<ContributionsNode>
{
    private BaseUISource _uiSource;

    private AllianceTradeOrderData _data;

    private List<Dictionary<string, object>> _showList;

    private bool _hideUser;

    public ContributionsWindow(AllianceTradeOrderData data)
    {
        _uiSource = new BaseUISource(true, "TrainOrdersUI");
        AddUISource(_uiSource);
        _hideUser = true;
        PackageName = "TrainOrdersUI";
        ResourceName = "ContributionsNode";
        _data = data;
    }

    public override void Dispose()
    {
        NotificationCenter.Default.RemoveRegister("PlayerSummaryResult", this);
        _uiSource.RemovePackage();
        base.Dispose();
    }

    protected override void OnInit()
    {
        base.OnInit();
        // The renderer is set before reload, because setting numItems renders the rows.
        _mainNode.list.itemRenderer = ListItemRenderer;
        reload();
        NotificationCenter.Default.Register("PlayerSummaryResult", this, delegate(NotificationMessage msg)
        {
            List<int> list = msg.UserInfo as List<int>;
            // A missing or empty id list leaves users hidden and the list unchanged.
            if (list != null && list.Count > 0)
            {
                _hideUser = false;
                reload();
            }
        });
        // The request is made after the handler is registered, so a result is handled even if it
        // is posted during this call.
        _data.GetDonateUserList();
    }

    private void reload()
    {
        _showList = _data.getShowRankList(_hideUser);
        _mainNode.list.numItems = _showList.Count;
    }

    private void ListItemRenderer(int index, GObject item)
    {
        ContributionsElseCellNode contributionsElseCellNode = item as ContributionsElseCellNode;
        // Each cell is handed its row dictionary from the current show list.
        contributionsElseCellNode.content = _showList[index];
    }
}
