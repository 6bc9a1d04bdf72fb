/*
 * Decides whether the guide should suggest a speed-up prop on the education screen. Tab changes
 * and returning home both call CheckCanOperation. CheckTrigger needs the education scene with no
 * popup, the configured tab selected, a recover config whose Id equals the configured TargetId,
 * and cached prop data that is unlocked with a nonzero total count.
 */
using System.Collections.Generic;
using GameLib.NotificationCenter;

public class HintTabSpeedUpPropsTrigger : GuideTrigger
{
    private const string HintTabSpeedUpPropsTriggerKey = "HintTabSpeedUpPropsTrigger";

    public HintTabSpeedUpPropsTrigger() :
        base()
    {
        NotificationCenter.Default.Register(
            "EducationTabChangeNotification",
            HintTabSpeedUpPropsTriggerKey,
            TabChangeEvent);

        NotificationCenter.Default.Register(
            "BackHomeGuideCheckNotification",
            HintTabSpeedUpPropsTriggerKey,
            TabChangeEvent);
    }

    protected override void ClearNotification()
    {
        NotificationCenter.Default.RemoveRegister(
            "EducationTabChangeNotification",
            HintTabSpeedUpPropsTriggerKey,
            TabChangeEvent);
        NotificationCenter.Default.RemoveRegister(
            "BackHomeGuideCheckNotification",
            HintTabSpeedUpPropsTriggerKey,
            TabChangeEvent);
    }

    private void TabChangeEvent(NotificationMessage msg)
    {
        CheckCanOperation();
    }

    protected override void CheckTrigger()
    {
        Triggered = false;

        if (EducationUI.EducationNode.educationNode == null)
            return;

        if (!GlobalController.Instance.IsEduScene())
            return;

        if (SingletonData<PopupManager>.Instance.GetTopWindow() != null)
            return;

        string tabName = GuideConfig.Trigger.TabName;

        // This trigger has no "anything" wildcard; the page must equal the configured name.
        if (EducationUI.EducationNode.educationNode.page.selectedPage != tabName)
            return;
        // 当前面板符合

        List<SpeedUpPropsConfig> propsConfigs = DataHandler<SpeedUpPropsDataHandler>.Instance.GetRecoverConfigList();
        SpeedUpPropsConfig propsConfig = null;
        // The loop has no break, so if several configs share the target id the last one wins.
        foreach (SpeedUpPropsConfig config in propsConfigs)
        {
            if (config.Id == GuideConfig.Trigger.TargetId)
            {
                propsConfig = config;
            }
        }
        if (propsConfig == null)
            return;
        SpeedUpPropsData propsData = DataHandler<SpeedUpPropsDataHandler>.Instance.GetCacheData(propsConfig.Id);

        // Missing data, a locked config or a count of zero each leave Triggered false.
        if (propsData == null ||
            !propsData.Config.isUnlocked ||
            propsData.TotalCount == 0)
            return;

        Triggered = true;
    }
}
