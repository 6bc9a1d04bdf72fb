/*
 * Opens the cowboy main window from the CowboyPackUI package and removes that package when
 * disposed. OnInit gives the siphon reward node a reference to this window.
 */
using CommonUI;
using CowboyPackUI;
using FairyGUI;
using Spine.Unity;
using GameLib.NotificationCenter;

public class CowboyWindow : PopupWindow<CowboyNode>
{
    public const string WindowName = "CowboyNode";

    private BaseUISource _uiSource;

    public CowboyWindow()
    {
        _uiSource = new BaseUISource(true, "CowboyPackUI");
        AddUISource(_uiSource);
        PackageName = "CowboyPackUI";
        ResourceName = "CowboyNode";
    }

    protected override void OnInit()
    {
        base.OnInit();
        // The node receives this window itself, set once the main node has been built in
        // base.OnInit.
        _mainNode.siphonRewardNode.window = this;
    }

    public override void Dispose()
    {
        _uiSource.RemovePackage();
        base.Dispose();
    }
}
