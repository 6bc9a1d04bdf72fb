/*
 * Guide step for unlocking a manto. It takes the trigger's manto id, adding one in guide 51, and
 * makes the cell's lock and unlocked nodes visible. Otherwise it centres the cell with the touch
 * effect off and then keeps pointing the gesture at the cell's unlock touch node. A missing cell
 * at the start, or a missing node or cell on any tick, ends the guide.
 */
using UnityEngine;
using DG.Tweening;
using FairyGUI;
using EducationUI;
using ConfigData;



public class TouchMantoUnlockStep : NPCGuideStep 
{
    private int _mantoId;
    public TouchMantoUnlockStep():base()
	{
        
		
	}
	
	public override void StepProcess()
	{
		base.StepProcess();
        
        _mantoId = this.GuideConfig.Trigger.MantoId;
        
        // For example, trigger manto 3 in guide 51 gives manto 4.
        if(this.GuideConfig.GuideData.GuideConfig.Id == 51)
        {
            _mantoId++;
        }
        
        MantoNode mantoNode  = EducationNode.educationNode.GetChildByTabPage("manto") as MantoNode;
        MantoCellNode cellNode = mantoNode.GetMantoCellNode(_mantoId);
        if(cellNode == null)
        {
            StepEnd();
            return;
        }
        
        cellNode.lockNode.visible = true;
        cellNode.unlockedNode.visible = true;

        // An already activated cell completes at once and skips the scroll and delayed gesture
        // below.
        if (cellNode.MantoData.Status == MantoStatus.Activate)
        {
            StepComplete();
            return;
        }

        _mainList = mantoNode.list;
        ForbiddenTouchEffect(_mainList);

        mantoNode.ScrollToCentre(_mantoId, updatePos);
	}

    private void updatePos()
    {
        // A repeat count of 0 keeps the timer firing every 0.5 seconds, and ticks after Stop
        // return at the _isDestroyed check.
        Timers.inst.Add(0.5f, 0, touchCellNode);
    }

    private void touchCellNode(object param = null)
    {
        if (_isDestroyed)
			return;
		
		MantoNode mantoNode  = EducationNode.educationNode.GetChildByTabPage("manto") as MantoNode;
		if(mantoNode == null)
		{
			// Here a missing node ends the guide on that tick instead of just skipping the tick.
			StepEnd();
			return;
		}
		
		MantoCellNode cellNode = mantoNode.GetMantoCellNode(_mantoId);
		if(cellNode == null)
		{
			StepEnd();
			return;
		}
		
		GGraph touchNode = cellNode.guideTouchUnlockNode;
        SetGestures(touchNode, cellNode.unlockedNode);
    }
}
