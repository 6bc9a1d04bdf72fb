/*
 * Shows the share popup for a criminal. The share type and trade condition given to the
 * constructor are passed to the main node, and on init the node's two animations are started.
 */
using GameLib.NotificationCenter;
using UnityEngine;
using FairyGUI;
using CommonUI;
using ShareUI;

public class ShareCriminalWindow : PopupWindow<ShareCriminalNode>
{
    private BaseUISource _uiSource;
    private ShareCriminalType _type;
    private TradeConditionInfo _tradeConditionInfo;

    /// <summary>
    /// Both arguments are optional; when they are omitted, None and the default TradeConditionInfo
    /// are used.
    /// </summary>
    public ShareCriminalWindow(ShareCriminalType type = ShareCriminalType.None, TradeConditionInfo tradeCondition=default(TradeConditionInfo))
    {
        this._uiSource = new BaseUISource(true,"ShareUI");
        this.AddUISource(this._uiSource);
        PackageName = "ShareUI";
        ResourceName = "ShareCriminalNode";
        _type = type;
        _tradeConditionInfo = tradeCondition;

    }

    /// <summary>
    /// Calls OnShown directly in place of running the base show animation.
    /// </summary>
    protected override void DoShowAnimation()
    {
        base.OnShown();
    }

    protected override void OnInit()
    {
        base.OnInit();
        _mainNode.shareCriminalType = _type;
        _mainNode.tradeConditionInfo = _tradeConditionInfo;
        _mainNode.criminalNode.animation.Play();
        _mainNode.animation.Play();
    }

    public override void Dispose()
    {
        base.Dispose();
    }
}
