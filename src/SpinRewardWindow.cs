/// <summary>
/// Opens the SpinRewardUI popup. It hands the content node a reference to this window and the
/// remaining disappear time given to the constructor. Dispose removes the loaded package before
/// base cleanup.
/// </summary>
public class SpinRewardWindow : PopupWindow<SpinRewardUI.SpinRewardNode>
{
    private BaseUISource _uiSource;
    private int _disappearRemainTime;

    public SpinRewardWindow(int disappearRemainTime)
    {
        _uiSource = new BaseUISource(true, new string[] { "SpinRewardUI" });
        AddUISource(_uiSource);
        PackageName = "SpinRewardUI";
        ResourceName = "SpinRewardNode";
        _disappearRemainTime = disappearRemainTime;
    }
    public override void Dispose()
    {
        _uiSource.RemovePackage();
        base.Dispose();
    }
    protected override void OnInit()
    {
        base.OnInit();

        _mainNode.contentNode.window = this;
        // The time is held from the constructor until OnInit, which is where the node is filled
        // in.
        _mainNode.contentNode.disappearRemainTime = _disappearRemainTime;
    }
}
