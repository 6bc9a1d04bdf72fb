/*
 * Guide step driven by the MantoUnlockResult notification rather than by its own StepProcess. Each
 * time the notification arrives, the step looks up the unlocked manto and centres its cell with
 * the list's touch effect off. A repeating half-second timer then places the gesture on the cell's
 * TNT touch node. No unlocked manto or no cell ends the guide, and ClearGuideData stops the timer.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using FairyGUI;
using EducationUI;
using ConfigData;

public class TouchMantoTNTStep : NPCGuideStep 
{
    /// <summary>
    /// Id of the unlocked manto, set by the notification handler and read by each timer tick.
    /// </summary>
    private int _mantoId;
	public TouchMantoTNTStep():base()
	{
        GameLib.NotificationCenter.NotificationCenter.Default.Register("MantoUnlockResult", this, (msg)=>
        {
            MantoData unlockMantoData = DataHandler<MantoDataHandler>.Instance.GetUnlockedMantoData();
            if(unlockMantoData == null)
            {
                StepEnd();
                return;
            }
            
            _mantoId = unlockMantoData.id;
            
            MantoNode mantoNode  = EducationNode.educationNode.GetChildByTabPage("manto") as MantoNode;
            MantoCellNode cellNode = mantoNode.GetMantoCellNode(_mantoId);
            if(cellNode == null)
            {
                StepEnd();
                return;
            }

            _mainList = mantoNode.list;
            ForbiddenTouchEffect(_mainList);

            mantoNode.ScrollToCentre(_mantoId, updatePos);
        });
		
	}

    private void updatePos()
    {
        // A repeat count of 0 keeps the timer firing every 0.5 seconds until ClearGuideData
        // removes it.
        Timers.inst.Add(0.5f, 0, touchCellNode);
    }

	public override void ClearGuideData()
	{
		Timers.inst.Remove(touchCellNode);
		base.ClearGuideData();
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
        if (cellNode == null)
		{
			return;
		}
		
		GGraph touchNode = cellNode.guideTouchTNTNode;
        SetGestures(touchNode, cellNode.unlockedNode);
    }
}
