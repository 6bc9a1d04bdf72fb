/*
 * Decides whether the guide should prompt hiring a foreman while the foreman window is open and
 * empty. Showing a popup and a guide-step hire check both call CheckCanOperation. CheckTrigger
 * needs the education scene with a ForemanWindow on top, no selected foreman and an empty foreman
 * list, then a way to hire: a package with a positive count or a composable piece the player can
 * afford. Only then are the cowboy unlock and guide 8 consulted.
 */
using System.Collections.Generic;
using GameLib.NotificationCenter;

public class HireForemanTrigger : GuideTrigger
{
    private const string HireForemanTriggerKey = "HireForemanTrigger";

    public HireForemanTrigger() :
        base()
    {
        NotificationCenter.Default.Register(
            "PopupWindowOnShowNotification",
            HireForemanTriggerKey,
            HireForemanEvent);
        NotificationCenter.Default.Register(
            "GuideStepCheckForemanWindowHireNotification",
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
            "GuideStepCheckForemanWindowHireNotification",
            HireForemanTriggerKey,
            HireForemanEvent);
        NotificationCenter.Default.RemoveRegister(
            "PopupWindowOnShowNotification",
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
        // Any selected foreman or any listed foreman ends the check.
        if (foremanWindow.mainNode.currentNode.foremanData != null ||
            foremanWindow.mainNode.getForemanDatas().Count != 0)
            return;
        List<CowboyPackageData> showPackDatas = DataHandler<CowboyPackageDataHandler>.Instance.GetShowPackDatas();
        // First package with a positive count, or null when there is none.
        CowboyPackageData packData = showPackDatas.Find(delegate (CowboyPackageData x)
        {
            return x.Count > 0;
        });
        List<CowboyPieceData> pieceDatas = DataHandler<CowboyPieceDataHandler>.Instance.getCowboyPieceDatas();
        // First piece that can be composed, in list order.
        CowboyPieceData maxHireCPData = pieceDatas.Find(delegate (CowboyPieceData x)
        {
            return x.CanCompose;
        });
        // 当前金币是否足够招募
        ResourceData gold = DataHandler<ResourceDataHandler>.Instance.GetCacheData(ResourceType.Gold);
        // A package alone suffices; otherwise gold must strictly exceed the piece's cost, so
        // NeedGold 500 with 500 gold fails and 501 gold passes.
        if (packData != null ||
            (maxHireCPData != null && maxHireCPData.NeedGold < gold.ShowCount))
        {
            bool cowboyUnlock = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked(
                "cowboy", null);
            bool guideAllComplete = DataHandler<GuideDataHandler>.Instance.GetGuideComplete(8);
            // Both must hold; if the hire condition above fails, Triggered keeps the false set at
            // the start.
            Triggered = cowboyUnlock && guideAllComplete;
        }
    }
}
