/*
 * Guide trigger rechecked on each GuideStepInRemindToUpgradeForemanNotification. It fires only if
 * all of these hold: the manto tab is shown with no popup and its list is not being dragged, and
 * the player meets the level and exp target. Some foreman assigned to a manto must also be below
 * max level with upgrade food data. Finally, the configured manto must not be activated yet, and
 * the shortcut upgrade system must be unlocked. Any failed condition returns early with Triggered
 * left false.
 */
using FairyGUI;
using GameLib.NotificationCenter;
using UnityEngine;
using System.Collections.Generic;
using System;

public class RemindToUpgradeForemanTrigger : GuideTrigger
{
    private const string RemindUpgradeForemanTriggerKey = "RemindUpgradeForemanTrigger";

    public RemindToUpgradeForemanTrigger()
    {
        NotificationCenter.Default.Register("GuideStepInRemindToUpgradeForemanNotification", RemindUpgradeForemanTriggerKey, RemindToUpgradeEvent);
    }

    void RemindToUpgradeEvent(NotificationMessage msg)
    {
        this.CheckCanOperation();
    }

    protected override void ClearNotification()
    {
        NotificationCenter.Default.RemoveRegister("GuideStepInRemindToUpgradeForemanNotification", RemindUpgradeForemanTriggerKey, RemindToUpgradeEvent);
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

        string page = EducationUI.EducationNode.educationNode.page.selectedPage;
        if(page != "manto")
        {
            return;
        }

        // Skips while the current list's scroll pane is being dragged, so the guide is not started
        // mid-scroll.
        if(ScrollPane.draggingPane == EducationUI.EducationNode.educationNode.currentList.scrollPane)
        {
            return;
        }

        // 经验和等级判断
        int needLevel = this.GuideConfig.Trigger.Level;
        int needExp = this.GuideConfig.Trigger.Exp;

        GameUserData gameUserData = DataHandler<UserDataHandler>.Instance.GameUserData;
        // A level above the target passes; at exactly the target level, resource 3's ShowCount
        // must reach the exp value.
        if(gameUserData.userLevel < needLevel || (gameUserData.userLevel == needLevel && DataHandler<ResourceDataHandler>.Instance.GetCacheData(3).ShowCount < needExp))
        {
            return;
        }

        // Only foremen with a nonzero MantoId, meaning they are placed on a manto, are considered.
        List<ForemanData> foremanList = DataHandler<ForemanDataHandler>.Instance.GetForemanList((x) => { return x.MantoId != 0; });
        if(foremanList.Count <= 0)
        {
            return;
        }

        // 默认排序
        foremanList.Sort((ForemanData x, ForemanData y) => 
        {
            int result = -x.Grade.CompareTo(y.Grade);
            if(result == 0)
            {
                return -x.Level.CompareTo(y.Level);
            }

            return result;
        });

        bool canGetMoney = false;

        foreach (ForemanData item in foremanList)
        {
            Dictionary<string, int> data = DataHandler<ForemanDataHandler>.Instance.getCanUpgradeLevelEatFoodDict(item.Id);
            // A foreman qualifies if it is not at max level and its upgrade-food dictionary is
            // non-null; the first match ends the loop.
            if(item.IsMaxLevel || ObjectConvert.isNull(data))
            {
                continue;
            }

            canGetMoney = true;

            break;
        }

        // 如果一个都没有升级的走第一种引导
        if(!canGetMoney)
        {
            return;
        }

        int id = this.GuideConfig.Trigger.MantoId;
        List<MantoData> mantoInfoDataList = DataHandler<MantoDataHandler>.Instance.ActivatedMantoDatas;
        // If the configured manto is already activated, the reminder no longer applies.
        foreach (MantoData data in mantoInfoDataList)
        {
            if(data.id == id)
            {
                return;
            }
        }

        bool unlocked = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("shortcutUpgradeCowboy");
        if(!unlocked)
        {
            return;
        }

        // 可以执行的条件
        Triggered = true;
    }
}
