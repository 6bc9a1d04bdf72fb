/*
 * Guide step that prompts the player to unlock a locked manto once they can afford it. It looks up
 * the locked manto, checks its first unlock cost against what the player owns, and scrolls that
 * manto to the centre, after which a half-second timer points the gesture at its unlock touch
 * node. If no manto is locked or the cost is not met, the step stays in Process with no gesture. A
 * block-button or manto-unlock-button notification ends the guide while the step is still bound to
 * one.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using FairyGUI;
using EducationUI;
using ConfigData;



public class RemindToTouchMantoStep : NPCGuideStep 
{
	/// <summary>
	/// Set in StepProcess and read by each timer tick.
	/// </summary>
	private int _mantoId;

	public RemindToTouchMantoStep():base()
	{
		GameLib.NotificationCenter.NotificationCenter.Default.Register("GuideStepInTouchBlockButtonNotification", this, (msg)=>
        {
            this.CheckCanStepEnd();
        });
        
        GameLib.NotificationCenter.NotificationCenter.Default.Register("GuideStepInTouchMantoUnlockButtonNotification", this, (msg)=>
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
		
		MantoData mantoData = DataHandler<MantoDataHandler>.Instance.GetLockedMantoData();
		if(mantoData == null)
		{
			return;
		}
		
		int unlockCostId = mantoData.unlockCostId;
		ObjectKeyCount objectKeyCount = ConfigHandler<CostDataHandler>.Instance.GetFirstCost(unlockCostId);
		ServerErrorCode error = ConfigHandler<ObjectDataHandler>.Instance.CheckEnough(objectKeyCount);
		// Any result other than OK means the cost cannot be paid, so no scroll or gesture happens.
		if(error != ServerErrorCode.OK)
		{
			return;
		}

        _mantoId = mantoData.id;
        MantoNode mantoNode  = EducationNode.educationNode.GetChildByTabPage("manto") as MantoNode;
        mantoNode.ScrollToCentre(mantoData.id, updatePos);
	}

    private void updatePos()
    {
        // In FairyGUI Timers a repeat count of 0 means unlimited, so touchCellNode runs every 0.5
        // seconds and places the gesture again each time until the timer is removed.
        Timers.inst.Add(0.5f, 0, touchCellNode);
    }

    private void touchCellNode(object param = null)
    {
        // The repeating timer keeps firing after Stop until ClearGuideData removes it, and this
        // check makes those ticks do nothing.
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

		GGraph touchNode = cellNode.guideTouchUnlockNode;
        SetGestures(touchNode, cellNode.unlockedNode);
    }

	public override void ClearGuideData()
	{
		// The repeating timer is removed before the guide is detached, so touchCellNode is no
		// longer scheduled.
		Timers.inst.Remove(touchCellNode);
		base.ClearGuideData();
	}
}
