/*
 * Guide step that looks for an activated manto, with an id at or below the trigger's manto id,
 * that has no foreman, and points the gesture at its foreman add button on a repeating half-second
 * timer. If the cell would first need scrolling, the guide ends instead of scrolling to it. The
 * guide also ends when a placed gesture's y position is at or below 160 or at or above 2500.
 * Completing or ending removes the timer, and ending also makes the education node re-check its
 * add-foreman and upgrade-foreman reminders. Hide-gesture and block-button notifications hide the
 * gesture or end the guide.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using FairyGUI;
using EducationUI;
using ConfigData;


public class TouchSecondMantoForemanSlotStep : NPCGuideStep 
{
	private int _mantoId;
	/// <summary>
	/// Limits on the guide gesture's y position, checked right after each placement.
	/// </summary>
	private float minHeight = 160;
	private float maxHeight = 2500;

	public TouchSecondMantoForemanSlotStep():base()
	{
		GameLib.NotificationCenter.NotificationCenter.Default.Register("GuideInHideGesturesNotification", this, (msg)=>
        {
            this.HideGesture();
        });
		
		GameLib.NotificationCenter.NotificationCenter.Default.Register("GuideStepInTouchBlockButtonNotification", this, (msg)=>
        {
            this.CheckCanStepEnd();
        });
	}
	
	private void HideGesture(){
		
		bool isGuideStep = IsGuidingStep();
		if (!isGuideStep)
            return;
		
		GlobalController.Instance.HideGesture();
	}
	
	private void CheckCanStepEnd()
    {
        if(this.GuideConfig != null)
        {
            StepEnd();
        }
    }
	
	public override void StepComplete () 
	{
		// Removing the timer first means no later tick places a gesture for a completed step.
		Timers.inst.Remove(touchCellNode);	
		base.StepComplete();
	}
	
	public override void StepEnd () 
	{
		// Runs the reminder checks before the base StepEnd stops the step and ends the guide; they
		// are skipped if the education node is gone.
		Timers.inst.Remove(touchCellNode);
		if(EducationNode.educationNode != null)
		{
			EducationNode.educationNode.CheckHasToRemainAddForeman();
			EducationNode.educationNode.CheckHasToRemainUpgradeForeman();
		}
		
		base.StepEnd ();
	}
	
	public override void StepProcess()
	{
		base.StepProcess();
		
		// Stays 0 when no manto qualifies.
		_mantoId = 0;
		int currentMantoId = this.GuideConfig.Trigger.MantoId;//枚举出一个小于等于当前状态的ID
		List<MantoData> mantos = DataHandler<MantoDataHandler>.Instance.ActivatedMantoDatas;//点亮的地图
		mantos.Sort((x, y) =>
		{
			return -x.id.CompareTo(y.id);
		});
		
		// With ids in descending order each match overwrites the last, so the lowest qualifying id
		// wins. For example, activated mantos 5, 3 and 2 with a trigger id of 4 and no foremen
		// give 2.
		foreach (MantoData mantoData in mantos)
		{
			ForemanData foremanData = DataHandler<ForemanDataHandler>.Instance.GetForemanByMantoId(mantoData.id);//拥有武将召唤师的地图
			if (mantoData.id <= currentMantoId && ObjectConvert.isNull(foremanData))
			{
				_mantoId = mantoData.id;
			}
		}

		MantoNode mantoNode  = EducationNode.educationNode.GetChildByTabPage("manto") as MantoNode;

		_mainList = mantoNode.list;
        ForbiddenTouchEffect(_mainList);

		// A cell that needs scrolling ends the guide; otherwise the timer places the gesture every
		// 0.5 seconds until it is removed.
		bool needScroll = mantoNode.CheckNeedScroll(_mantoId);
		if (needScroll)
		{
			StepEnd();
		}else{
			Timers.inst.Add(0.5f, 0, touchCellNode);
		}
	}

	private void touchCellNode(object param = null)
	{
		if (_isDestroyed)
			return;

		MantoNode mantoNode = EducationNode.educationNode.GetChildByTabPage("manto") as MantoNode;
		if (mantoNode == null)
		{
			StepEnd();
			return;
		}

		MantoCellNode cellNode = mantoNode.GetMantoCellNode(_mantoId);
		if (cellNode == null)
		{
			StepEnd();
			return;
		}


		GGraph touchNode = cellNode.activateNode.foremanAddButton.guideTouchNode;
		if (touchNode == null)
		{
			StepEnd();
			return;
		}
		ForemanHireButton activateNode = cellNode.activateNode.foremanAddButton;
		if (activateNode == null)
		{
			StepEnd();
			return;
		}

		SetGestures(touchNode, activateNode);
		
		// Read right after SetGestures, so it is where this tick placed the gesture; for example,
		// y = 100 is at or below 160 and ends the guide.
		float pointY = GlobalController.Instance.GuideLayer.guideGesture.y;
		if(pointY <= minHeight || pointY >= maxHeight)
		{
			StepEnd();
		}
	}

	public override void ClearGuideData()
	{
		// Stops the repeating timer before the guide is detached.
		Timers.inst.Remove(touchCellNode);
		base.ClearGuideData();
	}
}
