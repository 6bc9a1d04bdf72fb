/*
 * Shows a popup with a virtual list of foremen, which ForemanDataHandler fetches and sorts for the
 * given battle-prepare ids. The constructor fetches that list. OnInit wires the close button and
 * the cell renderer and sizes the list from it. Five data-reload notifications refetch the list
 * and resize it through reloadData, and Dispose removes those registrations and the UI package.
 * For foremen in the battle list, listRenderer sets the equipment and upgrade red points and a
 * 1-based battle index. getHeroCellNode searches the created cells for the first foreman holding a
 * weapon.
 */
using System;
using System.Collections.Generic;
using CowboyPackUI;
using FairyGUI;
using GameLib.NotificationCenter;
using UnityEngine;
using EducationUI;


public class BattleUpgradeWindow : PopupWindow<BattleUpgradeNode>
{
    private BaseUISource _uiSource;

    /// <summary>
    /// The renderer indexes this list directly, so it must always hold at least numItems entries;
    /// reloadData replaces it before changing the count.
    /// </summary>
    private List<ForemanData> _topCellNodeList;

    private List<int> _battlePrepareIds;

    public BattleUpgradeWindow(List<int> battlePrepareIds)
    {
        _uiSource = new BaseUISource(true, "EducationUI");
        AddUISource(_uiSource);
        PackageName = "EducationUI";
        ResourceName = "BattleUpgradeNode";
        _battlePrepareIds = battlePrepareIds;
        _topCellNodeList = DataHandler<ForemanDataHandler>.Instance.GetBattleTypeSortForemans(_battlePrepareIds);
    }

    protected override void OnInit()
    {
        base.OnInit();
        _mainNode.closeButton.onClick.Add(CloseBtnEvent);
        // In a virtual list, cells are created only for visible rows and are reused while
        // scrolling, so listRenderer must set every state on each call.
        _mainNode.cowboyList.SetVirtual();
        _mainNode.cowboyList.itemRenderer = listRenderer;
        _mainNode.cowboyList.numItems = _topCellNodeList.Count;
        NotificationCenter.Default.Register("ForemanDataReloadList", this, delegate
        {
            reloadData();
        });
        NotificationCenter.Default.Register("WeaponDataReloadListNotification", this, delegate
        {
            reloadData();
        });
        NotificationCenter.Default.Register("ArmorDataReloadListNotification", this, delegate
        {
            reloadData();
        });
        NotificationCenter.Default.Register("FoodDataReloadAll", this, delegate
        {
            reloadData();
        });
        // Only a ResourceData whose Id is 1 triggers a refetch; any other resource change, or a
        // message without ResourceData, is ignored.
        NotificationCenter.Default.Register("ResourceDataReload", this, delegate(NotificationMessage msg)
        {
            ResourceData resourceData = msg.UserInfo as ResourceData;
            if (resourceData != null && resourceData.Id == 1)
            {
                reloadData();
            }
        });
    }

    private void reloadData()
    {
        // The list is replaced before numItems is set, so any cell re-rendered by the new count
        // reads the fresh entries.
        _topCellNodeList = DataHandler<ForemanDataHandler>.Instance.GetBattleTypeSortForemans(_battlePrepareIds);
        _mainNode.cowboyList.numItems = _topCellNodeList.Count;
    }

    public override void Dispose()
    {
        NotificationCenter.Default.RemoveRegister("ForemanDataReloadList", this);
        NotificationCenter.Default.RemoveRegister("WeaponDataReloadListNotification", this);
        NotificationCenter.Default.RemoveRegister("ArmorDataReloadListNotification", this);
        NotificationCenter.Default.RemoveRegister("FoodDataReloadAll", this);
        NotificationCenter.Default.RemoveRegister("ResourceDataReload", this);
        _uiSource.RemovePackage();
        base.Dispose();
    }

    private void listRenderer(int index, GObject obj)
    {
        BattlePrepareHeroCellNode battlePrepareHeroCellNode = obj as BattlePrepareHeroCellNode;
        ForemanData forData = _topCellNodeList[index];
        battlePrepareHeroCellNode.ReloadData(forData);
        battlePrepareHeroCellNode.status.selectedPage = "selected";
        // The cell is given the same list instance the window holds, not a copy.
        battlePrepareHeroCellNode.inBattleList = _battlePrepareIds;
        // Red points and the team mark apply only to foremen whose id is in the battle-prepare
        // list.
        if (_battlePrepareIds.Contains(forData.Id))
        {
            bool isHaveEquipmentItem = false;
            bool isEatFoodOut = false;
            bool checkInBattleCanUpgradeId = DataHandler<ForemanDataHandler>.Instance.CheckInBattleCanUpgradeId(forData.Id);
            DataHandler<BattlePrepareDataHandler>.Instance.CheckForemanHighEquipment(_battlePrepareIds, forData.Id, ref isHaveEquipmentItem, ref isEatFoodOut);
            battlePrepareHeroCellNode.equipmentButton.redpoint.selectedPage = ((isHaveEquipmentItem || isEatFoodOut) ? "yes" : "no");
            battlePrepareHeroCellNode.upgradeButton.redpoint.selectedPage = (checkInBattleCanUpgradeId ? "yes" : "no");
            // The battle index is the row position plus one, so the first sorted row (index 0)
            // gets 1. It follows the sorted list order, not the order of the battle-prepare ids.
            int num = index + 1;
            battlePrepareHeroCellNode.battleIndex = num;
            battlePrepareHeroCellNode.heroIconNode.teamStatic.selectedPage = "yes";
        }
        else
        {
            battlePrepareHeroCellNode.equipmentButton.redpoint.selectedPage = "no";
            battlePrepareHeroCellNode.upgradeButton.redpoint.selectedPage = "no";
            battlePrepareHeroCellNode.heroIconNode.teamStatic.selectedPage = "no";
        }
    }

    public BattlePrepareHeroCellNode getHeroCellNode()
    {
        // Only cells the virtual list has created are searched. The result is the first one whose
        // foreman has a nonzero WeaponInstanceId, or null if none has.
        foreach (BattlePrepareHeroCellNode child in _mainNode.cowboyList.GetChildren())
        {
            if (child.ForemanData != null && child.ForemanData.WeaponInstanceId != 0)
            {
                return child;
            }
        }
        return null;
    }
}
