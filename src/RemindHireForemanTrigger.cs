/*
 * Reminds the player to hire a foreman for a configured manto that is not yet activated while the
 * foreman window is open. Popup show and hide both call CheckCanOperation. CheckTrigger needs the
 * education scene with a ForemanWindow on top, no selected foreman and an empty active list, no
 * activated manto with the configured MantoId, and a way to hire: a package with a positive count
 * or a composable piece the player can afford. The cowboy unlock and guide 8 decide last.
 */
using System.Collections.Generic;
using GameLib.NotificationCenter;

public class RemindHireForemanTrigger : GuideTrigger
{
    private const string HireForemanTriggerKey = "RemindHireForemanTrigger";

    public RemindHireForemanTrigger() :
        base()
    {
        NotificationCenter.Default.Register(
            "PopupWindowOnShowNotification",
            HireForemanTriggerKey,
            HireForemanEvent);
        NotificationCenter.Default.Register(
            "PopupWindowOnHideNotification",
            HireForemanTriggerKey,
            HireForemanEvent);
    }

    private void HireForemanEvent(NotificationMessage msg)
    {
        CheckCanOperation();
    }

    protected override void ClearNotification()
    {
        NotificationCenter.Default.RemoveRegister(
            "PopupWindowOnShowNotification",
            HireForemanTriggerKey,
            HireForemanEvent);
        NotificationCenter.Default.RemoveRegister(
            "PopupWindowOnHideNotification",
            HireForemanTriggerKey,
            HireForemanEvent);
    }

    protected override void CheckTrigger()
    {
        Triggered = false;

        if (EducationUI.EducationNode.educationNode == null)
            return;

        if (!GlobalController.Instance.IsEduScene())
            return;

        IPopupWindow popupWindow = SingletonData<PopupManager>.Instance.GetTopWindow();

        ForemanWindow foremanWindow = popupWindow as ForemanWindow;

        if (foremanWindow == null)
            return;
        // Uses the item count of the window's active list as the emptiness test.
        if (foremanWindow.mainNode.currentNode.foremanData != null ||
            foremanWindow.mainNode.activeList.numItems != 0)
            return;

        List<MantoData> mantoDataList = DataHandler<MantoDataHandler>.Instance.ActivatedMantoDatas;
        // Once the configured manto is activated, the reminder no longer applies.
        MantoData mantoData = mantoDataList.Find(delegate (MantoData x)
        {
            return x.id == GuideConfig.Trigger.MantoId;
        });

        if (mantoData != null)
            return;
        List<CowboyPackageData> showPackDatas = DataHandler<CowboyPackageDataHandler>.Instance.GetShowPackDatas();
        CowboyPackageData packData = showPackDatas.Find(delegate (CowboyPackageData x)
        {
            return x.Count > 0;
        });
        List<CowboyPieceData> pieceDatas = DataHandler<CowboyPieceDataHandler>.Instance.getCowboyPieceDatas();
        // First composable piece in list order.
        CowboyPieceData maxHireCPData = pieceDatas.Find(delegate (CowboyPieceData x)
        {
            return x.CanCompose;
        });
        // 当前金币是否足够招募
        ResourceData gold = DataHandler<ResourceDataHandler>.Instance.GetCacheData(ResourceType.Gold);
        // A package with a positive count skips the gold test; otherwise gold must strictly exceed
        // NeedGold, so NeedGold 300 with 300 gold fails and 301 gold passes.
        if (packData != null ||
            (maxHireCPData != null && maxHireCPData.NeedGold < gold.ShowCount))
        {
            bool cowboyUnlock = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked(
                "cowboy", null);
            bool guideAllComplete = DataHandler<GuideDataHandler>.Instance.GetGuideComplete(8);
            // Both must hold; if the hire condition fails, Triggered keeps the false set at the
            // start.
            Triggered = cowboyUnlock && guideAllComplete;
        }
    }
}
