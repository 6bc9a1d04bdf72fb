/*
 * Unlocks the trade tab button, then completes if the page named by Config.TabNodeName is already
 * selected. Otherwise it points the gesture at that page's tab button, whose name is the page name
 * plus "Tab", so "trade" looks up "tradeTab". CanTouchEvent returns false.
 */
using FairyGUI;

public class NPCTouchTradeDialogueStep : NPCDialogueStep
{
    public override void StepProcess()
    {
        base.StepProcess();
        EducationUI.EducationNode.educationNode.UnlockTabBtn("tradeTab");

        string tabNodeName = Config.TabNodeName;
        if (EducationUI.EducationNode.educationNode.page.selectedPage == tabNodeName)
        {
            StepComplete();
            return;
        }
        else
        {
            EducationUI.EduTabButton obj = EducationUI.EducationNode.educationNode.getTabBtn(string.Format("{0}Tab", tabNodeName));
            SetGestures(obj, obj, null);
        }
    }
    public override bool CanTouchEvent()
    {
        return false;
    }
}
