/*
 * Step classes for guides around the adventure window and the alliance ("mates") page. Each calls
 * base.StepProcess first and then works on the top window or the static EducationNode.
 * WaitAllianceTabAniStep opens the mates page, locks the create/search cell and hides the rows
 * after it. AllianceNPCDialogue1Step shows those rows again once its dialogue text ends.
 */
using UIManager;
using UnityEngine;
using GameLib.NotificationCenter;
using UnityEdition;
using FairyGUI;
using EducationAllianceUI;
using EducationUI;

public class TouchAdventureCloseButtonStep : NPCGuideStep
{
    public TouchAdventureCloseButtonStep() : base()
    {
    }
    
    /// <summary>
    /// Ends the step when the top window is not a PVEAdventureWindow. Otherwise it points the
    /// gesture at that window's close button, passing the same node as both arguments.
    /// </summary>
    public override void StepProcess()
    {
        //不要删除StepProcess
        base.StepProcess();
        
        PVEAdventureWindow adventureWindow = GetTopWindow() as PVEAdventureWindow;
        if(adventureWindow == null) {
            StepEnd();
            return;
        }
        
        GObject uiNode = adventureWindow.mainNode.closeButton;
        SetGestures(uiNode, uiNode);
    }
}
public class WaitAllianceUnlockAniStep : NPCGuideStep
{
    public WaitAllianceUnlockAniStep() : base()
    {
    }
    
    /// <summary>
    /// Adds nothing beyond the base step processing.
    /// </summary>
    public override void StepProcess()
    {
        //不要删除StepProcess
        base.StepProcess();
    }
}
public class WaitAllianceTabAniStep : NPCGuideStep
{
    public WaitAllianceTabAniStep() : base()
    {
    }
    
    public override void StepProcess()
    {
        //不要删除StepProcess
        base.StepProcess();
        
        // Removes the CupRankNode popup option, then switches to the "mates" page and fires the
        // alliance button event before reaching into the list. Child 1 is taken as the
        // create/search cell, and it is set to "lock".
        SingletonData<PopupManager>.Instance.RemovePopupOption(PopupNodeOption.CupRankNode);
        EducationNode educationNode = EducationNode.educationNode;
        educationNode.page.selectedPage = "mates";
        educationNode.AllianceButtonEvent();
        AllianceCreateAndSearchCellNode topCell = educationNode.matesNode.list.GetChildAt(1) as AllianceCreateAndSearchCellNode;
        topCell.status.selectedPage = "lock";
        // Starts at index 2, so rows 0 and 1 stay visible. With 5 children, rows 2 to 4 are
        // hidden.
        for(int i = 2; i < educationNode.matesNode.list.GetChildren().Length; i++) {
            educationNode.matesNode.list.GetChildAt(i).visible = false;
        }
        
        topCell.typeStatus.selectedPage = "none";
        
        // Completes in the same call, without waiting for any user input.
        StepComplete();
    }
}
public class WaitAllianceUnlockStep : NPCGuideStep
{
    public WaitAllianceUnlockStep() : base()
    {
    }
    
    public override void StepProcess()
    {
        //不要删除StepProcess
        base.StepProcess();
        
        // Starts the unlock tab animation and completes in the same call.
        EducationNode.educationNode.subTopBar.matesBar.playUnlockTabAni();
        
        StepComplete();
    }
}
public class AllianceNPCDialogue1Step : NPCDialogueStep
{
    public AllianceNPCDialogue1Step() : base()
    {
    }
    
    /// <summary>
    /// Runs after the dialogue text finishes. It scrolls the list to 400, fits the mask to the list
    /// below row 0, shows rows 2 and beyond again, and then calls the base handler last.
    /// </summary>
    public override void ShowTextEndEvent()
    {
        MatesNode matesNode = EducationNode.educationNode.matesNode;
        EducationNode.educationNode.matesNode.list.scrollPane.posY = 400;
        // The mask starts 14 below row 0. For example, a row 0 height of 120 puts it at 134.
        matesNode.mask.y = EducationNode.educationNode.matesNode.list.GetChildAt(0).height + 14;
        matesNode.mask.width = matesNode.list.width;
        matesNode.mask.height = matesNode.list.height;
        for(int i = 2; i < matesNode.list.GetChildren().Length; i++) {
            matesNode.list.GetChildAt(i).visible = true;
        }
        
        AllianceCreateAndSearchCellNode topCell = matesNode.list.GetChildAt(1) as AllianceCreateAndSearchCellNode;
        
        AllianceRecommendData[] recommendData = DataHandler<AllianceDataHandler>.Instance.GetAllianceRecommends();
        // The cell shows "none" when at least one recommended alliance exists, and "noRecommend"
        // when the list is empty.
        topCell.typeStatus.selectedPage = recommendData.Length > 0 ? "none" : "noRecommend";
        
        base.ShowTextEndEvent();
    }
}
