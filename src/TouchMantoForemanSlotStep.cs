/*
 * Guide step that centres a manto and points the gesture at that cell's foreman add button, with
 * the list's touch effect turned off. The manto id comes from the trigger, or from the guide's
 * extra data under mantoId when the trigger gives 0, and the guide ends if both sources give 0. A
 * GuideInHideGesturesNotification hides the gesture only while this step is the active one.
 */
using UnityEngine;
using DG.Tweening;
using FairyGUI;
using EducationUI;
using ConfigData;





public class TouchMantoForemanSlotStep : NPCGuideStep 
{
	
	public TouchMantoForemanSlotStep():base()
	{
		GameLib.NotificationCenter.NotificationCenter.Default.Register("GuideInHideGesturesNotification", this, (msg)=>
        {
            this.HideGesture();
        });
	}
	
    private void HideGesture(){
		
		bool isGuideStep = IsGuidingStep();
		if (!isGuideStep)
            return;
		
		GlobalController.Instance.HideGesture();
	}
	
	public override void StepProcess()
	{
		base.StepProcess();

        int mantoId = this.GuideConfig.Trigger.MantoId;
		// For example, a trigger id of 0 with extra data mantoId 4 centres manto 4; if the key is
		// missing, the default of 0 ends the guide.
		if (mantoId == 0)
			mantoId = DictionaryConvert.intValue(this.GuideConfig.ExtraData, "mantoId", 0);
 
		if(mantoId == 0)
		{
			StepEnd();
			return;
		}

		MantoNode mantoNode  = EducationNode.educationNode.GetChildByTabPage("manto") as MantoNode;

        _mainList = mantoNode.list;
        ForbiddenTouchEffect(_mainList);

        mantoNode.ScrollToCentre(mantoId, ()=>{
            ScrollToCentreEvent(mantoNode,mantoId);
        });
	}

    private void ScrollToCentreEvent(MantoNode mantoNode, int mantoId)
    {
        // The scroll callback can arrive after the step has stopped, and this check drops it.
        if (_isDestroyed)
            return;
            
        MantoCellNode cellNode = mantoNode.GetMantoCellNode(mantoId);
        GGraph touchNode = cellNode.activateNode.foremanAddButton.guideTouchNode;

        ForemanHireButton activateNode = cellNode.activateNode.foremanAddButton;
        SetGestures(touchNode,activateNode);
    }
}
