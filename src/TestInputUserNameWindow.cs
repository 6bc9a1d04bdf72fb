/*
 * A test popup for renaming the user. The field is prefilled, and OK checks the typed name before
 * sending "Test"/"updateUserInfo" with the field set to "name". A successful reply applies the
 * changed objects and shows a notice.
 */
using System.Collections.Generic;

public class TestInputUserNameWindow : PopupWindow<TestUI.TestInputUserName>
{
    private BaseUISource _uiSource;
    public TestInputUserNameWindow()
    {
        _uiSource = new BaseUISource(true, new string[] { "TestUI" });
        AddUISource(_uiSource);
        PackageName = "TestUI";
        ResourceName = "TestInputUserName";
    }
    public override void Dispose()
    {
        _uiSource.RemovePackage();
        base.Dispose();
    }
    protected override void OnInit()
    {
        base.OnInit();
        _mainNode.cancelBtn.onClick.Add(CloseBtnEvent);
        _mainNode.okbtn.onClick.Add(OkEvent);
        // The prefill is the name followed by the id. For example, name "abc" and id 42 give
        // "abc42", so pressing OK at once differs from the current name and is sent.
        _mainNode.inputLabel.text = DataHandler<UserDataHandler>.Instance.GameUserData.userName + DataHandler<UserDataHandler>.Instance.GameUserData.userId;
    }

    void OkEvent()
    {
        string userName = _mainNode.inputLabel.text;
        // A name equal to the current one returns silently, with no request and no notice.
        if(userName == DataHandler<UserDataHandler>.Instance.GameUserData.userName)
        {
            //相同无法修改
            return;
        }
        // Names longer than 20 by GetUTF8Length are rejected with a notice. A null or empty name
        // skips this check and is sent to the server.
        if(string.IsNullOrEmpty(userName) == false && userName.GetUTF8Length() > 20)
        {
            //超过长度
            SingletonData<PopupManager>.Instance.PostNotification("超过20个字符了");
            return;
        }
        TestUpdateUserName(userName);
    }

    void TestUpdateUserName(string userNmae)
    {
        GameHTTP.WebSocketRequest request = GameHTTP.WebSocketRequest.CreateRequest(
            "Test",
            "updateUserInfo",
            TestUpdateUserNameHandler);

        // "updateField" tells the request which user field to set; this window always sets "name".
        request.SetParams("updateField", "name");
        request.SetParams("updateValue", userNmae);
        request.RequestStart();
    }

    void TestUpdateUserNameHandler(GameHTTP.HTTPRequest request, GameHTTP.HTTPMessage response)
    {
        if (response.ErrorCode == 0)
        {
            Dictionary<string, object> responseObject = response.Data.toDictionary();
            Dictionary<string, object> changeObject =
                responseObject.dictionaryValue("changeObject");

            ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);
            SingletonData<PopupManager>.Instance.PostNotification("修改成功");
        }
    }
}
