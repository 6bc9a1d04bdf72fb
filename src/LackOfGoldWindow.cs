/*
 * Shows the lack-of-gold popup; its confirm button sends the player to the trade-order screen
 * through the static EducationNode instance and then closes the popup.
 */
using UnityEngine;

using FairyGUI;

using GameHTTP;
using GameLib.NotificationCenter;
using DG.Tweening;
using Spine.Unity;

using CommonUI;

public class LackOfGoldWindow : PopupWindow<LackOfGoldNode> {
    private BaseUISource _uiSource;

    public LackOfGoldWindow() {
        _uiSource = new BaseUISource(true, new string[] { "CommonUI" });
        AddUISource(_uiSource);

        PackageName = "CommonUI";
        ResourceName = "LackOfGoldNode";
    }

    public override void Dispose() {
        // Releases the package registered in the constructor before the base teardown.
        _uiSource.RemovePackage();
        base.Dispose();
    }

    protected override void OnInit() {
        base.OnInit();

        _mainNode.confirmBtn.onClick.Add(OkBtnEvent);
    }

    private void OkBtnEvent() {
        var node = EducationUI.EducationNode.educationNode;
        node.GotoTradeOrderEvent();
        ClosePopupWindow(true, true);
    }
}
