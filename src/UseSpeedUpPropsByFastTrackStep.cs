/*
 * Prepares the trade page for the fast-track speed-up prompt. It resets the chest progress props
 * list to the left and disables trade list bounce-back. It then tweens the trade list to y 840
 * over 0.5 seconds and runs ScrollToOrderTrade.
 */
using FairyGUI;
using DG.Tweening;

public class UseSpeedUpPropsByFastTrackStep : NPCDialogueStep
{
    public override void StepProcess()
    {
        base.StepProcess();
        var tradeNode = EducationUI.EducationNode.educationNode.tradeNode;
        var chestProgsNode = tradeNode.GetProgressNode();
        _mainList = chestProgsNode.propsNode.propsList;
        _mainList.scrollPane.SetPosX(0, false);
        tradeNode.list.scrollPane.bouncebackEffect = false;
        DOTween.To(() =>
        {
            return tradeNode.list.scrollPane.posY;
        }, (x =>
        {
            tradeNode.list.scrollPane.SetPosY(x, false);
        })
        , 840, 0.5f).SetTarget(tradeNode.list.scrollPane);
        ScrollToOrderTrade();
    }

    /// <summary>
    /// Decides where the gesture points. After GotoTradeOrderEvent it looks up the fast speed-up
    /// button for the order whose id is the trigger's TargetId. It puts the gesture on that
    /// button's guideTouch area, and a missing button calls StepEnd.
    /// </summary>
    public override void PointToTouchArea()
    {
        int orderID = GuideConfig.Trigger.TargetId;

        EducationUI.EducationNode.educationNode.GotoTradeOrderEvent();
        var fastTrackTouchNode = EducationUI.EducationNode.educationNode.tradeNode.GetFastSpeedUpPropsBtn(orderID);
        if (!ObjectConvert.isNull(fastTrackTouchNode))
        {
            SetGestures(fastTrackTouchNode.guideTouch, fastTrackTouchNode, null);
        }
        else
        {
            StepEnd();
        }
    }
}
