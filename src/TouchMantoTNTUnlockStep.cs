/*
 * Guide step that takes the trigger's manto id, adds one when the guide id is 51, and makes the
 * cell's lock and unlocked nodes visible. It then centres the cell and polls every half second.
 * Once the cell's manto is Activate the step completes; until then the gesture is placed on the
 * TNT touch node. A missing cell at the start ends the guide.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using FairyGUI;
using EducationUI;
using ConfigData;


public class TouchMantoTNTUnlockStep : NPCGuideStep 
{
    private int _mantoId;
	public TouchMantoTNTUnlockStep():base()
	{
        
		
	}
	
	public override void StepProcess()
	{
		base.StepProcess();
        
        _mantoId = this.GuideConfig.Trigger.MantoId;
        
        // For example, trigger manto 3 in guide 51 targets manto 4, while any other guide keeps
        // manto 3.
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
        
        // Both nodes are made visible before scrolling, whatever state the cell is in.
        cellNode.lockNode.visible = true;
        cellNode.unlockedNode.visible = true;

		_mainList = mantoNode.list;
        ForbiddenTouchEffect(_mainList);

        mantoNode.ScrollToCentre(_mantoId, updatePos);
	}

    private void updatePos()
    {
        Timers.inst.Add(0.5f, 0, touchCellNode);
    }

    private void touchCellNode(object param = null)
    {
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

		// Checked on every tick, so the step completes as soon as the manto becomes active; later
		// ticks call StepComplete again, but it returns early once Status is Complete.
		if (cellNode.MantoData.Status == MantoStatus.Activate)
		{
			StepComplete();
			return;
		}
		
		GGraph touchNode = cellNode.guideTouchTNTNode;
        SetGestures(touchNode, cellNode.unlockedNode);
    }

	public override void ClearGuideData()
	{
		// Stops the repeating timer before the guide is detached.
		Timers.inst.Remove(touchCellNode);
		base.ClearGuideData();
	}
}
