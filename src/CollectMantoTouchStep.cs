/*
 * Guides the player to tap the collect button of the manto whose id an earlier step stored under
 * "mantoId". Preparation centres that manto with list touches blocked. Once the scroll ends, the
 * collect button gets a click handler and the gesture. The player's click removes the handler,
 * drops the button reference and completes the step.
 */
using FairyGUI;

public class CollectMantoTouchStep : NPCGuideStep
{
    private GButton _collectBtn;

    public override void StepPrepare()
    {
        base.StepPrepare();
        int mantoId = DictionaryConvert.intValue(GuideConfig.ExtraData, "mantoId");
        var mantoNode = EducationUI.EducationNode.educationNode.GetChildByTabPage("manto") as EducationUI.MantoNode;
        _mainList = mantoNode.list;
        ForbiddenTouchEffect(_mainList);
        mantoNode.ScrollToCentre(mantoId, delegate
        {
            ScrollToCentreEvent(mantoNode, mantoId);
        });
    }

    private void ScrollToCentreEvent(EducationUI.MantoNode mantoNode, int mantoId)
    {
        if (_isDestroyed)
        {
            return;
        }
        var cellNode = mantoNode.GetMantoCellNode(mantoId);
        _collectBtn = cellNode.activateNode.collectBtn;
        _collectBtn.onClick.Add(CollectBtnEvent);
        SetGestures(_collectBtn, _collectBtn, null);
    }

    private void CollectBtnEvent()
    {
        _collectBtn.onClick.Remove(CollectBtnEvent);
        _collectBtn = null;
        StepComplete();
    }
}
