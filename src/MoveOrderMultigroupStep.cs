/*
 * Turns off bounce-back on the trade list and tweens its scroll position to the top over half a
 * second. The step completes once ScrollToOrderTrade(1) calls back.
 */
using FairyGUI;
using DG.Tweening;

public class MoveOrderMultigroupStep : NPCGuideStep
{
	public override void StepProcess()
	{
		base.StepProcess();

		var tradeNode = EducationUI.EducationNode.educationNode.tradeNode;
		tradeNode.list.scrollPane.bouncebackEffect = false;
		// SetTarget ties the tween to the scroll pane, so DOTween calls that kill by that target
		// can stop it.
		DOTween.To(
			() => { return tradeNode.list.scrollPane.posY;},
			(float x) => {tradeNode.list.scrollPane.SetPosY(x,false);},
			0,
			0.5f
		).SetTarget(tradeNode.list.scrollPane);

		ScrollToOrderTrade(1, delegate{
			StepComplete();
		});
	}
}
