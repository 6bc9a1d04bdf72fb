/*
 * Asks the player to confirm upgrading all foremen at once, using a toggle whose state is read at
 * confirm time to set the batchUpgradeForemanTipsKey preference to 1. Confirming calls the foreman
 * handler's batch upgrade. If that returns false, the window adds the not-enough popup option and
 * closes; otherwise it stays open until the batch-result notification closes it. Dispose removes
 * that notification registration.
 */
using System.Collections.Generic;
using FairyGUI;
using GameLib.NotificationCenter;
using UnityEngine;

/// <summary>
/// Upgrade all window.
/// </summary>
public class UpgradeAllWindow : PopupWindow<CommonUI.UpgradeAllCowboyNode>
{
    BaseUISource _uiSource;
    List<ChatData> _chatDatas;
    bool isSelected;

    /// <summary>
    /// Initializes a new instance of the <see cref="UpgradeAllWindow"/> class.
    /// </summary>
    public UpgradeAllWindow()
    {
        PackageName = "CommonUI";
        ResourceName = "UpgradeAllCowboyNode";
    }

    /// <summary>
    /// Raises the init event.
    /// </summary>
    protected override void OnInit()
    {
        base.OnInit();  

        _mainNode.okBtn.onClick.Add(okBtnEvent);
        _mainNode.selectedBtn.onClick.Add(selectedBtnEvent);
        _mainNode.bg.title = Common.LocalizedStringForKey("UpgradeAllTitle");
        _mainNode.contentLabel.text = Common.LocalizedStringForKey("UpgradeAllContent");
        _mainNode.okBtn.title = Common.LocalizedStringForKey("UpgradeAllBtnTitle");
        _mainNode.tipLabel.text = Common.LocalizedStringForKey("UpgradeAllTips");
        _mainNode.remindLabel.text = Common.LocalizedStringForKey("UpgradeAllRemind");

        //批量升级结果返回后关闭
        NotificationCenter.Default.Register("BatchUpgradeForemanResultsNotification", this, (msg) =>
        {
            CloseBtnEvent();
        });
    }

    public override void Dispose()
    {
        NotificationCenter.Default.RemoveRegister("BatchUpgradeForemanResultsNotification", this);
        base.Dispose();
    }

    private void selectedBtnEvent()
    {
        var obj = _mainNode.selectedBtn as ButtonUI.SingleSelectedBtn;
        // isSelected starts false, so the first tap switches to the show page; the flag and the
        // controller page stay in step only through this method.
        isSelected = !isSelected;
        string page = "hide";
        if(isSelected)
        {
            page = "show";
        }
        obj.status.selectedPage = page;
    }

    private void okBtnEvent()
    {
        var obj = _mainNode.selectedBtn as ButtonUI.SingleSelectedBtn;
        // Reads the controller page rather than isSelected, and writes the preference before the
        // upgrade runs, whatever the upgrade's outcome.
        if(obj.status.selectedPage == "show")
        {
            PlayerPrefs.SetInt("batchUpgradeForemanTipsKey", 1);
        }

        var result = ForemanDataHandler.Instance.BatchUpgradeForemans();
        // On success the window is not closed here; the notification handler registered in OnInit
        // closes it.
        if(!result)
        {
            SingletonData<PopupManager>.Instance.AddPopupOption(PopupNodeOption.UpgradeAllNoEnough);
            CloseBtnEvent();
        }
    }
}
