/*
 * Guide step that moves the trade node's props list back to its start while preparing and, while
 * processing, points the gesture at the fast speed-up props button for the trigger's target id and
 * turns off the list's touch effect. If the progress node is missing during preparation, the guide
 * ends. A GuideStepInTouchBlockButtonNotification ends the guide while the step is still bound to
 * one.
 */
using UnityEngine;
using FairyGUI;
using EducationUI;
using ConfigData;



public class HintTabSpeedUpPropsGuideStep : NPCGuideStep 
{
    public HintTabSpeedUpPropsGuideStep():base()
    {
        GameLib.NotificationCenter.NotificationCenter.Default.Register("GuideStepInTouchBlockButtonNotification", this, (msg)=>
        {
            this.CheckCanStepEnd();
        });
    }
    
    private void CheckCanStepEnd()
    {
        if(this.GuideConfig != null)
        {
            StepEnd();
        }
    }

    public override void StepPrepare()
	{
		base.StepPrepare();
		
		var chestPropsNode = EducationNode.educationNode.tradeNode.GetProgressNode();
        if(chestPropsNode == null)
        {
            StepEnd();
            return;
        }

        _mainList = chestPropsNode.propsNode.propsList;
        // SetPosX(0, false) jumps the list to its start without animation.
        _mainList.scrollPane.SetPosX(0, false);
    }

	public override void StepProcess()
	{
		base.StepProcess();
		int costId = this.GuideConfig.Trigger.TargetId;
        FastSpeedUpPropsBtn fastSpeedUpPropsBtn = EducationNode.educationNode.tradeNode.GetFastSpeedUpPropsBtn(costId);

        // A missing button skips the gesture, but the list's touch effect is still turned off
        // below.
        if (!ObjectConvert.isNull(fastSpeedUpPropsBtn))
        {
            SetGestures(fastSpeedUpPropsBtn.guideTouch, fastSpeedUpPropsBtn);
        }
        
        ForbiddenTouchEffect(_mainList);
	}
}
