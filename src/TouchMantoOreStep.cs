/*
 * Guide step that centres the trigger's manto, turns off the list's touch effect and, after the
 * scroll, points the gesture at the cell's guide touch node, which is also used as the highlighted
 * node.
 */
using UnityEngine;
using DG.Tweening;
using FairyGUI;
using EducationUI;
using ConfigData;



public class TouchMantoOreStep : NPCGuideStep 
{
    public TouchMantoOreStep():base()
    {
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

            //默认地图上开启的矿点可以用两种方式开启，这里优先只指向一种开启方式
            GGraph touchNode = cellNode.guideTouchNode;
            SetGestures(touchNode, touchNode);
            
            
        });
        _mainList = mantoNode.list;
        ForbiddenTouchEffect(_mainList);
	}
}
