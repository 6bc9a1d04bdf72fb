/// <summary>
/// Shows the GameCreditsUI developer page and closes on any click on the window. OnInit adds
/// CloseBtnEvent to the window's onClick, and Dispose removes that handler after releasing the UI
/// package.
/// </summary>
public class GameSettingDeveloperWindow : PopupWindow < GameCreditsUI.GameSettingDeveloperNode >
{
    private BaseUISource _uiSource;
    public GameSettingDeveloperWindow()
    {
        _uiSource = new BaseUISource(true, new string[] { "GameCreditsUI" });
        AddUISource(_uiSource);
        PackageName = "GameCreditsUI";
        ResourceName = "GameSettingDeveloperNode";
    }

    protected override void OnInit()
    {
        base.OnInit();
        onClick.Add(CloseBtnEvent);
    }

    public override void Dispose()
    {
        _uiSource.RemovePackage();
        onClick.Remove(CloseBtnEvent);
        base.Dispose();
    }
}
