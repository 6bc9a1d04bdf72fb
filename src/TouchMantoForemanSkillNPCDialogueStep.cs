/*
 * Guide step that blocks touch events until its dialogue text has finished. It then centres the
 * trigger's manto, allows touches and points the gesture at the foreman skill button's background.
 * When CommonConfig.supportAutoLine is true, the step completes right after placing the gesture.
 */
using UnityEngine;
using DG.Tweening;
using FairyGUI;
using EducationUI;
using ConfigData;

public class TouchMantoForemanSkillNPCDialogueStep : NPCGuideStep 
{
	private bool _canTouchEvent;
	
	public TouchMantoForemanSkillNPCDialogueStep():base()
	{
	}
	
	public override void StepPrepare()
	{
		// Reset before every prepare, so CanTouchEvent returns false until the scroll after the
		// dialogue finishes.
		_canTouchEvent = false;
		base.StepPrepare();
	}
	
	public override bool CanTouchEvent()
	{
		return _canTouchEvent;
	}
	
	public override void ShowTextEndEvent()
	{
		base.ShowTextEndEvent();

		int mantoId = this.GuideConfig.Trigger.MantoId;

		MantoNode mantoNode = EducationNode.educationNode.GetChildByTabPage("manto") as MantoNode;
		mantoNode.ScrollToCentre(mantoId, () =>
		{
			if (_isDestroyed)
				return;

			// Set only after scrolling, so touches stay blocked through both the dialogue and the
			// scroll.
			_canTouchEvent = true;

			MantoCellNode cellNode = mantoNode.GetMantoCellNode(mantoId);
			ButtonUI.ForemanActivateButton btn = cellNode.activateNode.foremanNode.skillButton as ButtonUI.ForemanActivateButton;

			GGraph touchNode = btn.guideTouchNode;
			GLoader btnNode = btn.background;
			SetGestures(touchNode, btnNode);
			
            if(CommonConfig.supportAutoLine == true)
            {
                StepComplete();
            }

		});

		_mainList = mantoNode.list;
		ForbiddenTouchEffect(_mainList);
	}
}
