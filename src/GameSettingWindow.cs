/*
 * Settings popup whose close button dismisses it. It also holds the purchase-restore flow, which
 * blocks input while restoring, and a helper that shows the invite-code reward list in an alert.
 */
using FairyGUI;
using UnityEngine;
using GameUISource;
using CommonUI;
using GameLib.NotificationCenter;


public class GameSettingWindow : PopupWindow<GameSettingUI.GameSettingMainNode>{
    private BaseUISource _uiSource;

    public GameSettingWindow() 
    {
        // The UI package is added here and removed in Dispose, so the two calls must stay paired.
        _uiSource = new BaseUISource (true, "GameSettingUI");
        this.AddUISource (_uiSource);
        this.PackageName = "GameSettingUI";
        this.ResourceName = "GameSettingMainNode";
    }

    protected override void OnInit() {
        base.OnInit ();
        _mainNode.contentNode.closeButton.onClick.Add(this.CloseBtnEvent);
    }

    void UserInviteCodeResult()
    {
        var newRewardList = ConfigHandler<RewardDataHandler>.Instance.GetRewardList(ConfigHandler<CommonDataHandler>.Instance.inviteCodeReward);
        var alertWindow = new CommonUI.AlertRewardWindow(Common.LocalizedStringForKey("THANK YOU!"),newRewardList);
        SingletonData<PopupManager>.Instance.ShowWindow(alertWindow);
    }
    public override void Dispose() {
        _uiSource.RemovePackage ();
        base.Dispose();
    }

    void RestoreBtnEvent()
    {
        // Input is blocked and the mask is shown until OnTransactionsRestored runs, so a second
        // restore cannot be started from the UI meanwhile.
        _mainNode.touchable = false;
        _mainNode.maskNode.visible = true;
        SingletonData<GamePurchasing.IAPManager>.Instance.RestorePurchasedProducts(OnTransactionsRestored);
    }

    private void OnTransactionsRestored(bool success)
    {
        Debug.Log("Transactions restored.");

        // Input is given back on success and on failure alike; only success shows a confirmation
        // alert.
        _mainNode.maskNode.visible = false;
        _mainNode.touchable = true;
        if (success)
        {
            var alertWindow = new CommonUI.SimpleAlertWindow(string.Empty, Common.LocalizedStringForKey("Restore Successfully!"));
            SingletonData<PopupManager>.Instance.ShowWindow(alertWindow);
        }
    }   
}
