/*
 * Base class for one step of a guide, run as a state machine. Init binds the step to its own
 * config and its parent guide and resets Status. Start registers the optional completion
 * notification and moves to Start, and each UpdateStatus call then advances Start to Prepare to
 * Process, polls ProcessUpdateStatus while in Process, and asks the parent guide for its next step
 * once Complete. StepComplete records progress through GuideDataHandler, while StepEnd and
 * ClearGuideData stop the step and either end the guide or detach from it.
 */
using System.Collections.Generic;
using UnityEngine;


public class GuideStep
{
	/// <summary>
	/// Resource name that IsGotoAnything and IsCurrentAnything compare the config against.
	/// </summary>
	public const string GuideStepResourceNameAnything = "anything";

	public GuideConfig GuideConfig;			//该步骤的父节点
	public GuideStepConfig Config;		//自身的配置数据
	public GuideStepStatus Status;			//自身的流程状态
	
	/// <summary>
	/// Set by Stop and cleared by Start; delayed scroll and timer callbacks in subclasses check it
	/// and do nothing after the step has stopped.
	/// </summary>
	protected bool _isDestroyed;

	public GuideStep()
	{
	}
	
	public bool IsGotoAnything
	{
		get
		{
			return Config.GotoResourceName == GuideStepResourceNameAnything;
		}
	}
	
	public bool IsCurrentAnything
	{
		get
		{
			return Config.CurrentResourceName == GuideStepResourceNameAnything;
		}
	}
	
	public bool HadStepCompleteNotification
	{
		get
		{
			var notification = Config.StepCompleteNotification;
			// True only for a non-null, non-empty notification name.
			return notification != null && notification != string.Empty;
		}
	}
	
	public void Init(GuideStepConfig stepConfig, GuideConfig guideData)
	{
		Config = stepConfig;
		GuideConfig = guideData;

		ResetStatus();
	}
	
	public virtual void Start()
	{
		// The completion handler goes through HandlerStepComplete, so a notification completes the
		// step only while it is the current step of the current guide.
		if (Config.StepCompleteNotification != null)
		{
			GameLib.NotificationCenter.NotificationCenter.Default.Register(
				Config.StepCompleteNotification,
				this,
				(GameLib.NotificationCenter.NotificationMessage msg) =>
			{
				HandlerStepComplete();
			});
		}

		_isDestroyed = false;
		Status = GuideStepStatus.Start;
	}
	
	public void Stop()
    {
		// Marking the step destroyed first makes any pending callback that checks _isDestroyed
		// return early.
		_isDestroyed = true;
        GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister(this);
        Status = GuideStepStatus.None;
    }

	public virtual void ResetStatus()
    {
        Status = GuideStepStatus.None;
    }
    
	public virtual void HandlerStepComplete()
    {
        // Ignores the notification when another step or guide is active, even if this instance is
        // still registered for that name.
        bool isGuide = IsGuidingStep();
		if (isGuide)
		{
			StepComplete();
		}
    }

	public virtual void StepPrepare()
    {
        Status = GuideStepStatus.Prepare;
    }
    
	public virtual void StepProcess()
    {
        Status = GuideStepStatus.Process;
    }

	public virtual void StepComplete()
    {
		// Returns with no change if the step is already complete or its parent guide or GuideData
		// is missing, so progress is never recorded twice. Otherwise it marks the step complete,
		// records its id against the guide data and resets the guide layer. The next UpdateStatus
		// call then runs StepIn.
		if (Status == GuideStepStatus.Complete)
			return;
		
		if (GuideConfig == null)
			return;

		if (GuideConfig.GuideData == null)
			return;
		
        Status = GuideStepStatus.Complete;
		
		DataHandler<GuideDataHandler>.Instance.StepCompleteGuideData(GuideConfig.GuideData, Config.Id);
		
		// 重置背景框状态
		GlobalController.Instance.GuideLayer.ResetGuideLayer();
		
      	if (Config.NeedGuideEnd) // 唯一步骤 或 最后步骤 完成后结束引导
			StepEnd();
    }
    
	public virtual void StepEnd()
    {
		// GuideConfig must still be set when this runs, because the parent guide is ended through
		// it after the step stops.
		Stop();
		GuideConfig.EndGuide();
    }

	public virtual void StepIn()
    {
		GuideConfig.NextStep();
    }

    
	public virtual void UpdateStatus()
    {
        // Each call advances one stage at most, and None does nothing. For example, a step just
        // started needs two calls, StepPrepare then StepProcess, before it reaches Process.
        if (Status == GuideStepStatus.Start)
        {
            StepPrepare();
        }
        else if (Status == GuideStepStatus.Prepare)
        {
            StepProcess();
        }
        else if (Status == GuideStepStatus.Process)
        {
            ProcessUpdateStatus();
        }
        else if (Status == GuideStepStatus.Complete)
        {
           StepIn();
        }
	}

	protected virtual void ProcessUpdateStatus()
	{}

	public virtual bool IsGuidingStep()
    {
		// True only while a guide is running, the current guide has a current step, this step is
		// bound to a guide, and both the step id and the guide id match this one.
		if (!DataHandler<GuideDataHandler>.Instance.IsGuiding)
            return false;

		var guide = DataHandler<GuideDataHandler>.Instance.CurrentGuideData;
		if (guide == null)
			return false;

		if (guide.GuideConfig.GuideCurrentStep == null)
			return false;

		if (GuideConfig == null)
			return false;

		return guide.GuideConfig.GuideCurrentStep.Config.Id == this.Config.Id
			&& guide.GuideConfig.Id == this.GuideConfig.Id;
    }
	
	protected bool CheckListHadScrollPane(FairyGUI.GList list)
	{
		// False once the step has stopped, so the touch-effect helpers leave the list alone after
		// Stop.
		return !_isDestroyed && list != null && list.scrollPane != null;
	}
	
	/// <summary>
	/// 让当前节点被销毁
	/// </summary>
	public virtual void ClearGuideData()
	{
		Stop();
		// With GuideConfig cleared, IsGuidingStep returns false and the subclasses'
		// CheckCanStepEnd no longer ends a guide through this instance.
		GuideConfig = null;
	}
	
	/// <summary>
	/// 加锁：防止在新手引导时，因为过程中滚动引起回弹而造成错觉
	/// </summary>
	/// <param name="list">List.</param>
	protected virtual void ForbiddenTouchEffect(FairyGUI.GList list)
	{
		if(CheckListHadScrollPane(list))
		{
			list.scrollPane.touchEffect = false;
		}

    }
	
	/// <summary>
	/// 解锁：恢复回弹状态
	/// </summary>
	/// <param name="list">List.</param>
	protected virtual void RestListTouchEffect(FairyGUI.GList list)
	{
		if(CheckListHadScrollPane(list))
		{
			list.scrollPane.touchEffect = true;
		}
	}

}
