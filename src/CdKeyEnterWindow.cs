/*
 * Lets the player type a code and exchange it through the CdKey data handler. A returned error
 * code other than OK shows a localized alert straight away. A successful exchange arrives later as
 * CdKeyExchangeNotification, whose handler clears the input and plays the success animation, and
 * Dispose removes that handler.
 */
using System.Security.Cryptography;
using GameLib.NotificationCenter;
using UnityEngine;
using FairyGUI;

public class CdKeyEnterWindow : PopupWindow<BoostUI.CdKeyEnterNode>
{
    private BaseUISource _uiSource;
    public CdKeyEnterWindow()
    {
        _uiSource = new BaseUISource(true, new string[] { "BoostUI" });
        AddUISource(_uiSource);
        PackageName = "BoostUI";
        ResourceName = "CdKeyEnterNode";
    }

    protected override void OnInit()
    {
        base.OnInit();
        _mainNode.getVipBtn.onClick.Add(GetVipBtnEvent);

        NotificationCenter.Default.Register("CdKeyExchangeNotification", this, msg =>
        {
            // The input is cleared only on confirmed success, so a failed code stays in the field
            // for the user to correct.
            _mainNode.inputLabel.text = string.Empty;
            CommonUI.ConfirmAniNode confirmAniNode = _mainNode.confirmAniNode as CommonUI.ConfirmAniNode;
            confirmAniNode.playAni(Common.LocalizedStringForKey("SUCCESS!"));
        });
    }

    public override void Dispose()
    {
        NotificationCenter.Default.RemoveRegister("CdKeyExchangeNotification", this, null);
        base.Dispose();
    }

    private void GetVipBtnEvent()
    {
        var cdKeyData = _mainNode.inputLabel.text;

        ServerErrorCode errorCode = ConfigHandler<CdKeyDataHandler>.Instance.ExchangeCdKey(cdKeyData);
        if (errorCode != ServerErrorCode.OK)
        {
            // The alert text key is built from the numeric error code. For example, code 12 looks
            // up "ServerErrorKey12".
            string msg = Common.LocalizedStringForKey(string.Format("ServerErrorKey{0}", (int) errorCode));
            CommonUI.SimpleAlertWindow window = new CommonUI.SimpleAlertWindow(string.Empty, msg);
            SingletonData<PopupManager>.Instance.ShowWindow(window);
        }
    }
}
