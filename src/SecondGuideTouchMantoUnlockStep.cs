/*
 * Guide step that centres the locked manto returned by MantoDataHandler and turns off its list's
 * touch effect. After the scroll, a repeating half-second timer points the gesture at that cell's
 * unlock touch node. A missing locked manto or cell ends the guide, and ClearGuideData stops the
 * timer.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using FairyGUI;
using EducationUI;
using ConfigData;






public class SecondGuideTouchMantoUnlockStep : NPCGuideStep 
{
    private int _mantoId;
    public SecondGuideTouchMantoUnlockStep():base()
	{
        
		
	}
	
	public override void StepProcess()
	{
		base.StepProcess();

        var mantoData = DataHandler<MantoDataHandler>.Instance.GetLockedMantoData();
        if(mantoData == null)
        {
            StepEnd();
            return;
        }
        
        _mantoId = mantoData.id;
        
        MantoNode mantoNode  = EducationNode.educationNode.GetChildByTabPage("manto") as MantoNode;
        // The cell is looked up before scrolling so that a manto without a cell ends the guide at
        // once.
        MantoCellNode cellNode = mantoNode.GetMantoCellNode(_mantoId);

        if(cellNode == null)
        {
            StepEnd();
            return;
        }

        _mainList = mantoNode.list;
        ForbiddenTouchEffect(_mainList);
        
        mantoNode.ScrollToCentre(_mantoId, updatePos);
	}

    private void updatePos()
    {
        // The repeat count of 0 keeps the timer firing every 0.5 seconds, placing the gesture on
        // the cell again on each tick until the timer is removed.
        Timers.inst.Add(0.5f, 0, touchCellNode);
    }

    private void touchCellNode(object param = null)
    {
        // Ticks after Stop return here, and a missing node or cell only skips that tick.
        if (_isDestroyed)
			return;
		
		MantoNode mantoNode  = EducationNode.educationNode.GetChildByTabPage("manto") as MantoNode;
		if(mantoNode == null)
		{
			return;
		}
		
		MantoCellNode cellNode = mantoNode.GetMantoCellNode(_mantoId);
		if(cellNode == null)
		{
			return;
		}
		
		GGraph touchNode = cellNode.guideTouchUnlockNode;
        SetGestures(touchNode, cellNode.unlockedNode);
    }

	public override void ClearGuideData()
	{
		Timers.inst.Remove(touchCellNode);
		base.ClearGuideData();
	}
}
