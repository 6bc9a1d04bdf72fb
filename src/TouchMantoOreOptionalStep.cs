/*
 * Guide step that centres the trigger's manto with the list's touch effect off and, after the
 * scroll, points the gesture at the cell's guide touch node. A
 * GuideStepInTouchBlockButtonNotification ends the guide while the step is still bound to one. The
 * step has no check for a missing cell.
 */
using UnityEngine;
using DG.Tweening;
using FairyGUI;
using EducationUI;
using ConfigData;

public class TouchMantoOreOptionalStep : NPCGuideStep 
{
    public TouchMantoOreOptionalStep():base()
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
    
    public override void StepProcess()
	{
		base.StepProcess();
        
        int mantoId = this.GuideConfig.Trigger.MantoId;

        MantoNode mantoNode  = EducationNode.educationNode.GetChildByTabPage("manto") as MantoNode;

        mantoNode.ScrollToCentre(mantoId, ()=>
        {
            // Skips the gesture if the step stopped before the scroll finished.
            if (_isDestroyed)
			    return;

            MantoCellNode cellNode = mantoNode.GetMantoCellNode(mantoId);
            
            GGraph touchNode = cellNode.guideTouchNode;
            SetGestures(touchNode, touchNode);
            
            
        });
        // The touch effect is turned off right after the scroll starts, while the gesture waits
        // for the scroll callback.
        _mainList = mantoNode.list;
        ForbiddenTouchEffect(_mainList);
	}
}
