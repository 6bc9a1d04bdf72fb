/*
 * Guide step whose StepProcess only calls the NPCGuideStep version and adds nothing of its own.
 */
using UnityEngine;
using DG.Tweening;
using FairyGUI;
using EducationUI;
using ConfigData;


public class WaitProduceOreStep : NPCGuideStep 
{
    public WaitProduceOreStep():base()
    {
            
    }
    
	public override void StepProcess()
	{
		base.StepProcess();
        
	}

}
