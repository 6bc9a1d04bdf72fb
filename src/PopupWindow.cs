/*
 * Generic base for popup windows. Subclasses set PackageName and ResourceName in their
 * constructor, and OnInit builds the content pane from them, fits it to the screen, casts it to T
 * and hooks any child named closeButton. Showing runs a scale-and-fade animation and then OnShown,
 * which updates occlusion culling and posts a show notification. Closing runs CloseBtnEvent, then
 * ClosePopupWindow, then Hide, and the hide animation ends in CloseAndDispose. On removal from the
 * stage a one-shot callback runs, and PopupManager continues its popup queue when CheckPopup is
 * set.
 */
using UnityEngine;
using DG.Tweening;
using FairyGUI;
using GameLib.NotificationCenter;

public class PopupWindow<T> : Window,IPopupWindow where T : GComponent
{
    /// <summary>
    /// This holds the content pane cast to T. It is null before OnInit, or if the created object is
    /// not a T.
    /// </summary>
    protected T _mainNode;
    public T mainNode{
        get{
            return _mainNode;
        }
    }
    public GComponent MainNode{
        get{
            return _mainNode;
        }
    }

    public bool HasBackgroundAlphaChannel  {
        get;
        set;
    }

    #region IPopupWindow
    public string PackageName {
        get;
        set;
    }
    public string ResourceName {
        get;
        set;
    }
    //背景透明度
    private float _backgroundAlpha = 0.8f;
    public float BackgroundAlpha {
        get{
            return _backgroundAlpha;
        }
        set{
            _backgroundAlpha = value;
        }
    }
    public bool CanAppQuit {
		get;
		set;
	}
    //禁止退游
    public bool ProhibitAppQuit {
        get;
        set;
    }

    /// <summary>
    /// Whether removal from the stage asks PopupManager to trigger the next popup. ClosePopupWindow
    /// overwrites it with its argument.
    /// </summary>
    public bool CheckPopup = true;
    public bool ClosePopupTriggerGuide = true;
    public bool OnShowPopupTriggerGuide = true;

    public void CheckDoRemovedFromStageEvent ()
	{
		// One-shot: the callback is cleared after it runs, so it fires at most once per
		// assignment.
		if (_removedFromStageEvent != null) {
			_removedFromStageEvent ();
			_removedFromStageEvent = null;
		}
	}

	public virtual void CloseWindowDoEvent (OnRemovedFromStageEvent removedFromStageEvent = null)
	{
		addRemovedFromStageEvent (removedFromStageEvent);
		CloseBtnEvent ();
	}

	public virtual void addRemovedFromStageEvent (OnRemovedFromStageEvent removedFromStageEvent = null)
	{
		// Assignment replaces any stored callback instead of adding to it, and passing null clears
		// it.
		_removedFromStageEvent = removedFromStageEvent;
	}

    public bool CanQuit()
	{
        // Prohibition wins: while ProhibitAppQuit is true, CanQuit returns false whatever
        // CanAppQuit says.
        if (ProhibitAppQuit) {
            return false;
        }
		return CanAppQuit;
	}

	public override void Dispose ()
	{
		base.Dispose ();
	}
    #endregion

    public event OnRemovedFromStageEvent _removedFromStageEvent;

    public virtual void OnRemovedFromStageEvent ()
    {
        //消失之前回调
        CheckDoRemovedFromStageEvent ();
        NotificationCenter.Default.Post("PopupWindowWillHideNotification",null,ResourceName);
        if(CheckPopup)
        {
            SingletonData<PopupManager>.Instance.TriggerAniOption();
            SingletonData<PopupManager>.Instance.CheckPopupOption(false);
            SingletonData<PopupManager>.Instance.TriggerPopupOption(true);
        }
        if(ClosePopupTriggerGuide)
        {
            NotificationCenter.Default.Post("PopupWindowOnHideNotification",null,ResourceName);
        }
    }

    protected override void OnInit()
    {
        base.OnInit();

        CanAppQuit = true;
        // Quitting is prohibited until OnShown clears ProhibitAppQuit. Subclasses that set these
        // flags after base.OnInit replace these defaults.
        ProhibitAppQuit = true;

        modal = true;
        onRemovedFromStage.Add (OnRemovedFromStageEvent);

        HasBackgroundAlphaChannel = true;

        // PackageName and ResourceName must already be set, which is why subclasses assign them in
        // their constructors.
        contentPane = UIPackage.CreateObject(PackageName, ResourceName).asCom;

        if (GlobalController.Instance.isIPhoneX) {
            
            // On iPhone X the pane is shortened by the top and bottom heights and the window is
            // moved down by the top height. Otherwise the pane fills the screen.
            contentPane.SetSize (GRoot.inst.width, GRoot.inst.height - ScreenParams.IphoneXTopHeight - ScreenParams.IphoneXBottomHeight);
            this.xy = new Vector2 (0, ScreenParams.IphoneXTopHeight);
        } else {
            contentPane.MakeFullScreen ();
        }

        _mainNode = contentPane as T;

        GRoot.inst.modalLayer.alpha = BackgroundAlpha;

        GObject closeBtn = contentPane.GetChild("closeButton");
        if (closeBtn != null)
        {
            closeBtn.onClick.Add (CloseBtnEvent);
        }
    }

