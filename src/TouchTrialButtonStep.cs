/*
 * In StepPrepare, clears the "GuideTouchTrialStageStep" user default, then finds the trial cell in
 * the battle prepare list. If the cell and its background exist, it locks the list and points the
 * gesture at the background. A missing cell or background ends the step.
 */
using FairyGUI;
using GameLib.Debug;

/// <summary>
/// 点击入口
/// </summary>
public class TouchTrialButtonStep : NPCGuideStep
{
	public override void StepPrepare ()
	{
		base.StepPrepare ();

		// Done before the lookups, so the flag is cleared even when the step ends early below.
		Common.SetBoolToUserDefaults(false,"GuideTouchTrialStageStep");

		var mBattlePrepare = EducationUI.EducationNode.educationNode.battlePrepareNode;
		var trialCell = mBattlePrepare.getBattleRankCellNode(BattleModeType.Trial);
		if(trialCell == null)
		{
			this.StepEnd();
			return;
		}
		GObject touchNode = trialCell.bg;
		if(touchNode == null)
		{
			this.StepEnd();
			return;
		}

		_mainList = mBattlePrepare.list;
		this.ForbiddenTouchEffect(_mainList);
		this.SetGestures(touchNode, touchNode);
	}
}
