/*
 * Guide step that chooses a manto that has a foreman, centres it and points the gesture at the
 * cell's foreman guide touch node, with the hire button as the highlighted node. A
 * GuideInHideGesturesNotification hides the gesture, but only while this step is the active step
 * of the active guide.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using FairyGUI;
using EducationUI;
using ConfigData;

public class TouchMantoForemanNodeStep : NPCGuideStep 
{
	
	public TouchMantoForemanNodeStep():base()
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
		
		MantoNode mantoNode  = EducationNode.educationNode.GetChildByTabPage("manto") as MantoNode;
		
		// Only foremen with a non-zero MantoId are kept, and at least one must exist because index
		// 0 is read below.
		List<ForemanData> foremanList = DataHandler<ForemanDataHandler>.Instance.GetForemanList(x => x.MantoId != 0);
		// Sorts by grade ascending and, within one grade, by manto id descending. For example,
		// grade 1 on manto 3, grade 1 on manto 7 and grade 2 on manto 1 sort as 7, 3, 1, so manto
		// 7 is chosen.
		foremanList.Sort((x, y) =>
		 {
			 int result_grade = x.Grade.CompareTo(y.Grade);
			 if(result_grade == 0){
				 return -x.MantoId.CompareTo(y.MantoId);
			 }else{
				 return result_grade;
			 }
		 });
		
		int mantoId = foremanList[0].MantoId;

		mantoNode.ScrollToCentre(mantoId, ()=>{
            ScrollToCentreEvent(mantoNode,mantoId);
        });

        _mainList = mantoNode.list;
        ForbiddenTouchEffect(_mainList);
	}

    private void ScrollToCentreEvent(MantoNode mantoNode,int mantoId)
    {
        // The scroll callback can arrive after the step has stopped, and this check drops it.
        if (_isDestroyed)
            return;
        
        MantoCellNode cellNode = mantoNode.GetMantoCellNode(mantoId);
		ForemanHireButton hireNode = cellNode.activateNode.foremanAddButton;
		GGraph touchNode = cellNode.activateNode.foremanNode.guideTouchNode;//跳转指引      
        SetGestures(touchNode, hireNode);
    }

	
}
