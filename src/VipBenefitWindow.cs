/*
 * Shows the VIP benefits panel from the VIPUI package. The cell's close button gets its handler in
 * OnInit, and Dispose removes it before releasing the package.
 */
using FairyGUI;

public class VipBenefitWindow : PopupWindow<VIPUI.VIPNode>
{
    private BaseUISource _uiSource;

    public VipBenefitWindow()
    {
        _uiSource = new BaseUISource(true, new string[] {"VIPUI"});
        AddUISource(_uiSource);
        PackageName = "VIPUI";
        ResourceName = "VIPNode";
    }

    protected override void OnInit()
    {
        base.OnInit();

        _mainNode.cellNode.closeButton.onClick.Add(CloseBtnEvent);
    }

    public override void Dispose()
    {
        _mainNode.cellNode.closeButton.onClick.Remove(CloseBtnEvent);
        _uiSource.RemovePackage();
        base.Dispose();
    }
}
