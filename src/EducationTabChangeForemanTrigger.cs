/*
 * Decides whether the guide should prompt swapping in a better foreman on the manto tab. Tab
 * changes and the foreman cooldown notification both route to CheckCanOperation, whose base-class
 * gates run CheckTrigger and pass the result to the guide handler. CheckTrigger sets Triggered
 * true only when every condition holds, so any early return leaves it false.
 */
using System.Collections.Generic;
using GameLib.NotificationCenter;

public class EducationTabChangeForemanTrigger : GuideTrigger
{
    private const string EducationTabChangeForemanTriggerKey = "EducationTabChangeForemanTrigger";

    public EducationTabChangeForemanTrigger() :
        base()
    {
        NotificationCenter.Default.Register(
            "GuideTriggerForemanCooldownNotification",
            EducationTabChangeForemanTriggerKey,
            TabChangeEvent);

        NotificationCenter.Default.Register(
            "EducationTabChangeNotification",
            EducationTabChangeForemanTriggerKey,
            TabChangeEvent);
    }

    private void TabChangeEvent(NotificationMessage msg)
    {
        CheckCanOperation();
    }

    protected override void ClearNotification()
    {
        NotificationCenter.Default.RemoveRegister(
            "EducationTabChangeNotification",
            EducationTabChangeForemanTriggerKey,
            TabChangeEvent);

        NotificationCenter.Default.RemoveRegister(
            "GuideTriggerForemanCooldownNotification",
            EducationTabChangeForemanTriggerKey,
            TabChangeEvent);
    }

    protected override void CheckTrigger()
    {
        // Cleared first so that each early return below reports not triggered.
        Triggered = false;

        if (EducationUI.EducationNode.educationNode == null)
            return;

        if (SingletonData<PopupManager>.Instance.GetTopWindow() != null)
            return;

        if (EducationUI.EducationNode.educationNode.page.selectedPage != "manto")
            return;

        int userLevel = GuideConfig.Trigger.UserLevel;

        // The player's level must be at least the configured one: with 10 configured, level 9
        // stops here and level 10 continues.
        if (DataHandler<UserDataHandler>.Instance.GameUserData.userLevel < userLevel)
            return;

        // 如果有空闲矿坑，返回
        if (!ObjectConvert.isNull(DataHandler<MantoDataHandler>.Instance.getFreeManto()))
            return;
        // Foremen with MantoId 0 are not placed in any manto; the second list holds the placed
        // ones.
        List<ForemanData> foreman_11_list = DataHandler<ForemanDataHandler>.Instance.GetForemanList(delegate (ForemanData foremanData)
        {
            return foremanData.MantoId == 0;
        });
        List<ForemanData> foreman_11_list_active = DataHandler<ForemanDataHandler>.Instance.GetForemanList(delegate (ForemanData foremanData)
        {
            return foremanData.MantoId != 0;
        });
        //工头等级最低的工头
        foreman_11_list_active.Sort(delegate (ForemanData x, ForemanData y)
        {
            return x.Grade.CompareTo(y.Grade);
        });
        // After the ascending sort by Grade, index 0 is the lowest-grade placed foreman.
        ForemanData minGradeForeman = foreman_11_list_active[0];
        if (foreman_11_list == null)
            return;
        bool canChange = false;
        // An unplaced foreman must strictly outrank it: with placed grades 2 and 5, an idle grade
        // 3 sets canChange because 3 > 2, while an idle grade 2 does not.
        foreach (ForemanData data in foreman_11_list)
        {
            if (data.Grade > minGradeForeman.Grade)
            {
                canChange = true;
                break;
            }
        }
        if (!canChange)
            return;
        // 教学未完成，不开启
        if (!DataHandler<GuideDataHandler>.Instance.GetGuideComplete(8))
            return;

        Triggered = true;
    }
}
