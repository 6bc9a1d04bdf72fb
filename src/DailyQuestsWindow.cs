/*
 * Shows a daily-quests popup: a pinned top cell fed by the "complete all" quest data, and a list
 * of the remaining quests sorted before display. OnInit wires the list renderer and registers
 * several notifications, all of which end in reloadQuestes. It then does a first reload and starts
 * a one-second timer that rewrites the refresh countdown label. reloadQuestes replaces _list
 * before setting numItems, because setting numItems makes the FairyGUI list call itemRenderer by
 * index. Dispose stops the timer, drops every registration made in OnInit and releases the UI
 * package.
 */
using UnityEngine;
using FairyGUI;
using DG.Tweening;
using DailyQuestsUI;
using System.Collections.Generic;
using GameLib.NotificationCenter;
using GameUI;

public class DailyQuestsWindow : PopupWindow<QuestsNode>
{
    BaseUISource _uiSource;
    /// <summary>
    /// Set in OnInit to run CloseBtnEvent, then handed to every cell's reload, including the top
    /// cell.
    /// </summary>
    DailyQuestCloseWindowEvent _dailyQuestCloseWindowEvent;
    DateTimeFormatter _dateTimeFormatter;
    /// <summary>
    /// Quests other than the top one, in display order. It is replaced on each reload, and
    /// itemRenderer indexes into it directly.
    /// </summary>
    List<DailyQuestsData> _list;
	// Use this for initialization
    public DailyQuestsWindow():base()
    {
        _uiSource = new BaseUISource(true, "DailyQuestsUI");
        AddUISource(_uiSource);
        PackageName = "DailyQuestsUI";
        ResourceName = "QuestsNode";
    }


    protected override void OnInit()
    {
        base.OnInit();
        _mainNode.questsList.itemRenderer = itemRenderer;
        _dailyQuestCloseWindowEvent += CloseBtnEvent;
        _dateTimeFormatter = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Auto, DateTimeFormatType.Normal, 3);

        NotificationCenter.Default.Register("ResourceDataReload", this, (msg) =>
        {
            var resourceData = msg.UserInfo as ResourceData;
            // Only a ResourceData payload with Id 3 triggers a reload. A null payload, a different
            // type or any other Id is ignored.
            if (resourceData == null || resourceData.Id != 3)
            {
                return;
            }

            reloadQuestes();
        }
        );

        NotificationCenter.Default.Register("CheckCanBuyPackResult", this, msg =>
        {
            reloadQuestes();
        });

        NotificationCenter.Default.Register("BuyProductResult", this, msg =>
        {
            reloadQuestes();
        });

        NotificationCenter.Default.Register(Constants.CowboyPackageDataReload, this, (msg) =>
        {
            reloadQuestes();
        });

        NotificationCenter.Default.Register("DailyQuestsPassZeroTime", this, (msg) =>
        {
            reloadQuestes();
        });

        NotificationCenter.Default.Register(Constants.RaidDataReload, this, (msg) =>
        {
            reloadQuestes();
        });

        NotificationCenter.Default.Register(Constants.PveStageBattleCollectNotification, this, msg => 
            {
                reloadQuestes();
            }
        );

        reloadQuestes();
        // FairyGUI Timers with repeat 0 fire every second with no limit. The direct call after it
        // fills the label at once instead of after the first tick.
        Timers.inst.Add(1, 0, refreshTime);
        refreshTime();
    }

    void refreshTime(object param = null)
    {
        // RemainingTime is read again on every tick, so the label follows the data handler's
        // countdown without any extra state here.
        _mainNode.refreshLabel.text = string.Format(Common.LocalizedStringForKey("refresh in [color=#00FFF0]{0}[/color]"), _dateTimeFormatter.GetFormatString(DataHandler<DailyQuestsDataHandler>.Instance.RemainingTime));
    }

    public override void Dispose()
    {
        _dateTimeFormatter.Dispose();
        _dateTimeFormatter = null;

        // Without this removal the timer would keep calling refreshTime against a node that no
        // longer exists.
        Timers.inst.Remove(refreshTime);
        NotificationCenter.Default.RemoveRegister("ResourceDataReload", this);
        NotificationCenter.Default.RemoveRegister(Constants.PveStageBattleCollectNotification, this);
        NotificationCenter.Default.RemoveRegister("CheckCanBuyPackResult", this);
        NotificationCenter.Default.RemoveRegister("BuyProductResult", this);
        NotificationCenter.Default.RemoveRegister(Constants.CowboyPackageDataReload, this);
        NotificationCenter.Default.RemoveRegister("DailyQuestsPassZeroTime", this);
        NotificationCenter.Default.RemoveRegister(Constants.RaidDataReload, this);
        _uiSource.RemovePackage();
        base.Dispose();
    }

    void itemRenderer(int index, object obj)
    {
        var node = obj as QuestsCellNode;
        // Set on every render so the cell uses the normal layout whatever page it showed before;
        // the top cell uses "top" instead.
        node.status.selectedPage = "normal";
        node.reload(_list[index], _dailyQuestCloseWindowEvent);
    }

    void reloadQuestes()
    {
        _mainNode.topCellNode.status.selectedPage = "top";
        var topData = DataHandler<DailyQuestsDataHandler>.Instance.GetCompleteAllDailyQuestsData();
        _mainNode.topCellNode.reload(topData, _dailyQuestCloseWindowEvent);
        _list = DataHandler<DailyQuestsDataHandler>.Instance.GetOtherDailyQuestsDataList();
        // Order is Claim ascending, then Complete descending (the negated result), then
        // Config.Order ascending. For example, two quests with equal Claim, where only one
        // compares greater on Complete, put that one first. Full ties fall back to the configured
        // Order.
        _list.Sort((x, y) =>
            {
                var result = x.Claim.CompareTo(y.Claim);
                if (result != 0)
                {
                    return result;
                }

                result = x.Complete.CompareTo(y.Complete);
                if (result != 0)
                {
                    return - result;
                }

                return x.Config.Order.CompareTo(y.Config.Order);
            }
        );

        _mainNode.questsList.numItems = _list.Count;
    }
}
