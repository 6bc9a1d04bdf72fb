/*
 * Shows localized text and, on OK, opens the FAQ window and then the how-to window for the
 * superclass entry whose Id is 8, after which this popup closes. UpgradeAllWindow requests this
 * popup when the batch upgrade call returns false. No notification is registered here, so Dispose
 * only defers to the base class.
 */
using System.Collections.Generic;
using FairyGUI;
using GameLib.NotificationCenter;

/// <summary>
/// Upgrade all no enough window.
/// </summary>
public class UpgradeAllNoEnoughWindow : PopupWindow<CommonUI.UpgradeAllCowboyNoEnoughNode>
{
    BaseUISource _uiSource;
    List<ChatData> _chatDatas;

    /// <summary>
    /// Initializes a new instance of the <see cref="UpgradeAllNoEnoughWindow"/> class.
    /// </summary>
    public UpgradeAllNoEnoughWindow()
    {
        PackageName = "CommonUI";
        ResourceName = "UpgradeAllCowboyNoEnoughNode";
    }

    /// <summary>
    /// Raises the init event.
    /// </summary>
    protected override void OnInit()
    {
        base.OnInit();

        _mainNode.okBtn.onClick.Add(okBtnEvent);
        _mainNode.bg.title = Common.LocalizedStringForKey("UpgradeAllNoEnoughTitle");
        _mainNode.contentLabel.text = Common.LocalizedStringForKey("UpgradeAllNoEnoughContent");
        _mainNode.okBtn.title = Common.LocalizedStringForKey("UpgradeAllNoEnoughBtnTitle");
    }

    public override void Dispose()
    {
        base.Dispose();
    }

    private void okBtnEvent()
    {
        FAQWindow window = new FAQWindow();
        // The FAQ window is shown first and the how-to window second, and this popup closes only
        // after both have been passed to the popup manager.
        SingletonData<PopupManager>.Instance.ShowWindow(window);
        List<SuperclassConfig> superclassList = ConfigHandler<FAQDataHandler>.Instance.SuperclassList;
        // Find returns the first entry with that Id, or null when no entry has it.
        SuperclassConfig superclassData = superclassList.Find(x => x.Id == 8);
        FAQHowToWindow howtowindow = new FAQHowToWindow(superclassData);
        SingletonData<PopupManager>.Instance.ShowWindow(howtowindow);
        CloseBtnEvent();
    }
}
