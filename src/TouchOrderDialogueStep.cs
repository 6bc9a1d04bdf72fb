/*
 * Turns off bounce-back on the trade list and tweens its vertical scroll position from the current
 * value to 450 over 0.5 seconds. It then runs ScrollToOrderTrade. CanTouchEvent returns false.
 */
using FairyGUI;
using DG.Tweening;

public class TouchOrderDialogueStep : NPCDialogueStep
{
    public override void StepProcess()
    {
        base.StepProcess();
        var tradeNode = EducationUI.EducationNode.educationNode.tradeNode;
        tradeNode.list.scrollPane.bouncebackEffect = false;
        DOTween.To(() =>
        {
            return tradeNode.list.scrollPane.posY;
        }, (x =>
        {
            tradeNode.list.scrollPane.SetPosY(x, false);
        })
        , 450, 0.5f).SetTarget(tradeNode.list.scrollPane);
        ScrollToOrderTrade();
    }

    public override bool CanTouchEvent()
    {
        return false;
    }
}
