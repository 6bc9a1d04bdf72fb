/*
 * Builds a generic popup with a title, body text and one button whose visual state comes from a
 * JumpDestination. Pressing the button closes the window first and then invokes the optional
 * callback at most once.
 */
using UnityEngine;

using FairyGUI;

using GameHTTP;
using GameLib.NotificationCenter;
using DG.Tweening;
using Spine.Unity;

using CommonUI;

public class JumpPopupWindow : PopupWindow<JumpPopupNode> {
    /// <summary>
    /// Member order matters: each value is cast to int and used as the button's state index, so
    /// Prop selects index 0 and Friends index 3.
    /// </summary>
    public enum JumpDestination {
		Prop,
		Weapon,
		Equipment,
        Friends,
    }

    public event AlertWindowOkEvent _okEvent;

    private BaseUISource _uiSource;
    private JumpDestination _destination;
    private string _title;
    private string _content;

    public JumpPopupWindow(string title, string content, JumpDestination destination, AlertWindowOkEvent okEvent = null) {
		_uiSource = new BaseUISource(true, new string[] { "CommonUI" });
		AddUISource(_uiSource);

        PackageName = "CommonUI";
        ResourceName = "JumpPopupNode";
        _title = title;
        _content = content;
        _okEvent = okEvent;
        _destination = destination;
    }

    protected override void OnInit() {
        base.OnInit();

        _mainNode.buyProps.onClick.Add(OkEvent);
        _mainNode.bgNode.background.text = _title;
        _mainNode.contentLabel.text = _content;

        _mainNode.buyProps.state.SetSelectedIndex((int)_destination);
    }

    public override void Dispose() {
        _uiSource.RemovePackage();
        base.Dispose();
    }

    private void OkEvent() {
        CloseBtnEvent();
        if (_okEvent != null) {
            _okEvent();
            // Clearing the event after the call stops a repeated click from invoking the callback
            // again.
            _okEvent = null;
        }
    }
}
