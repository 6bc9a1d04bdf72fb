/*
 * Shows a popup where the player types an invite code and submits it through
 * InviteFriendsDataHandler.InputCode. The constructor stores a success callback; OnInit wires the
 * confirm button, prefills a copied code and listens for the "InviteFriendsInputCode" reply. A
 * successful reply runs the callback and closes the window, and Dispose unregisters the listener
 * and releases the UI package.
 */
using UnityEngine;

using FairyGUI;

using GameHTTP;
using GameLib.NotificationCenter;
using DG.Tweening;
using Spine.Unity;

public class InviteImportWindow : PopupWindow<InviteFriendsUI.InviteImportNode> {
    private SuccessfulEvent _successfulEvent;
    private BaseUISource _uiSource;

    public InviteImportWindow(SuccessfulEvent successfulEvent) {
        _uiSource = new BaseUISource(true, new string[] { "InviteFriendsUI" });
        AddUISource(_uiSource);

        PackageName = "InviteFriendsUI";
        ResourceName = "InviteImportNode";
        _successfulEvent = successfulEvent;
    }

    protected override void OnInit() {
        base.OnInit();

        _mainNode.confirmBtn.onClick.Add(confirmBtnEvent);
        NotificationCenter.Default.Register("InviteFriendsInputCode", this, delegate(NotificationMessage msg) {
            var response = msg.UserInfo as HTTPMessage;
            if (response.ErrorCode == ServerErrorCode.SUCCESS) {
                // The callback is cleared after it runs, so a second success reply cannot fire it
                // or close the window again.
                if (_successfulEvent != null) {
                    _successfulEvent();
                    _successfulEvent = null;
                    CloseBtnEvent();
                }
            }
            // This runs on every reply, success or failure, so the window takes input again.
            this.touchable = true;
        });

        var toCopyCode = DataHandler<InviteFriendsDataHandler>.Instance.CopyCode;
        // The prefill is skipped for a null or empty copied code and for the player's own code.
        if (toCopyCode != null && toCopyCode != string.Empty && toCopyCode != DataHandler<InviteFriendsDataHandler>.Instance.MyCode) {
            _mainNode.inputLabel.text = toCopyCode;
        }
    }

    public override void Dispose() {
        NotificationCenter.Default.RemoveRegister("InviteFriendsInputCode", this);
        _successfulEvent = null;
        _uiSource.RemovePackage();
        base.Dispose();
    }

    private void confirmBtnEvent() {
        var code = _mainNode.inputLabel.text;
        var error = DataHandler<InviteFriendsDataHandler>.Instance.InputCode(code);
        // A SUCCESS return does nothing here; closing is left to the notification listener.
        if (error != ServerErrorCode.SUCCESS) {
            PopupManager.ProcessErrorCode(error);
		}
	}
}
