/// <summary>
/// Shows the TestLeagueNode popup from TestUI, with no behavior beyond the base window. Dispose
/// removes the TestUI package before base cleanup.
/// </summary>
public class TestLeagueWindow : PopupWindow<TestUI.TestLeagueNode>
{
    private BaseUISource _uiSource;

    public TestLeagueWindow()
    {
        _uiSource = new BaseUISource(true, new string[] { "TestUI" });
        AddUISource(_uiSource);
        PackageName = "TestUI";
        ResourceName = "TestLeagueNode";
    }

    public override void Dispose()
    {
        _uiSource.RemovePackage();
        base.Dispose();
    }

    protected override void OnInit()
    {
        base.OnInit();
        
    }
}
