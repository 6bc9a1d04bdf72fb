/*
 * Tutorial guide steps that show an NPC dialog through a list of texts and then point a gesture
 * hand at one UI target. NPCGuideStep runs a text-status state machine: assigning TextStatus fires
 * one side effect per real change, ProcessUpdateStatus polls the current status on each update,
 * and taps on the guide layer mask (received as a notification) finish the text or move to the
 * next text or the exit animation. The "human" text type uses the education node's NPC dialog, and
 * other types use the guide layer's dialog box keyed by a location string. Subclasses override
 * StepPrepare or StepProcess to find a button in the top popup window or a screen node, call
 * SetGestures, and end the step when the target is missing. The scroll helpers keep their target,
 * gesture type and callback in fields, and a FairyGUI timer reads them later.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Spine.Unity;
using Spine;
using GameLib.NotificationCenter;
using EasyMobile;
using DG.Tweening;
using FairyGUI;
using SpriteSheetAnimationGraph;

public class NPCGuideStep : GuideStep
{
	#region  定时器

	/// <summary>
	/// Default wait in seconds before the scroll helpers place the gesture. A delay of zero makes
	/// them call the timer handler at once instead of scheduling it.
	/// </summary>
	private const float TimerDelay = 0.2f;

	#endregion

	public NPCGuideStep() : base()
	{
		// Every instance listens for mask taps. TouchGuideLayerMaskEvent ignores a tap unless the
		// status is not None and IsGuidingStep returns true, so only the active step reacts.
		NotificationCenter.Default.Register("TouchGuideLayerMaskNotification", this, (msg) =>
		{
			this.TouchGuideLayerMaskEvent();
		});

		_textList = new List<GuideTextConfig>();
		TextStatus = NPCGuideStepStatus.None;
	}
		
	#region NPC文字

	/// <summary>
	/// Compared with NPCTextType.NPCTextTypeHuman to choose between the education node's NPC dialog
	/// and the guide layer's dialog box.
	/// </summary>
	protected string _textType;
	/// <summary>
	/// Taken from the education ground node in InitTexts. If it or its state is null,
	/// ShowInPrepareEvent returns early for the human type, so the flow stays in ShowInPrepare.
	/// </summary>
	EducationUI.NpcButton _npcNode;
	protected List<GuideTextConfig> _textList;
	/// <summary>
	/// Index into _textList of the text now on screen. InitTexts resets it to 0, and it goes up by
	/// one before each following text is shown.
	/// </summary>
	protected int _playTextIndex;

	NPCGuideStepStatus _textStatus = NPCGuideStepStatus.None;

	/// <summary>
	/// The setter acts only when the value changes, so assigning the same status twice has no
	/// effect. ShowText restores Normal touch, ShowTextPrepare starts the NPC animation,
	/// ShowOutPrepare and ShowTextEnd call overridable hooks, ShowInPrepare resets the guide layer,
	/// and None hides the human dialog. ShowIn and ShowOut have no setter effect and are handled by
	/// polling in ProcessUpdateStatus.
	/// </summary>
	public NPCGuideStepStatus TextStatus
	{
		get
		{
			return _textStatus;
		}
		set
		{
			if (_textStatus != value)
			{
				_textStatus = value;

				if (_textStatus == NPCGuideStepStatus.ShowText)
				{
					GlobalController.Instance.SetTouchStatus(GuideNodeLayerTouchStatus.Normal);
				}
				else if (_textStatus == NPCGuideStepStatus.ShowTextPrepare)
				{
					this.ShowTextPrepareEvent();
				}
				else if (_textStatus == NPCGuideStepStatus.ShowOutPrepare)
				{
					this.ShowOutPrepareEvent();
				}
				else if (_textStatus == NPCGuideStepStatus.ShowTextEnd)
				{
					this.ShowTextEndEvent();
				}
				else if (_textStatus == NPCGuideStepStatus.ShowInPrepare)
				{
					GlobalController.Instance.ResetGuideLayer();
				}
				else if (_textStatus == NPCGuideStepStatus.None && _textType == NPCTextType.NPCTextTypeHuman && EducationUI.EducationNode.educationNode != null)
				{
					EducationUI.EducationNode.educationNode.PlayHideNpcDialog(null);
				}
			}
		}
	}

	TypingEffect _typingEffect;
	/// <summary>
	/// Records whether the config supplied any text. StepProcess uses it to choose between starting
	/// the dialog (ShowInPrepare) and leaving the status at None.
	/// </summary>
	bool _hadTexts = false;

	#endregion

	#region 公共数据操作

	//清理
	public override void ClearGuideData()
	{
		// Pending scroll timers are removed first, so a timer cannot fire later and read fields
		// that are about to be cleared.
		this.ClearScroll();
		_mainList = null;
		base.ClearGuideData();
	}

	/// <summary>
	/// Copies the config texts into _textList (a null TextList leaves it empty), resets the index
	/// and text type, and moves an idle NPC into the "npcGuide" state. ShowInPrepareEvent waits for
	/// that state before it shows the human dialog. The arrow visibility comes from
	/// Config.HideArrow.
	/// </summary>
	public virtual void InitTexts()
	{
		_textList.Clear();

		var textList = this.Config.TextList;

		if (textList != null)
		{
			_textList.AddRange(textList);
		}

		_hadTexts = _textList.Count > 0;
		_playTextIndex = 0;
		_textType = this.Config.TextType;

		if (EducationUI.EducationNode.educationNode != null)
		{
			_npcNode = EducationUI.EducationNode.educationNode.groundNode.npcButton;

			// Only an NPC in "npcIdle" is switched; any other state is left as it is.
			if (_npcNode.humanData.currentState.type == "npcIdle")
			{
				_npcNode.humanData.Enter("npcGuide");
			}
		}

		bool hideArrow = this.Config.HideArrow;
		this.SetNpcDialogArrowVisible(hideArrow);
	}

	public GuideTextConfig GetTextData(int index)
	{
		// Callers pass _playTextIndex or _playTextIndex + 1.
		return _textList.objectValue<GuideTextConfig>(index);
	}

	public IPopupWindow GetTopWindow()
	{
		return PopupManager.Instance.GetTopWindow();
	}

	#endregion
		
	#region 流程处理

	/// <summary>
	/// Subclasses call this base first, so texts, index and a reset guide layer are ready before
	/// they place their gestures.
	/// </summary>
	public override void StepPrepare()
	{
		base.StepPrepare();
		this.InitTexts();
		GlobalController.Instance.ResetGuideLayer();
	}

	/// <summary>
	/// With texts, the status becomes ShowInPrepare: the setter resets the guide layer, and the
	/// next ProcessUpdateStatus call runs ShowInPrepareEvent.
	/// </summary>
	public override void StepProcess()
	{
		base.StepProcess();

		if (_hadTexts)
		{
			TextStatus = NPCGuideStepStatus.ShowInPrepare;
		}
		else
		{
			TextStatus = NPCGuideStepStatus.None;
		}
	}

	/// <summary>
	/// StepEnd and StepComplete both give back the list touch effect that ForbiddenTouchEffect
	/// turned off. They then set the status to None, which hides the human dialog, before calling
	/// base.
	/// </summary>
	public override void StepEnd()
	{
		if (_mainList != null)
		{
			this.RestListTouchEffect(_mainList);
			_mainList = null;
		}

		TextStatus = NPCGuideStepStatus.None;
		base.StepEnd();
	}

	public override void StepComplete()
	{
		if (_mainList != null)
		{
			this.RestListTouchEffect(_mainList);
			_mainList = null;
		}

		TextStatus = NPCGuideStepStatus.None;
		base.StepComplete();
	}

	#endregion

	#region 流程更新

	/// <summary>
	/// Human type with two texts: ShowInPrepare leads to CreateShowNpcDialog and then ShowIn.
	/// ShowIn leads to ShowTextPrepare, which plays the animation, and its callback ends in
	/// ShowTextEnd. A tap at index 0 hides the dialog and moves to index 1. A tap at index 1 leads
	/// to ShowOut, and the next poll completes the step. For the human type, ShowInPrepareEvent is
	/// retried on each poll until the NPC reaches "npcGuide". In ShowText, a null _typingEffect
	/// counts as text already fully shown.
	/// </summary>
	protected override void ProcessUpdateStatus()
	{
		if (_textStatus == NPCGuideStepStatus.None)
		{

		}
		else if (_textStatus == NPCGuideStepStatus.ShowInPrepare)
		{
			this.ShowInPrepareEvent();
		}
		else if (_textStatus == NPCGuideStepStatus.ShowIn)
		{
			this.ShowInEvent();
		}
		else if (_textStatus == NPCGuideStepStatus.ShowTextPrepare)
		{

		}
		else if (_textStatus == NPCGuideStepStatus.ShowText)
		{
			if (_typingEffect != null)
			{
				bool running = _typingEffect.Print();

				if (!running)
				{
					this.NPCTextAnimationFinish();
				}
			}
			else
			{
				this.NPCTextAnimationFinish();
			}
		}
		else if (_textStatus == NPCGuideStepStatus.ShowTextEnd)
		{
			
		}
		else if (_textStatus == NPCGuideStepStatus.ShowOutPrepare)
		{
			
		}
		else if (_textStatus == NPCGuideStepStatus.ShowOut)
		{
			this.ShowOutEvent();
		}
	}

	#endregion

	#region NPC事件

	//刷新NPC界面文字数据
	void ReloadNpcMainView()
	{
		// Writes the current text and location into the guide layer dialog and drops any typing
		// effect. It does nothing when there is no guide layer.
		GuideTextConfig npcTextData = GetTextData(_playTextIndex);

		string text = npcTextData.Text;
		string location = npcTextData.Location;

		if (GlobalController.Instance.HadGuideLayer())
		{
			GlobalController.Instance.GuideLayer.ReloadNPCDialogText(text, location);

			if (_typingEffect != null)
			{
				_typingEffect = null;
			}
		}
	}

	/// <summary>
	/// Passes the text through LocalizedStringForKey into the human dialog. It moves to ShowIn even
	/// when no education node exists.
	/// </summary>
	void CreateShowNpcDialog()
	{
		GuideTextConfig npcTextData = GetTextData(_playTextIndex);

		string text = npcTextData.Text;

		if (EducationUI.EducationNode.educationNode != null)
		{
			EducationUI.EducationNode.educationNode.ShowNpcDialogResetView(text.LocalizedStringForKey());
		}

		TextStatus = NPCGuideStepStatus.ShowIn;
	}

	//显示npc对话框打开界面
	public virtual void ShowInPrepareEvent()
	{
		if (_textType == NPCTextType.NPCTextTypeHuman)
		{
			if(_npcNode == null || _npcNode.humanData == null || _npcNode.humanData.currentState == null)
			{
				return;
			}

			if (_npcNode.humanData.currentState.type == "npcGuide")
			{
				this.CreateShowNpcDialog();
			}
		}
		else
		{
			this.ReloadNpcMainView();
			this.RestNPCAnimationView();
			TextStatus = NPCGuideStepStatus.ShowIn;
		}
	}

	/// <summary>
	/// The ShowTextPrepare setter then calls ShowTextPrepareEvent, which plays the show animation.
	/// </summary>
	public virtual void ShowInEvent()
	{
		TextStatus = NPCGuideStepStatus.ShowTextPrepare;
	}

	//施放动画
	public virtual void ShowTextPrepareEvent()
	{
		this.PlayNPCAnimation();
	}

	/// <summary>
	/// StepComplete already sets None, so the second assignment changes nothing.
	/// </summary>
	public virtual void ShowOutEvent()
	{
		StepComplete();
		TextStatus = NPCGuideStepStatus.None;
	}

	public virtual void ShowOutPrepareEvent()
	{
		
	}

	/// <summary>
	/// Decides whether a tap in ShowTextEnd may move on; this base version always allows it.
	/// </summary>
	public virtual bool CanTouchEvent()
	{
		return true;
	}

	#endregion

	#region 点击事件

	public virtual void ShowTextEndEvent()
	{
		
	}

	//点击触发下个文本
	public virtual void NPCTextTouchFinish()
	{
		int nextTextIndex = _playTextIndex + 1;
		GuideTextConfig nextNpcTextData = GetTextData(nextTextIndex);

		if (_textType == NPCTextType.NPCTextTypeHuman)
		{
			GlobalController.Instance.SetTouchStatus(GuideNodeLayerTouchStatus.Block);

			EducationUI.EducationNode.educationNode.PlayHideNpcDialog(()=> 
				{
					_playTextIndex = _playTextIndex + 1;
					TextStatus = NPCGuideStepStatus.ShowInPrepare;
					GlobalController.Instance.SetTouchStatus(GuideNodeLayerTouchStatus.Normal);
				}
			);
		}
		else
		{
			string nextLocation = nextNpcTextData.Location;
			GuideTextConfig npcTextData = GetTextData(_playTextIndex);
			string nowLocation = npcTextData.Location;

			if (!nextLocation.Equals(nowLocation))
			{
				GlobalController.Instance.SetTouchStatus(GuideNodeLayerTouchStatus.Block);
				this.PlayShowOutAnimation(nowLocation, false);
			}
			else 
			{
				_playTextIndex = _playTextIndex + 1;
				this.ReloadNpcMainView();
				TextStatus = NPCGuideStepStatus.ShowIn;
			}
		}
	}

	//文本动画完成
	public virtual void NPCTextAnimationFinish()
	{
		if (_typingEffect != null)
		{
			_typingEffect = null;
		}

		TextStatus = NPCGuideStepStatus.ShowTextEnd;
	}
	                                                               
	//点击文本最后一个 + 触发该步骤完成
	public virtual void NPCTextFinishAndComplete()
	{
		if (_textType == NPCTextType.NPCTextTypeHuman)
		{
			EducationUI.EducationNode.educationNode.PlayHideNpcDialog(()=>
				{
					GlobalController.Instance.SetTouchStatus(GuideNodeLayerTouchStatus.Normal);
					this.NPCTextShowOutAnimationComplete();
				}
			);
		}
		else
		{
			GuideTextConfig npcTextData = GetTextData(_playTextIndex);
			string location = npcTextData.Location;

			this.PlayShowOutAnimation(location, true);
		}
	}

	public virtual void NPCTextShowOutAnimationComplete()
	{
		TextStatus = NPCGuideStepStatus.ShowOut;
	}

	/// <summary>
	/// Taps are ignored while the status is None or when this is not the guiding step.
	/// </summary>
	void TouchGuideLayerMaskEvent()
	{
		if (_textStatus == NPCGuideStepStatus.None)
		{
			return;
		}

		bool isGuiding = this.IsGuidingStep();
		if (!isGuiding)
		{
			return;
		}

		// A tap during typing cancels it and shows the full text. The return makes sure the same
		// tap never also moves to the next text.
		if (_textStatus == NPCGuideStepStatus.ShowText)
		{
			if (_typingEffect != null)
			{
				_typingEffect.Cancel();

				GuideTextConfig npcTextData = GetTextData(_playTextIndex);
				string text = npcTextData.Text;
				string location = npcTextData.Location;

				if (GlobalController.Instance.HadGuideLayer())
				{
					GlobalController.Instance.GuideLayer.ReloadNPCDialogText(text, location);
				}

				this.NPCTextAnimationFinish();
			}

			return;
		}
		else if (_textStatus == NPCGuideStepStatus.ShowTextEnd)
		{

			bool canTouchEvent = this.CanTouchEvent();

			if (canTouchEvent)
			{
				if (_hadTexts)
				{
					// With 3 texts, index 2 is the last (2 >= 2) and finishes the step, while
					// index 1 moves on to the next text.
					if (_playTextIndex >= _textList.Count - 1)
					{
						this.NPCTextFinishAndComplete();
					}
					else
					{
						this.NPCTextTouchFinish();
					}
				}
				else
				{
					this.StepComplete();
				}
			}
		}
	}

	#endregion

	#region NPC界面动画

	//重置NPC界面动画
	public void RestNPCAnimationView()
	{
		GuideTextConfig npcTextData = GetTextData(_playTextIndex);
		string location = npcTextData.Location;

		GlobalController.Instance.GuideLayer.NPCDialogAnimationPrepare(location);
	}

	//npc界面显示动画
	public void PlayNPCAnimation()
	{
		if (_textType == NPCTextType.NPCTextTypeHuman)
		{
			EducationUI.EducationNode.educationNode.PlayShowNpcDialog(()=>
				{
					TextStatus = NPCGuideStepStatus.ShowText;

					TextStatus = NPCGuideStepStatus.ShowTextEnd;
				}
			);
		}
		else
		{
			var guideNode = GlobalController.Instance.GuideLayer;

			if (guideNode.npcDialogBoxNode.x == 0)
			{
				TextStatus = NPCGuideStepStatus.ShowText;
			}
			else
			{
				guideNode.PlayNPCAnimation(() => 
					{
						TextStatus = NPCGuideStepStatus.ShowText;
					}
				);
			}
		}
	}

	//显示说话框隐藏动画
	public void PlayShowOutAnimation(string location, bool end)
	{
		// ShowOutPrepare is set before the animation, so its hook runs first. In the callback,
		// touch is unblocked and the old location's animation start is prepared once more.
		TextStatus = NPCGuideStepStatus.ShowOutPrepare;

		var guideNode = GlobalController.Instance.GuideLayer;

		guideNode.PlayShowOutAnimation(location, ()=>
			{
				if (end)
				{
					this.NPCTextShowOutAnimationComplete();
				}
				else 
				{
					_playTextIndex = _playTextIndex + 1;
					TextStatus = NPCGuideStepStatus.ShowInPrepare;
				}

				GlobalController.Instance.SetTouchStatus(GuideNodeLayerTouchStatus.Normal);
				GlobalController.Instance.GuideLayer.NPCDialogAnimationPrepare(location);
			}
		);
	}

	#endregion

	#region 手指

	/// <summary>
	/// A null gesture type falls back to Config.GesturesTypeString. The effect and touch flags
	/// always come from Config. targetObj is what the hand points at, and areaObj is passed with it
	/// to PointToTarget.
	/// </summary>
	public void SetGestures(GObject targetObj, GObject areaObj, string gesturesTypeString = null)
	{
		if (gesturesTypeString == null)
		{
			gesturesTypeString = this.Config.GesturesTypeString;
		}

		bool hadGestures = this.Config.HadGestures;
		bool hadEffect = this.Config.HadEffect;
		bool notTouch = this.Config.NotTouch;

		GlobalController.Instance.GuideLayer.PlayGesturesNode(gesturesTypeString, hadGestures, hadEffect);
		GlobalController.Instance.GuideLayer.PointToTarget(targetObj, areaObj, notTouch);
	}

	#endregion

	#region 数据设置

	//设置箭头显示
	void SetNpcDialogArrowVisible(bool hideArrow)
	{
		// The tab group is shown only when hideArrow is false.
		var npcDialogBoxNode = GlobalController.Instance.GuideLayer.GetNpcDialogNode();
		npcDialogBoxNode.tabGroup.visible = !hideArrow;
	}

	#endregion

	#region 界面操作

	/// <summary>
	/// The list whose touch effect ForbiddenTouchEffect has turned off. StepEnd and StepComplete
	/// give the effect back and clear the field, and subclasses assign it when they block a list.
	/// </summary>
	protected GList _mainList;

	//列表自动滚动到战场指定
	int _scrollMantoId = 0;
	DG.Tweening.TweenCallback _scrollCallBack = null;
	NPCGuideStepMantoGesturesType _scrollMantoGesturesType = NPCGuideStepMantoGesturesType.None;

	void ClearScroll()
	{
		Timers.inst.Remove(this.ScrollToOrderTradeTimer);
		Timers.inst.Remove(this.ScrollToMantoTimer);

		_scrollMantoId = 0;
		_scrollCallBack = null;
		_scrollMantoGesturesType = NPCGuideStepMantoGesturesType.None;
	}

	/// <summary>
	/// Clearing the field after the call makes the callback run at most once.
	/// </summary>
	void RunCallBack()
	{
		if (_scrollCallBack != null)
		{
			_scrollCallBack();
			_scrollCallBack = null;
		}
	}

	/// <summary>
	/// Stores the target, turns off the manto list's touch effect and centres the cell. After delay
	/// (0.2 s by default), ScrollToMantoTimer places the gesture and runs the callback.
	/// </summary>
	public void ScrollToManto(int mantoId,
		NPCGuideStepMantoGesturesType gesturesType = NPCGuideStepMantoGesturesType.None,
		float delay = NPCGuideStep.TimerDelay,
		DG.Tweening.TweenCallback callback = null)
	{
		_scrollMantoId = mantoId;
		_scrollMantoGesturesType = gesturesType;
		_scrollCallBack = callback;

		EducationUI.MantoNode mantoNode = EducationUI.EducationNode.educationNode.mantoNode;
		_mainList = mantoNode.list;

		this.ForbiddenTouchEffect(_mainList);

		mantoNode.ScrollToCentre(_scrollMantoId, null);

		if (delay.isZero())
		{
			ScrollToMantoTimer();
		}
		else
		{
			Timers.inst.Add(delay, 1, this.ScrollToMantoTimer);
		}
	}

	void ScrollToMantoTimer(object param = null)
	{
		// The timer can fire after the step is destroyed; returning here skips both the gesture
		// and the callback.
		if (_isDestroyed)
		{
			return;
		}

		this.SetMantoGestures();

		this.RunCallBack();
	}

	//自动滚动到战场后，设置手指指向
	void SetMantoGestures()
	{
		// With type None no gesture is placed, but ScrollToMantoTimer still runs the callback
		// afterwards.
		if (_scrollMantoGesturesType == NPCGuideStepMantoGesturesType.None)
		{
			return;
		}

		EducationUI.MantoNode mantoNode = EducationUI.EducationNode.educationNode.mantoNode;

		if (mantoNode == null)
		{
			// A missing node, cell or mapped target ends the step instead of placing a gesture.
			this.StepEnd();
			return;
		}

		EducationUI.MantoCellNode cellNode = mantoNode.GetMantoCellNode(_scrollMantoId);

		if (cellNode == null)
		{
			this.StepEnd();
			return;
		}

		GObject targetObj = null;
		GObject areaObj = null;

		if (_scrollMantoGesturesType == NPCGuideStepMantoGesturesType.Foreman)
		{
			targetObj = cellNode.activateNode.foremanAddButton.guideTouchNode;
			areaObj = cellNode.activateNode.foremanAddButton;
		}
		else if (_scrollMantoGesturesType == NPCGuideStepMantoGesturesType.TNT)
		{
			targetObj = cellNode.guideTouchTNTNode;
			areaObj = cellNode.guideTouchTNTNode;
		}
		else if (_scrollMantoGesturesType == NPCGuideStepMantoGesturesType.Manto)
		{
			targetObj = cellNode.guideTouchNode;
			areaObj = cellNode.guideTouchNode;
		}

		if (targetObj == null || areaObj == null)
		{
			this.StepEnd();
			return;
		}

		this.SetGestures(targetObj, areaObj, null);
	}


	//订单列表自动滚动到合成订单
	public void ScrollToOrderTrade(float delay = NPCGuideStep.TimerDelay, 
									DG.Tweening.TweenCallback callback = null)
	{
		// Turns off the trade list's touch effect. After delay, the timer points at the order
		// cell's confirm button and runs the callback.
		_scrollCallBack = callback;

		EducationUI.TradeNode tradeNode = EducationUI.EducationNode.educationNode.tradeNode;
		_mainList = tradeNode.list;

		this.ForbiddenTouchEffect(_mainList);
	

		if (delay.isZero())
		{
			ScrollToOrderTradeTimer(null);
		}
		else
		{
			Timers.inst.Add(delay, 1, this.ScrollToOrderTradeTimer);
		}
	}

	void ScrollToOrderTradeTimer(object param = null)
	{
		if (_isDestroyed)
		{
			return;
		}

		this.PointToTouchArea();
		this.RunCallBack();
	}

	/// <summary>
	/// Virtual, so subclasses can point elsewhere; the base ends the step when no order cell is
	/// found.
	/// </summary>
	public virtual void PointToTouchArea()
	{
		EducationUI.TradeNode tradeNode = EducationUI.EducationNode.educationNode.tradeNode;

		EducationUI.OrderCellNode cellNode = tradeNode.GetOrderCellNode();

		if (cellNode == null)
		{
			this.StepEnd();
			return;
		}

		GObject btn = cellNode.confirmButton;
		this.SetGestures(btn, btn);
	}

	#endregion
}

/// <summary>
/// Plays the unlock animation on the PVE rank cell and completes the step when it finishes, or ends
/// the step if the cell is missing.
/// </summary>
public class WaitUnlockPveAnimationStep : NPCGuideStep
{
	public WaitUnlockPveAnimationStep() : base() {}

	public override void StepPrepare()
	{
		base.StepPrepare();

		EducationUI.BattlePrepareNode batlleNode = EducationUI.EducationNode.educationNode.battlePrepareNode;

		EducationUI.BattleRankCellNode cellNode = batlleNode.getBattleRankCellNode(BattleModeType.PVE);

		if (cellNode == null)
		{
			this.StepEnd();
			return;
		}

		cellNode.guidePlayUnlockAni = true;

		cellNode.playLeagueUnlockAnimation(()=>
			{
				this.StepComplete();
			}
		);
	}
}

public class TouchPveButtonStep : NPCGuideStep
{
	public TouchPveButtonStep() : base() {}

	public override void StepPrepare()
	{
		base.StepPrepare();

		// Sets the "GuideTouchPveStageStep" user default to false before the gesture is placed.
		Common.SetBoolToUserDefaults(false, "GuideTouchPveStageStep");

		EducationUI.BattlePrepareNode batlleNode = EducationUI.EducationNode.educationNode.battlePrepareNode;

		EducationUI.BattleRankCellNode cellNode = batlleNode.getBattleRankCellNode(BattleModeType.PVE);

		if (cellNode == null)
		{
			this.StepEnd();
			return;
		}

		GObject btn = cellNode.bg;

		if (btn == null)
		{
			this.StepEnd();
			return;
		}

		this.SetGestures(btn, btn);

		_mainList = batlleNode.list;
		this.ForbiddenTouchEffect(_mainList);
	}
}

/// <summary>
/// The stage comes from Config.StageId. The hand points at the cell's guide touch node, with the
/// whole cell as the area.
/// </summary>
public class TouchPveStageStep : NPCGuideStep
{
	public TouchPveStageStep() : base() {}

	public override void StepPrepare()
	{
		base.StepPrepare();

		PVEAdventureWindow window = this.GetTopWindow() as PVEAdventureWindow;

		if (window == null)
		{
			this.StepEnd();
			return;
		}

		int stageId = this.Config.StageId;

	 	PVEUI.PVEStageCellNode cellNode = window.getStageCellNode(stageId);

		if (cellNode == null)
		{
			this.StepEnd();
			return;
		}

		_mainList = window.mainNode.checkpointNode.list;
		this.ForbiddenTouchEffect(_mainList);

		GObject targetObj = cellNode.guideTouchNode;
		GObject areaObj = cellNode;
		this.SetGestures(targetObj, areaObj);
	}
}

/// <summary>
/// Ends the step unless a PVEAdventureWindow is the top popup, then points at its guide touch node.
/// </summary>
public class TouchPveBattleStep : NPCGuideStep
{
	public TouchPveBattleStep() : base() {}

	public override void StepPrepare()
	{
		base.StepPrepare();

		PVEAdventureWindow window = this.GetTopWindow() as PVEAdventureWindow;

		if (window == null)
		{
			this.StepEnd();
			return;
		}

		GObject target = window.mainNode.guideTouchNode;
		this.SetGestures(target, target);
	}
}

/// <summary>
/// Points at the team-choose window's duleBtn, or ends the step if that window is not on top.
/// </summary>
public class TouchBattleWindowStep : NPCGuideStep
{
	public TouchBattleWindowStep() : base() {}

	public override void StepPrepare()
	{
		base.StepPrepare();

		EducationUI.BattleTeamChooseWindow window = this.GetTopWindow() as EducationUI.BattleTeamChooseWindow;

		if (window == null)
		{
			this.StepEnd();
			return;
		}
            
		GObject target = window.mainNode.duleBtn;
		this.SetGestures(target, target);
	}
}

public class TouchPveMapStep : NPCGuideStep
{
	public TouchPveMapStep() : base() {}

	public override void StepPrepare()
	{
		base.StepPrepare();

		PVEMapWindow window = this.GetTopWindow() as PVEMapWindow;

		if (window == null)
		{
			this.StepEnd();
			return;
		}

		// Takes the map list child at index 1 and points at its guide node.
		PVEUI.PVEMapCellNode mapCell = window.mainNode.list.GetChildAt(1) as PVEUI.PVEMapCellNode;
		GObject target = mapCell.guideNode;

		this.SetGestures(target, target);
	}
}

public class TouchPveMapButtonStep : NPCGuideStep
{
	public TouchPveMapButtonStep() : base() {}

	public override void StepPrepare()
	{
		base.StepPrepare();

		PVEAdventureWindow window = this.GetTopWindow() as PVEAdventureWindow;

		if (window == null)
		{
			this.StepEnd();
			return;
		}

		// Points at the adventure window's map button, or ends the step if that window is not on
		// top.
		GButton mapBtn = window.mainNode.mapBtn;
		this.SetGestures(mapBtn, mapBtn);
	}
}

public class WaitPveMapAnimationStep : NPCGuideStep
{
	public WaitPveMapAnimationStep() : base() {}

	public override void StepPrepare()
	{
		base.StepPrepare();

		PVEMapWindow window = this.GetTopWindow() as PVEMapWindow;

		if (window == null)
		{
			this.StepEnd();
			return;
		}

		// The DOTween sequence is created through FairyGUIAction with the window. It waits aniTime
		// seconds and then completes the step.
		Sequence sequence = FairyGUIAction.CreateSequence(window, UpdateType.Normal, false);

		float aniTime = window.mainNode.aniTime;

		sequence.AppendInterval(aniTime).OnComplete(()=>
			{
				this.StepComplete();
			}
		);
	}

}

public class TouchGetPveIdleRewardBtnStep : NPCGuideStep
{
	public TouchGetPveIdleRewardBtnStep() : base() {}

	public override void StepProcess()
	{
		base.StepProcess();

		// Runs in StepProcess after the text flow starts and expects a PVEAdventureWindow to be
		// the top popup.
		PVEAdventureWindow window = this.GetTopWindow() as PVEAdventureWindow;

		GObject target = window.mainNode.getBtn;
		this.SetGestures(target, target);
	}
}

public class FirstTimeBattleStep : NPCGuideStep
{
	public FirstTimeBattleStep() : base() {}

	public override void StepProcess()
	{
		base.StepProcess();

		// Only checks that the battle window is on top; otherwise the step continues with its text
		// flow alone.
		Battle.BattleWindow window = this.GetTopWindow() as Battle.BattleWindow;

		if (window == null)
		{
			this.StepEnd();
			return;
		}
	}
}

public class PveSlideToTheLastStage : NPCGuideStep
{
	public PveSlideToTheLastStage() : base() {}

	public override void StepPrepare()
	{
		base.StepPrepare();

		PVEAdventureWindow window = this.GetTopWindow() as PVEAdventureWindow;
		// Expects a PVEAdventureWindow on top and moves its checkpoint list to the last stage.
		window.mainNode.checkpointNode.moveLastStage();
	}
}

public class TouchMaskStageCowboy : NPCGuideStep
{
	public TouchMaskStageCowboy() : base() {}

	public override void StepPrepare()
	{
		base.StepPrepare();

		PVEAdventureWindow window = GetTopWindow() as PVEAdventureWindow;

		if (window == null)
		{
			return;
		}

		// Shows the mask group and completes at once. When the window is not on top, the method
		// returns without ending or completing.
		window.mainNode.maskGroup.visible = true;
		this.StepComplete();
	}
}

public class TouchPveEnd : NPCGuideStep
{
	public TouchPveEnd() : base() {}

	public override void StepPrepare()
	{
		base.StepPrepare();

		PVEAdventureWindow window = GetTopWindow() as PVEAdventureWindow;

		if (window == null)
		{
			return;
		}

		// Hides the mask group and ends the step.
		window.mainNode.maskGroup.visible = false;
		this.StepEnd();
	}
}

public class TouchPveCloseBtnStep : NPCGuideStep
{
	public TouchPveCloseBtnStep() : base() {}

	public override void StepPrepare()
	{
		base.StepPrepare();

		PVEAdventureWindow window = this.GetTopWindow() as PVEAdventureWindow;

		// Expects a PVEAdventureWindow on top and points at its close button.
		GObject closeBtn = window.mainNode.closeButton;
		this.SetGestures(closeBtn, closeBtn);
	}
}

public class TouchRaidEntryBtnStep : NPCGuideStep
{
	public TouchRaidEntryBtnStep() : base() {}

	/// <summary>
	/// This calls base.StepProcess so the text flow starts in the process phase.
	/// </summary>
	public override void StepProcess()
	{
		base.StepProcess();

		// The guide background stays visible until StepEnd or StepComplete hides it.
		GlobalController.Instance.GuideLayer.background.visible = true;

		EducationUI.EducationNode.educationNode.entryComboxBox.dropEntryList(()=> 
			{
				// The drop animation can finish after the step is destroyed.
				if (_isDestroyed)
				{
					return;
				}

				EducationUI.RaidBtn btn = EducationUI.EducationNode.educationNode.entryComboxBox.entryListNode.getBtn("raidEntry") as EducationUI.RaidBtn;

				if (btn == null)
				{
					this.StepEnd();
					return;
				}
				this.SetGestures(btn.guideTouch, btn.guideTouch);

				// The button is moved to another graphics layer. Both StepEnd and StepComplete put
				// it back on NGraphics.sortingLayer, because either one can finish the step.
				Common.ChangeGraphicsLayer(btn.displayObject, "21");
			}
		);
	}

	public override void StepEnd()
	{
		EducationUI.RaidBtn btn = EducationUI.EducationNode.educationNode.entryComboxBox.entryListNode.getBtn("raidEntry") as EducationUI.RaidBtn;

		if (btn != null)
		{
			Common.ChangeGraphicsLayer(btn.displayObject, NGraphics.sortingLayer);
		}

		GlobalController.Instance.GuideLayer.background.visible = false;

		base.StepEnd();
	}

	public override void StepComplete()
	{
		EducationUI.RaidBtn btn = EducationUI.EducationNode.educationNode.entryComboxBox.entryListNode.getBtn("raidEntry") as EducationUI.RaidBtn;

		if (btn != null)
		{
			Common.ChangeGraphicsLayer(btn.displayObject, NGraphics.sortingLayer);
		}

		GlobalController.Instance.GuideLayer.background.visible = false;

		base.StepComplete();
	}
}

public class TouchRaidChapterBtnStep : NPCGuideStep
{
	public TouchRaidChapterBtnStep() : base() {}

	public override void StepProcess()
	{
		base.StepProcess();

		RaidWindow window = this.GetTopWindow() as RaidWindow;

		// The chapter id is read from GuideConfig.Trigger rather than from the step Config.
		int chapterId = this.GuideConfig.Trigger.ChapterId;
		RaidUI.RaidChapterCellNode chapterCell = window.GetCellNode(chapterId);

		var touch = chapterCell.guideTouchNode;
		this.SetGestures(touch, touch);
	}
}

public class ChangeWeaponTabStep : NPCGuideStep
{
	public ChangeWeaponTabStep() : base() {}

	/// <summary>
	/// Adds nothing to the base prepare: texts load and no gesture is placed.
	/// </summary>
	public override void StepPrepare()
	{
		base.StepPrepare();
	}
}

public class TouchDecorationTabBuyButtonStep : NPCGuideStep
{
	public TouchDecorationTabBuyButtonStep() : base() 
	{
		// When this is the guiding step, the notification resets the guide layer, which removes
		// the gesture.
		NotificationCenter.Default.Register("GuideInHideGesturesNotification", this, (msg) =>
			{
				this.HideGesture();
			}
		);
	}

	void HideGesture()
	{
		bool isGuiding = this.IsGuidingStep();
		if (!isGuiding)
		{
			return;
		}

		GlobalController.Instance.ResetGuideLayer();
	}

	public override void StepProcess()
	{
		base.StepProcess();

		// Points at the buy button of decoration shop cell 1 on the weapon tab page and turns off
		// touch effects on that tab's list.
		EducationUI.WeaponNode weaponNode = EducationUI.EducationNode.educationNode.GetChildByTabPage("weapon") as EducationUI.WeaponNode;

		EducationUI.DecorationShopCellNode cellNode = weaponNode.GetDecorationShopCellNode(1);
		if (cellNode == null)
		{
			this.StepEnd();
			return;
		}

		GObject btn = cellNode.buyButton;
		this.SetGestures(btn, btn);

		_mainList = weaponNode.list;

		this.ForbiddenTouchEffect(_mainList);
	}

}

/// <summary>
/// Same pattern as TouchRaidEntryBtnStep, using the "bag" entry button.
/// </summary>
public class TouchBagTabStep : NPCGuideStep
{
	public TouchBagTabStep() : base() {}
		
	public override void StepProcess()
	{
		base.StepProcess();

		GlobalController.Instance.GuideLayer.background.visible = true;

		EducationUI.EducationNode.educationNode.entryComboxBox.dropEntryList(()=> 
			{
				if (_isDestroyed)
				{
					return;
				}

				EducationUI.BagButton btn = EducationUI.EducationNode.educationNode.entryComboxBox.entryListNode.getBtn("bag") as EducationUI.BagButton;

				if (btn == null)
				{
					this.StepEnd();
					return;
				}
				this.SetGestures(btn.guideTouch, btn.guideTouch);

				Common.ChangeGraphicsLayer(btn.displayObject, "21");
			}
		);
	}

	public override void StepEnd()
	{
		EducationUI.BagButton btn = EducationUI.EducationNode.educationNode.entryComboxBox.entryListNode.getBtn("bag") as EducationUI.BagButton;

		if (btn != null)
		{
			Common.ChangeGraphicsLayer(btn.displayObject, NGraphics.sortingLayer);
		}

		GlobalController.Instance.GuideLayer.background.visible = false;

		base.StepEnd();
	}

	public override void StepComplete()
	{
		EducationUI.BagButton btn = EducationUI.EducationNode.educationNode.entryComboxBox.entryListNode.getBtn("bag") as EducationUI.BagButton;

		if (btn != null)
		{
			Common.ChangeGraphicsLayer(btn.displayObject, NGraphics.sortingLayer);
		}

		GlobalController.Instance.GuideLayer.background.visible = false;

		base.StepComplete();
	}
}

public class TouchDecorationPlaceButtonStep : NPCGuideStep
{
	public TouchDecorationPlaceButtonStep() : base() {}

	public override void StepProcess()
	{
		base.StepProcess();

		BackpackWindow window = this.GetTopWindow() as BackpackWindow;

		if (window == null)
		{
			this.StepEnd();
			return;
		}

		// The decoration tab is opened before the first decoration cell is looked up.
		window.gotoDecorationTab();

		BackpackUI.DecorationCellNode cellNode = window.getFirstDecortionCellNode();

		if (cellNode == null)
		{
			this.StepEnd();
			return;
		}

		GObject btn = cellNode.loadButton;
		this.SetGestures(btn, btn);
	}
}

public class TouchSetToMantoButtonStep : NPCGuideStep
{
	public TouchSetToMantoButtonStep() : base() {}

	public override void StepProcess()
	{
		base.StepProcess();

		SetDecorationWindow window = this.GetTopWindow() as SetDecorationWindow;

		if (window == null)
		{
			this.StepEnd();
			return;
		}

		SetDecorationUI.SetDecorationMantoCellNode cellNode = window.getMantoCellNode(1);

		if (cellNode == null)
		{
			this.StepEnd();
			return;
		}

		// The hand points at manto cell 1's guide touch node, with the whole cell as the area.
		this.SetGestures(cellNode.guideTouchNode, cellNode);
	}
}

public class TouchSureSetDecorationButtonStep : NPCGuideStep
{
	public TouchSureSetDecorationButtonStep() : base() {}

	public override void StepProcess()
	{
		base.StepProcess();

		// Reloads the weapon list, then points at the confirm alert's sure button.
		EducationUI.EducationNode.educationNode.weaponNode.ReloadList();

		CommonUI.AlertConfirmWindow window = this.GetTopWindow() as CommonUI.AlertConfirmWindow;

		GObject btn = window.mainNode.sureButton;
		this.SetGestures(btn, btn);
	}
}

public class ChangeToShopTabDialogueStep : NPCDialogueStep
{
	/// <summary>
	/// Adds no members to NPCDialogueStep.
	/// </summary>
	public ChangeToShopTabDialogueStep() : base() {}
}

public class DecorationIconDialogueStep : NPCDialogueStep
{
	public DecorationIconDialogueStep() : base() {}

	/// <summary>
	/// When the text ends, shows the guide mask and moves the icon of decoration shop cell 1 to
	/// another graphics layer.
	/// </summary>
	public override void ShowTextEndEvent()
	{
		var node = EducationUI.EducationNode.educationNode;
		node.guideMask.visible = true;

		EducationUI.WeaponNode weaponNode = node.GetChildByTabPage("weapon") as EducationUI.WeaponNode;

		EducationUI.DecorationShopCellNode cellNode = weaponNode.GetDecorationShopCellNode(1);

		if (cellNode != null)
		{
			Common.ChangeGraphicsLayer(cellNode.decorationIconNode.displayObject, "21");
		}
	}

	/// <summary>
	/// Hides the mask and puts the icon back on NGraphics.sortingLayer before base completion.
	/// </summary>
	public override void StepComplete()
	{
		var node = EducationUI.EducationNode.educationNode;
		node.guideMask.visible = false;

		EducationUI.WeaponNode weaponNode = node.GetChildByTabPage("weapon") as EducationUI.WeaponNode;

		EducationUI.DecorationShopCellNode cellNode = weaponNode.GetDecorationShopCellNode(1);

		if (cellNode != null)
		{
			Common.ChangeGraphicsLayer(cellNode.decorationIconNode.displayObject, NGraphics.sortingLayer);
		}

		base.StepComplete();
	}

	/// <summary>
	/// Only hides the mask, and only when the education node exists; the icon layer is not changed
	/// here.
	/// </summary>
	public override void StepEnd()
	{
		if (EducationUI.EducationNode.educationNode != null)
		{
			var node = EducationUI.EducationNode.educationNode;
			node.guideMask.visible = false;
		}

		base.StepEnd();
	}
}
