/*
 * Invite popup that waits for the AppRequestResult notification. A result with non-null UserInfo
 * closes the window and opens a confirmation alert; a null UserInfo leaves the window open.
 * Dispose removes the registration before removing the package.
 */
using GameLib.NotificationCenter;
using UnityEngine;
using FairyGUI;
using FacebookUI;

public class FacebookInviteWindow : PopupWindow<FacebookInviteNode>
{
    BaseUISource _uiSource;

    public FacebookInviteWindow()
    {
        _uiSource = new BaseUISource(true, "FacebookUI");
        this.AddUISource(_uiSource);
        this.PackageName = "FacebookUI";
        this.ResourceName = "FacebookInviteNode";
    }

    protected override void OnInit()
    {
        base.OnInit();

        NotificationCenter.Default.Register("AppRequestResult", this, msg =>
        {
            appRequestResult(msg);
        });
    }

    public override void Dispose()
    {
        NotificationCenter.Default.RemoveRegister("AppRequestResult", this, null);
      
        _uiSource.RemovePackage();
        base.Dispose();
    }

    void appRequestResult(NotificationMessage msg)
    {
        // Logged for every result, including one with null UserInfo.
        Debug.Log("Invite request success");
        if (msg.UserInfo != null)
        {
            this.CloseBtnEvent();
            var title = Common.LocalizedStringForKey("INVITATION SENT");//邀请发送成功
            var message = Common.LocalizedStringForKey("WHEN YOUR FRIENDS LOGIN WITH FB IN THE GAMES,YOUR WILL GET GOLD BONUS.");//当你的好友登陆fb时，你将会获取金条奖励
            var okTitle = Common.LocalizedStringForKey("OK");//确认
            var window = new CommonUI.AlertSurePopupWindow(title, message, okTitle);
            SingletonData<PopupManager>.Instance.ShowWindow(window);
        }
    }
}
