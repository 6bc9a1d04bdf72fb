/*
 * Decides whether the guide should start while the PVE battle team selection window is on top.
 * Every popup show notification calls CheckCanOperation. CheckTrigger requires the education node,
 * that window on top, a current stage at or past the configured StageId, and at least one PVE
 * battle foreman who has a weapon.
 */
using System.Collections.Generic;
using GameLib.NotificationCenter;

public class ForgeEquipmentTrigger : GuideTrigger
{
    private const string ForgeEquipmentTriggerKey = "ForgeEquipmentTrigger";

    public ForgeEquipmentTrigger() :
        base()
    {
        NotificationCenter.Default.Register(
            "PopupWindowOnShowNotification",
            ForgeEquipmentTriggerKey,
            TouchPveStageEvent);
    }

    private void TouchPveStageEvent(NotificationMessage msg)
    {
        CheckCanOperation();
    }

    protected override void ClearNotification()
    {
        NotificationCenter.Default.RemoveRegister(
            "PopupWindowOnShowNotification",
            ForgeEquipmentTriggerKey,
            TouchPveStageEvent);
    }

    protected override void CheckTrigger()
    {
        Triggered = false;

        if (EducationUI.EducationNode.educationNode == null)
            return;

        IPopupWindow popupWindow = SingletonData<PopupManager>.Instance.GetTopWindow();

        // The as-cast yields null for any other top window or for none, which ends the check.
        EducationUI.BattleTeamChooseWindow preWindow = popupWindow as EducationUI.BattleTeamChooseWindow;

        if (preWindow == null)
            return;

        int stageId = GuideConfig.Trigger.StageId;

        // With StageId 5 configured, current stage 4 returns here while stage 5 or 6 continues.
        if (DataHandler<PveDataHandler>.Instance.getCurrentStageData().StageId < stageId)
            return;

        List<int> battleForemanIdsByBattleModeType = DataHandler<BattlePrepareDataHandler>.Instance.GetBattleForemanIdsByBattleModeType(BattleModeType.PVE);

        if (battleForemanIdsByBattleModeType == null || battleForemanIdsByBattleModeType.Count == 0)
            return;

        bool preNeedFullWeapon = false;
        // Ids with no cached foreman are skipped; a WeaponInstanceId of 0 counts as no weapon, and
        // the first equipped foreman ends the loop.
        foreach (int item in battleForemanIdsByBattleModeType)
        {
            ForemanData battleForemanData = DataHandler<ForemanDataHandler>.Instance.GetCacheData(item);

            if (battleForemanData != null && battleForemanData.WeaponInstanceId != 0)
            {
                preNeedFullWeapon = true;
                break;
            }
        }

        Triggered = preNeedFullWeapon;
    }
}