    protected override void DoShowAnimation ()
	{
		ShowAnimation (this.OnShown);
    }

    protected virtual void ShowAnimation(DG.Tweening.TweenCallback callback)
    {
        GameSoundManager.playSFX(CommonDefine.PopupWindowSFX);
		SetPivot (0.5f, 0.5f);
        SetScale (0.6f, 0.6f);
        alpha = 0;

        Sequence showSequence = FairyGUIAction.CreateSequence(this);

        // The window grows from 0.6 to 1.05 while fading in over 0.2/1.2, about 0.167 s, then
        // settles to 1.0 over 0.125 s. That totals about 0.29 s, which is stored in
        // DoShowAnimationTime.
        showSequence = showSequence.Append(GObjectConvert.DoTweenScale(this, new Vector2(1.05f, 1.05f), 0.2f / 1.2f, true)).
        Join(GObjectConvert.DoTweenFade(this, 1, 0.2f / 1.2f, true)).
        Append(GObjectConvert.DoTweenScale(this, new Vector2(1, 1), 0.5f / 4f, true));

        showSequence.OnComplete(callback);
        DoShowAnimationTime = showSequence.Duration ();
    }

    public float DoShowAnimationTime = 0;

    protected override void DoHideAnimation ()
    {
        Sequence hideSequence = FairyGUIAction.CreateSequence(this);
		
        // The window shrinks to 0.6 while fading out over 0.125 s, then CloseAndDispose removes it
        // at once and disposes it.
        hideSequence = hideSequence.Append(GObjectConvert.DoTweenScale(this, new Vector2(0.6f, 0.6f), 0.5f / 4f, true)).
        Join(GObjectConvert.DoTweenFade(this, 0, 0.5f / 4f, true)).
        AppendCallback(CloseAndDispose);
    }
		
    protected override void OnShown()
    {
        SingletonData<PopupManager>.Instance.CheckWindowOcclusionCulling();
		//kickstart renderer 生成批渲染缓存
		InvalidateBatchingState ();

        if(OnShowPopupTriggerGuide)
        {
            NotificationCenter.Default.Post("PopupWindowOnShowNotification",null,ResourceName);
        }
        // Quit prohibition lifts only once the window is shown, after which CanQuit follows
        // CanAppQuit.
        ProhibitAppQuit = false;
    }

    protected override void OnHide()
    {
    }

	public virtual void CloseBtnEvent ()
	{
        ClosePopupWindow (CheckPopup);
	}

    /// <summary>
    /// 关闭窗口 查看是否需要弹出下一个弹窗 checkPopup
    /// </summary>
    /// <param name="checkPopup">If set to <c>true</c> check popup.</param>
    protected virtual void ClosePopupWindow(bool checkPopup = true)
    {
        // With cleanStack false, only this window is hidden.
        ClosePopupWindow (false, checkPopup);
    }

	/// <summary>
	/// Closes the window.
	/// </summary>
	/// <param name="cleanStack">If set to <c>true</c> clean stack when hideing window</param>
	protected virtual void ClosePopupWindow(bool cleanStack,bool checkPopup = true)
    {
        SingletonData<PopupManager>.Instance.CheckWindowOcclusionCulling(this);
        // This is stored so OnRemovedFromStageEvent later knows whether to continue the popup
        // queue.
        CheckPopup = checkPopup;

        //如果有一个窗口要弹出
        IPopupWindow secondWindow = SingletonData<PopupManager>.Instance.GetSecondWindow();
        if(secondWindow != null)
        {
            // The modal layer switches to the alpha of the window beneath before this one hides,
            // so its dimming matches that window.
            GRoot.inst.modalLayer.alpha = secondWindow.BackgroundAlpha;
        }
        if (cleanStack) {
            SingletonData<PopupManager>.Instance.HideAllWindow();
		} else {
			Hide();
		}
    }

    protected virtual void CloseAndDispose()
    {
        root.HideWindowImmediately (this,true);
    }
}
