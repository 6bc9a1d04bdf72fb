/*
 * Plays an unlock or upgrade reveal for the item given by mantoId, followed by a result panel. The
 * type string picks the flow. For unlock and upgrade, the matching prop node is shown and taps are
 * accepted only after its animation finishes; a tap plays the transition, then ShowGet either
 * plays the get animation or closes the window. For the get type, the get animation plays directly
 * on show. App quit is blocked in OnInit and OnShown and is set back only in the callback of the
 * get animation played by ShowGet.
 */
using System.Collections.Generic;
using FairyGUI;

/// <summary>
/// Unlock manto window.
/// </summary>
public class UnlockMantoWindow : PopupWindow<UnlockMantoUI.UnlockMantoMainNode>
{
	BaseUISource _uiSource;

    public const string UnlockStatus = "unlock";
    public const string UpgradeStatus = "upgrade";
    public const string GetStatus = "get";

	private int _mantoId;
	private string _type;
    private SpeedUpPropsConfig _propsData;
    private SpeedUpPropsConfig _upgradePropsData;

    /// <summary>
    /// 可否点击关闭界面
    /// </summary>
    private bool _canClose;

	/// <summary>
	/// Initializes a new instance of the <see cref="UnlockMantoWindow"/> class.
	/// </summary>
	public UnlockMantoWindow(string type, int mantoId, SpeedUpPropsConfig propsData, SpeedUpPropsConfig upgradePropsData)
	{
		_uiSource = new BaseUISource(true, new string[] { "UnlockMantoUI" });
		AddUISource(_uiSource);

		PackageName = "UnlockMantoUI";
		ResourceName = "UnlockMantoMainNode";
        BackgroundAlpha = 0f;

		_type = type;
        _propsData = propsData;
        _upgradePropsData = upgradePropsData;
		_mantoId = mantoId;
	}

    /// <summary>
    /// 直接显示获得结果
    /// </summary>
    /// <param name="type"></param>
    /// <param name="mantoId"></param>
    public UnlockMantoWindow(string type, int mantoId)
    {
        // This constructor leaves both props configs null, which fits the get type because OnInit
        // reads them only for the other types.
        _uiSource = new BaseUISource(true, new string[] { "UnlockMantoUI" });
        AddUISource(_uiSource);

        PackageName = "UnlockMantoUI";
        ResourceName = "UnlockMantoMainNode";
        BackgroundAlpha = 0f;

        _type = type;
        _mantoId = mantoId;
    }

	public override void Dispose()
	{
		_uiSource.RemovePackage();
		base.Dispose();
	}

	/// <summary>
    /// Raises the init event.
	/// </summary>
	protected override void OnInit()
	{
		base.OnInit();

        ProhibitAppQuit = true;

		_mainNode.getNode.okBtn.onClick.Add(CloseBtnEvent);
		// The get panel is filled for every type up front, since both the tap flow and the get
		// type end on it.
		_mainNode.getNode.ReloadData(_mantoId);

		// No tap handlers are attached for the get type, so for that type ShowGet is never
		// reached.
		if (_type != GetStatus)
		{
            // The type string is used directly as the controller page name, so it must match a
            // page name.
            _mainNode.status.selectedPage = _type;
			_mainNode.unlockPropNode.onClick.Add(tabEvent);
			_mainNode.upgradeNode.onClick.Add(tabEvent);

			_mainNode.unlockPropNode.MantoId = _mantoId;
			_mainNode.upgradeNode.MantoId = _mantoId;

			if (_type == UnlockStatus)
			{
				_mainNode.unlockPropNode.ReloadData(_propsData);
			}
			else
			{
				_mainNode.upgradeNode.ReloadData(_upgradePropsData);
			}
		}
	}


    protected override void DoShowAnimation()
    {
        // Skips the base show animation and calls OnShown immediately, so the reveal animations
        // start as soon as the window opens.
        OnShown();
    }

	/// <summary>
	/// Raises the shown event.
	/// </summary>
	protected override void OnShown()
	{
		base.OnShown();

        ProhibitAppQuit = true;

		if (_type == UnlockStatus)
		{
            _mainNode.unlockPropNode.PlayAni(() => {
                _canClose = true;
            });
		}
        else if (_type == UpgradeStatus)
		{
            _mainNode.upgradeNode.PlayAni(() => {
                _canClose = true;
            });
		}
		else
		{
            _mainNode.playGetAni.Play();
        }
	}

    void tabEvent()
    {
        // Taps are ignored until the reveal animation's completion callback sets _canClose.
        if (!_canClose)
        {
            return;
        }

		if (_type == UnlockStatus)
		{
            _mainNode.playUnlockAni.Play(ShowGet);
            // The handler removes itself, so a second tap cannot replay the transition or call
            // ShowGet twice.
            _mainNode.unlockPropNode.onClick.Remove(tabEvent);
		}
		else
		{
            _mainNode.playUpgradeAni.Play(ShowGet);
            _mainNode.upgradeNode.onClick.Remove(tabEvent);
		}
    }

    void ShowGet()
    {
        if (_mainNode.getNode.ShowGet)
        {
            _mainNode.playGetAni.Play(() => {
                ProhibitAppQuit = false;
            });
		}
		else
		{
			CloseBtnEvent();
		}
    }
}
