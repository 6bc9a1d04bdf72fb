/*
 * Scrolls the battle prepare list to centre the trial entry, then, in that callback, plays the
 * trial cell's unlock animation. The step completes when the animation's callback runs. A missing
 * cell ends the step.
 */
using FairyGUI;
using GameLib.Debug;
using DG.Tweening;

/// <summary>
/// 如果第一次解锁试炼(ALPHA内侧)，需要等待解锁动画
/// 
/// 目前的逻辑是：解锁了试炼才有这个步骤
/// </summary>
public class WaitUnlockTrialAnimationStep : NPCGuideStep
{
	public override void StepPrepare ()
	{
		base.StepPrepare ();

		// 等待试项出现滚动列表滚动结束后，开始流程
		// 先滚动到中间去
		var mBattlePrepare = EducationUI.EducationNode.educationNode.battlePrepareNode;
		mBattlePrepare.ScrollToCentre(BattleModeType.Trial, delegate {

			// The lookup happens inside the scroll callback, so it sees the list after scrolling
			// has finished.
			var trialCell = mBattlePrepare.getBattleRankCellNode(BattleModeType.Trial);
			if(trialCell == null)
			{
				this.StepEnd();
				return;
			}

			// 开始准备播放解锁动画
			trialCell.guidePlayUnlockAni = true;
			trialCell.playLeagueUnlockAnimation(()=>{
				this.StepComplete();
			});
		});


	}
}
