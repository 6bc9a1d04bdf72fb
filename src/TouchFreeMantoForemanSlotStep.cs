/*
 * Guide step that picks the free manto from MantoDataHandler, centres it with the list's touch
 * effect off and, once the scroll finishes, points the gesture at the cell's foreman add button.
 * If there is no free manto, or no cell after the scroll, the guide ends.
 */
using UnityEngine;
using DG.Tweening;
using FairyGUI;
using EducationUI;
using ConfigData;




public class TouchFreeMantoForemanSlotStep : NPCGuideStep 
{
	public TouchFreeMantoForemanSlotStep():base()
	{
		
	}
	
	public override void StepProcess()
	{
		base.StepProcess();
		
		var freeManto = DataHandler<MantoDataHandler>.Instance.getFreeManto();
		if (freeManto == null)
		{
			StepEnd();
			return;
		}
		int mantoId = freeManto.id;
		MantoNode mantoNode  = EducationNode.educationNode.GetChildByTabPage("manto") as MantoNode;

        _mainList = mantoNode.list;
        ForbiddenTouchEffect(_mainList);

		mantoNode.ScrollToCentre(mantoId, ()=>{
            ScrollToCentreEvent(mantoNode,mantoId);
        });
	}

    private void ScrollToCentreEvent(MantoNode mantoNode,int mantoId)
    {
        // The scroll callback can arrive after the step has stopped, and this check drops it.
        if (_isDestroyed)
            return;
        MantoCellNode cellNode = mantoNode.GetMantoCellNode(mantoId);
        if(cellNode == null)
        {
            StepEnd();
            return;
        }
        GGraph touchNode = cellNode.activateNode.foremanAddButton.guideTouchNode;
        ForemanHireButton activateNode = cellNode.activateNode.foremanAddButton;
        SetGestures(touchNode,activateNode);
    }
}
