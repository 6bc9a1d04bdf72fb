/*
 * Runs only when the top window is a TrialWindow that supplies a guide trial cell with a guide
 * touch node; any missing link ends the step. Otherwise the trial list is locked and the gesture
 * goes on that node.
 */
using FairyGUI;

/// <summary>
/// 要打开试炼窗口，并找到试炼关卡才进行
/// </summary>
public class TouchTrialStageButtonStep : NPCGuideStep
{
	public override void StepPrepare ()
	{
		base.StepPrepare ();

		// The as-cast is null both when no window is open and when another window is on top.
		var trialWindow = GetTopWindow() as TrialWindow;
		if(trialWindow == null)
		{
			this.StepEnd();
			return;
		}

		TrialUI.TrialCellNode trialCell = trialWindow.GetGuideTrialCellNode();
		if(trialCell == null)
		{
			this.StepEnd();
			return;
		}

		GObject touchNode = trialCell.guideTouchNode;
		if(touchNode == null)
		{
			this.StepEnd();
			return;
		}

		// 位置锁死
		_mainList = trialWindow.mainNode.trialList;
		this.ForbiddenTouchEffect(_mainList);
		this.SetGestures(touchNode, touchNode);
	}
}
