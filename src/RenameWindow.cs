/*
 * Rename popup. OnInit shows the rename cost, which is zero when the user's rename is free. The
 * confirm button checks the entered name for bad words before sending it through UserDataHandler,
 * then acts on the returned error code.
 */
using CommonUI;
using FairyGUI;
using UnityEngine;
using GameUISource;
using GameLib.NotificationCenter;

public class RenameWindow : PopupWindow<GameSettingUI.RenameNode> {
    private BaseUISource _uiSource;
    private GameUserData _gameUserData;
    public RenameWindow() 
    {
        _uiSource = new BaseUISource (true, "GameSettingUI");
        this.AddUISource (_uiSource);
        this.PackageName = "GameSettingUI";
        this.ResourceName = "RenameNode";
    }

    protected override void OnInit() {
        base.OnInit ();
        _gameUserData = DataHandler<UserDataHandler>.Instance.GameUserData;
        var cost = ConfigHandler<CostDataHandler>.Instance.GetFirstCost(_gameUserData.ConfigData.RenameCostId);
        mainNode.costLabel.text = _gameUserData.isFree ? "0" : ObjectConvert.toString(cost.Count);
        this.mainNode.confirmBtn.onClick.Add(ConfirmBtnEvent);
    }

    public override void Dispose() {
        _uiSource.RemovePackage ();
        mainNode.confirmBtn.onClick.Remove(ConfirmBtnEvent);
        base.Dispose();
    }

    void ConfirmBtnEvent()
    {
        var newName = mainNode.inputLabel.text;

        // A name that contains a filtered word is never sent to WebPlayerRename; the player only
        // sees an alert.
        var hadBadWord = Crosstales.BWF.Manager.BadWordManager.Contains(newName);
        if (hadBadWord)
        {
            string alertTitle     = Common.LocalizedStringForKey("hadBadWordWindowTitle");
            string alertContent   = Common.LocalizedStringForKey("hadBadWordWindowContent");

            var alert = new CommonUI.AlertSurePopupWindow(alertTitle,alertContent,"sure",true);
             SingletonData<PopupManager>.Instance.ShowWindow (alert);
        }
        else
        {
            var errorCode = DataHandler<UserDataHandler>.Instance.WebPlayerRename(newName);
            if (errorCode == ServerErrorCode.DOLLAR_NOT_ENOUGH)
            {
                // A shortage of currency goes to the shared error handler, along with the rename
                // cost id and ConfirmBtnEvent as its callback.
                PopupManager.ProcessErrorCode(errorCode,_gameUserData.ConfigData.RenameCostId, ConfirmBtnEvent);
            }
            else if (errorCode != ServerErrorCode.SUCCESS)
            {
                // Any other failure shows an illegal-name tip and keeps the popup open; only
                // SUCCESS closes it.
                mainNode.illegalTipsLabel.text = Common.LocalizedStringForKey("illegal name tips");
            }
            else
            {
                CloseBtnEvent();
            }
        }
    }
}
