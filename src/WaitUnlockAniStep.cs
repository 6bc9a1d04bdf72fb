/*
 * Guide step that, while preparing, finds the trigger's manto cell, using the next id in guide 51,
 * and completes at once when that cell is not marked isGuideUnlocked. A missing manto node or cell
 * ends the guide.
 */
using UnityEngine;
using DG.Tweening;
using FairyGUI;
using EducationUI;
using ConfigData;




public class WaitUnlockAniStep : NPCGuideStep 
{
	public WaitUnlockAniStep():base()
	{
		
	}
	
	public override void StepPrepare()
	{
		base.StepPrepare();
        
        int mantoId = this.GuideConfig.Trigger.MantoId;
        
        // For example, trigger manto 3 in guide 51 checks manto 4.
        if(this.GuideConfig.GuideData.GuideConfig.Id == 51)
        {
            mantoId++;
        }

        MantoNode mantoNode = EducationNode.educationNode.GetChildByTabPage("manto") as MantoNode;
        if(mantoNode == null)
        {
            StepEnd();
            return;
        }

        MantoCellNode cellNode = mantoNode.GetMantoCellNode(mantoId);
        if(cellNode == null)
        {
            StepEnd();
            return;
        }

        // When isGuideUnlocked is true, preparation ends here without completing the step.
        if (!cellNode.isGuideUnlocked)
        {
            StepComplete();
        }
	}
}
