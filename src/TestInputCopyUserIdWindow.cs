/*
 * A test popup that copies one user's data into another user id. The source field is prefilled
 * with the current user id, and OK sends both typed ids as "Test"/"copyUserDataByUserId". On
 * success it applies the changes, shows a notice and posts "CopyUserId". This window listens for
 * that notification and closes itself when it arrives.
 */
using System.Collections.Generic;

public class TestInputCopyUserIdWindow : PopupWindow<TestUI.TestInputCopyUserId>
{
    private BaseUISource _uiSource;

    public TestInputCopyUserIdWindow()
    {
        _uiSource = new BaseUISource(true, new string[] { "TestUI" });
        AddUISource(_uiSource);
        PackageName = "TestUI";
        ResourceName = "TestInputCopyUserId";
    }
    public override void Dispose()
    {
        _uiSource.RemovePackage();
        // Dispose undoes both hookups made in OnInit, so the button handler and the notification
        // listener do not outlive the window.
        _mainNode.okbtn.onClick.Remove(OkEvent);
        GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("CopyUserId", this);
        base.Dispose();
    }
    protected override void OnInit()
    {
        base.OnInit();

        _mainNode.okbtn.onClick.Add(OkEvent);
        GameLib.NotificationCenter.NotificationCenter.Default.Register("CopyUserId", this, delegate
        {
            CloseBtnEvent();
        });
        _mainNode.copyUserInputLabel.text = DataHandler<UserDataHandler>.Instance.GameUserData.userId.toString();
    }

    void OkEvent()
    {
        // Both ids are read from the text fields at click time, so an edited source id is used
        // instead of the prefilled one.
        int copyUserId = _mainNode.copyUserInputLabel.text.toInt();
        int saveUserId = _mainNode.saveUserInputLabel.text.toInt();
        webCopyUserDataByUserId(copyUserId,saveUserId);
    }
    void webCopyUserDataByUserId(int copyUserId, int saveUserId)
    {
        GameHTTP.WebSocketRequest request = GameHTTP.WebSocketRequest.CreateRequest(
            "Test",
            "copyUserDataByUserId",
            webCopyUserDataByUserIdHandler);

        request.SetParams("copyUserId", copyUserId);
        request.SetParams("saveUserId", saveUserId);
        request.RequestStart();
    }

    void webCopyUserDataByUserIdHandler(GameHTTP.HTTPRequest request, GameHTTP.HTTPMessage response)
    {
        if(response.ErrorCode == 0)
        {
            Dictionary<string, object> responseObject = response.Data.toDictionary();
            Dictionary<string, object> changeObject = responseObject.dictionaryValue("changeObject");

            ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);

            SingletonData<PopupManager>.Instance.PostNotification("修改成功");
            // The window closes through this notification and only on success, so on an error it
            // stays open for another try.
            GameLib.NotificationCenter.NotificationCenter.Default.Post("CopyUserId");
        }

    }
}
