/*
 * Popup for raising one storage's reserves. OnInit hands the storage id to the main node and its
 * material cost list and reloads the node, and the upgrade button closes the popup.
 */
using FairyGUI;
using UnityEngine;
using GameUISource;
using CommonUI;
using GameLib.NotificationCenter;

public class IncreaseReservesWindow : PopupWindow<StorageUI.IncreaseReservesMainNode> {
    private BaseUISource _uiSource;
    private int _storageId;

    public IncreaseReservesWindow(int storageId) 
    {
        _uiSource = new BaseUISource (true, "StorageUI");
        this.AddUISource (_uiSource);
        this.PackageName = "StorageUI";
        this.ResourceName = "IncreaseReservesMainNode";
        _storageId = storageId;
    }

    public override void Dispose() {
        _uiSource.RemovePackage ();
        base.Dispose();
    }

    protected override void OnInit() {
        base.OnInit ();
        // The id is set before Reload, so the reload reads this storage.
        _mainNode._storageId = _storageId;
        _mainNode.Reload ();
        _mainNode.materialCostListNode.storageId = _storageId;
        _mainNode.upgradeButton.onClick.Add(this.CloseBtnEvent);
    }
}
