/*
 * Turns type names from guide configuration into live step and trigger objects. Each name is
 * resolved with Type.GetType, created through its parameterless constructor, cast to the base
 * type, and given its configs through Init. A name that does not resolve logs an error with the
 * guide's id and name.
 */
using System.Resources;
using UnityEngine;

public class GuideObjectFactory
{
    public static GuideStep NewGuideStep(GuideStepConfig stepConfig, GuideConfig guideConfig)
    {
        // A name without an assembly qualifier is searched for only in the calling assembly and
        // the core library.
        System.Type _guideStepType = System.Type.GetType(stepConfig.InstanceName);
        if (_guideStepType == null) 
        {
            string _messageContent = string.Format("没找到步骤实例：guideId:{0}, guideName:{1}, stepId:{2}, step instanceName:{3}",
                guideConfig.Id, guideConfig.GuideName, stepConfig.Id, stepConfig.InstanceName);
            Debug.LogError(_messageContent);
        }
        // The as cast yields null for a type that is not a GuideStep.
        GuideStep _step = System.Activator.CreateInstance(_guideStepType) as GuideStep;
        _step.Init(stepConfig, guideConfig);
        return _step;
    }

	public static GuideTrigger NewGuideTrigger(string triggerName, GuideConfig guideConfig)
    {
		System.Type _triggerType = System.Type.GetType(triggerName);
        if (_triggerType == null) 
        {
            string _messageContent = string.Format("没找到触发实例：guideId:{0}, guideName:{1}, triggerName:{2}",
                guideConfig.Id, guideConfig.GuideName, triggerName);
            Debug.LogError(_messageContent); 
        }
        GuideTrigger _trigger = System.Activator.CreateInstance(_triggerType) as GuideTrigger;
		_trigger.Init (guideConfig);
        return _trigger;
    }
}
