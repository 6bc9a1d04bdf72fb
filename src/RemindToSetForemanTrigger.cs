/*
 * Reminds the player to place a foreman in an empty manto on the manto tab. Only the guide-step
 * notification starts the check. CheckTrigger requires the manto tab, no drag on the current list,
 * no popup at the top of the FairyGUI root, an activated manto at or below the configured MantoId
 * that has no foreman, that manto visible without scrolling, and guide 8 complete.
 */
using System.Collections.Generic;
using FairyGUI;
using GameLib.NotificationCenter;

public class RemindToSetForemanTrigger : GuideTrigger
{
    private const string RemindToSetForemanTriggerKey = "RemindToSetForemanTrigger";

    public RemindToSetForemanTrigger() :
        base()
    {
        NotificationCenter.Default.Register(
            "GuideStepInRemindToSetForemanNotification",
            RemindToSetForemanTriggerKey,
            RemindToSetEvent);
    }

    private void RemindToSetEvent(NotificationMessage msg)
    {
        CheckCanOperation();
    }

    protected override void ClearNotification()
    {
        NotificationCenter.Default.RemoveRegister(
            "GuideStepInRemindToSetForemanNotification",
            RemindToSetForemanTriggerKey,
            RemindToSetEvent);
    }

    protected override void CheckTrigger()
    {
        Triggered = false;

        if (EducationUI.EducationNode.educationNode == null)
            return;

        if (EducationUI.EducationNode.educationNode.page.selectedPage != "manto")
            return;

        // Skipped while the current list's scroll pane is being dragged.
        if (ScrollPane.draggingPane == EducationUI.EducationNode.educationNode.currentList.scrollPane)
            return;

        // Reads the top window from the FairyGUI root instead of the popup manager.
        IPopupWindow popupWindow = GRoot.inst.GetTopWindow() as IPopupWindow;

        if (popupWindow != null)
            return;

        int mantoId = GuideConfig.Trigger.MantoId;

        List<MantoData> canSetDataList = DataHandler<MantoDataHandler>.Instance.ActivatedMantoDatas;
        // Sorted by id in descending order, so the loop finds the highest eligible id: with
        // MantoId 5 and activated ids 7, 4 and 2, where 4 has no foreman, 7 is skipped for
        // exceeding 5 and canSetId becomes 4.
        canSetDataList.Sort(delegate (MantoData x, MantoData y)
                {
                    return -x.id.CompareTo(y.id);
                });
        bool resCanSet = false;
        int canSetId = 0;
        foreach (MantoData data in canSetDataList)
        {
            ForemanData foreman = DataHandler<ForemanDataHandler>.Instance.GetForemanByMantoId(data.id);

            if (data.id <= mantoId && ObjectConvert.isNull(foreman))
            {
                resCanSet = true;
                canSetId = data.id;
                break;
            }
        }
        if (!resCanSet)
            return;

        // The selected page is "manto" at this point, so this fetches the manto tab's child node.
        EducationUI.MantoNode mantoNode = EducationUI.EducationNode.educationNode.GetChildByTabPage(EducationUI.EducationNode.educationNode.page.selectedPage) as EducationUI.MantoNode;

        // A manto that would first have to be scrolled into view does not trigger.
        bool needScroll = mantoNode.CheckNeedScroll(canSetId);
        if (needScroll)
            return;
        // 教学未完成，不开启
        bool complete = DataHandler<GuideDataHandler>.Instance.GetGuideComplete(8);
        if (!complete)
            return;

        Triggered = true;
    }
}
