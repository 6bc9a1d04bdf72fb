/*
 * Guides the player to the skill button of a foreman on cooldown, or calls StepEnd when there is
 * none. Otherwise it listens for the cooldown-end notification and centres the node's guideMantoId
 * with touches blocked. Once the scroll ends, it points the gesture at that cell's foreman skill
 * button.
 */
using FairyGUI;
using GameLib.NotificationCenter;

public class TouchSpeedupBtnStep : NPCGuideStep
{
    public override void StepProcess()
    {
        base.StepProcess();
        ForemanData foremanData = DataHandler<ForemanDataHandler>.Instance.GetCooldownForemanInManto();
        if (ObjectConvert.isNull(foremanData))
        {
            StepEnd();
            return;
        }
        NotificationCenter.Default.Register("GuideTriggerForemanCooldownEndNotification", this, (NotificationMessage msg) =>
         {
             int foremanID = ObjectConvert.toInt(msg.UserInfo);
             // The payload is converted to int and compared with the MantoId captured when the
             // step ran; a match calls StepEnd.
             if (foremanID == foremanData.MantoId)
             {
                 StepEnd();
             }
         });

        var mantoNode = EducationUI.EducationNode.educationNode.GetChildByTabPage("manto") as EducationUI.MantoNode;
        // A guideMantoId already set on the node takes precedence. Only zero is replaced by this
        // foreman's manto, and both the scroll and the later cell lookup use the node's value.
        if (mantoNode.guideMantoId == 0)
        {
            mantoNode.guideMantoId = foremanData.MantoId;
        }
        _mainList = mantoNode.list;
        ForbiddenTouchEffect(_mainList);
        mantoNode.ScrollToCentre(mantoNode.guideMantoId, delegate
        {
            ScrollToCentreEvent(mantoNode);
        });
    }

    private void ScrollToCentreEvent(EducationUI.MantoNode mantoNode)
    {
        if (_isDestroyed)
        {
            return;
        }
        var cellNode = mantoNode.GetMantoCellNode(mantoNode.guideMantoId);
        var gButton = cellNode.activateNode.foremanNode.skillButton;
        SetGestures(gButton, gButton, null);
    }
}
