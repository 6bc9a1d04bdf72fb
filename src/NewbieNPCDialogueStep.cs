/*
 * Shows a separate copy of the ground NPC button for the length of the dialogue. Preparation
 * copies position and humanData from the existing ground button and attaches a Spine "Npc1"
 * animation that plays "guide" then "hold1". It then adds the copy to the education node.
 * Completion hides the newbie mask, makes the original ground button visible again and disposes of
 * the copy.
 */
using Spine;
using Spine.Unity;
using FairyGUI;

public class NewbieNPCDialogueStep : NPCDialogueStep
{
    private SkeletonAnimation _sa = null;
    private EducationUI.NpcButton _node;

    public override void StepPrepare()
    {
        base.StepPrepare();
        if (EducationUI.EducationNode.educationNode != null)
        {
            _node = EducationUI.NpcButton.CreateInstance();
            EducationUI.NpcButton nowNode = EducationUI.EducationNode.educationNode.groundNode.npcButton;
            _node.position = nowNode.position;
            _node.humanData = nowNode.humanData;
            _sa = Spine.Unity.SkeletonAnimation_Init.getSkeletonAnimationGGraph("Npc1", 2f, _node.npcGraph);
            _sa.runSeriesAnimation(new string[] { "guide", "hold1" });
            EducationUI.EducationNode.educationNode.AddChild(_node);
        }
    }

    public override void StepComplete()
    {
        base.StepComplete();
        if (EducationUI.EducationNode.educationNode != null)
        {
            EducationUI.EducationNode.educationNode.newbieGuideMask.visible = false;
            EducationUI.EducationNode.educationNode.groundNode.npcButton.visible = true;
        }
        // The native object is detached before Dispose.
        _sa = null;
        if (_node != null)
        {
            _node.npcGraph.SetNativeObject(null);
            _node.Dispose();
        }
    }
}
