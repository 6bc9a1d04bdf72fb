/*
 * Guide trigger that reruns its check through CheckCanOperation whenever a back-home check, a tab
 * change or a popup hide is posted. CheckTrigger resets Triggered to false and sets it true only
 * if all of these hold: the education node exists, no popup is on top, recoverable speed-up props
 * exist, the player meets the configured level, exp and stage, and the battle tab is selected.
 * ClearNotification removes the same three registrations.
 */
using FairyGUI;
using UnityEngine;
using System.Collections.Generic;
using GameLib.NotificationCenter;

public class PveGetPropsTrigger : GuideTrigger
{
    private const string PveGetPropsTriggerKey = "PveGetPropsTrigger";

    public PveGetPropsTrigger()
    {
        // All three registrations share one key and one handler, which ClearNotification uses to
        // remove them.
        NotificationCenter.Default.Register("BackHomeGuideCheckNotification", PveGetPropsTriggerKey, UnlockEvent);
        NotificationCenter.Default.Register("EducationTabChangeNotification", PveGetPropsTriggerKey, UnlockEvent);
        NotificationCenter.Default.Register("PopupWindowOnHideNotification", PveGetPropsTriggerKey, UnlockEvent);
    }

    void UnlockEvent(NotificationMessage msg)
    {
        this.CheckCanOperation();
    }

    protected override void ClearNotification()
    {
        NotificationCenter.Default.RemoveRegister("BackHomeGuideCheckNotification", PveGetPropsTriggerKey, UnlockEvent);
        NotificationCenter.Default.RemoveRegister("EducationTabChangeNotification", PveGetPropsTriggerKey, UnlockEvent);
        NotificationCenter.Default.RemoveRegister("PopupWindowOnHideNotification", PveGetPropsTriggerKey, UnlockEvent);
    }

    protected override void CheckTrigger()
    {
        this.Triggered = false;

        if(EducationUI.EducationNode.educationNode == null)
        {
            return;
        }

        IPopupWindow topWindow = GRoot.inst.GetTopWindow() as IPopupWindow;
        if(topWindow != null)
        {
            return;
        }

        // 本地数据判断
        List<SpeedUpPropsData> propsDataList = DataHandler<SpeedUpPropsDataHandler>.Instance.GetRecoverDataListWithCount();
        // A null or empty list stops the check here, since there are no props to guide.
        if(propsDataList == null || propsDataList.Count == 0)
        {
            return;
        }

        // 经验和等级判断
        int needLevel = this.GuideConfig.Trigger.Level;
        int needExp = this.GuideConfig.Trigger.Exp;
        int stageId = this.GuideConfig.Trigger.StageId;

        GameUserData gameUserData = DataHandler<UserDataHandler>.Instance.GameUserData;
        // A level above the target passes whatever the exp; at exactly the target level, resource
        // 3's ShowCount must reach the exp value. E.g. with level 5 and exp 100 required, level 6
        // passes and level 5 with 80 fails.
        if(gameUserData.userLevel < needLevel || (gameUserData.userLevel == needLevel && DataHandler<ResourceDataHandler>.Instance.GetCacheData(3).ShowCount < needExp))
        {
            return;
        }

        int currentStageId = DataHandler<PveDataHandler>.Instance.PveUserData.StageId;
        // The current stage must be at or past the configured stage.
        if(currentStageId < stageId)
        {
            return;
        }
        if(EducationUI.EducationNode.educationNode.page.selectedPage != "battle")
        {
            return;
        }

        // 可以执行的条件
        Triggered = true;
    }
}
