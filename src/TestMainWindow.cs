/*
 * A test popup with a back button that closes it and a clipping list of five cells, each showing a
 * Spine animation on its graph.
 */
using FairyGUI;
using Spine.Unity;

public class TestMainWindow : PopupWindow<TestUI.TestMainNode>
{
    private BaseUISource _uiSource;
    public TestMainWindow()
    {
        _uiSource = new BaseUISource(true, new string[] { "TestUI" });
        AddUISource(_uiSource);
        PackageName = "TestUI";
        ResourceName = "TestMainNode";
    }
    public override void Dispose()
    {
        _uiSource.RemovePackage();
        base.Dispose();
    }
    protected override void OnInit()
    {
        base.OnInit();

        mainNode.clippingNode.list.itemRenderer = ListItemRenderer;
        mainNode.backButton.onClick.Add(CloseBtnEvent);
        // The row count is fixed at five, so ListItemRenderer runs for indexes 0 to 4.
        mainNode.clippingNode.list.numItems = 5;
    }
    void ListItemRenderer(int index, GObject obj)
    {
        var item = obj as TestUI.TestClippingCellNode;
        // Every render call builds a new animation on the cell's graph and starts it on "ui1".
        var animation = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_273", 2f, item.graph);
        // Setting the skeleton's alpha to 0.7 draws the animation partly transparent.
        animation.Skeleton.A = 0.7f;
        animation.setAnimation("ui1");
        animation.wrapper.supportStencil = true;
    }
}
