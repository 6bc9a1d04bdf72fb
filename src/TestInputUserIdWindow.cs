/// <summary>
/// A test popup for logging in as a given user id. The field is prefilled with the id passed to the
/// constructor, and OK calls CustomLogin with the typed id. The window closes when the
/// "UserLoginEnd" notification arrives.
/// </summary>
public class TestInputUserIdWindow : PopupWindow<TestUI.TestInputUserId>
{
    private BaseUISource _uiSource;
    private int _userId;
    public TestInputUserIdWindow(int userId)
    {
        _uiSource = new BaseUISource(true, new string[] { "TestUI" });
        AddUISource(_uiSource);
        PackageName = "TestUI";
        ResourceName = "TestInputUserId";
        _userId = userId;
    }
    public override void Dispose()
    {
        _uiSource.RemovePackage();
        // This removes the listener registered in OnInit so it does not outlive the window.
        GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("UserLoginEnd", this);
        base.Dispose();
    }
    protected override void OnInit()
    {
        base.OnInit();
        _mainNode.okbtn.onClick.Add(OkEvent);
        _mainNode.inputLabel.text = _userId.toString();
        GameLib.NotificationCenter.NotificationCenter.Default.Register("UserLoginEnd", this, delegate
        {
            CloseBtnEvent();
        });
    }

    void OkEvent()
    {
        int userId = _mainNode.inputLabel.text.toInt();
        // The window does not close here. It stays open until "UserLoginEnd" is posted, which the
        // OnInit registration handles.
        DataHandler<UserDataHandler>.Instance.CustomLogin(userId);
    }
}
