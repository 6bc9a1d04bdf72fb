/*
 * Opens the decoration setup popup for one DecorationData. OnInit hands the window and the data to
 * the main node and reloads it, and manto cell lookups are passed straight through to the node.
 */
using UnityEngine;

using FairyGUI;
using FairyGUIUtil;

using SetDecorationUI;

public class SetDecorationWindow : PopupWindow<SetDecorationNode>
{
    private BaseUISource _uiSource;
    private DecorationData _decorationData;

    public SetDecorationWindow(DecorationData decorationData)
    {
        this._uiSource = new BaseUISource(true, "SetDecorationUI");
        this.AddUISource(this._uiSource);
        PackageName = "SetDecorationUI";
        ResourceName = "SetDecorationNode";
        _decorationData = decorationData;
    }

    public override void Dispose()
    {
        _uiSource.RemovePackage();
        base.Dispose();
    }

    protected override void OnInit()
    {
        base.OnInit();
        // Both values are assigned before Reload, so a Reload that reads them sees this window and
        // its data.
        _mainNode.window = this;
        _mainNode.decorationData = _decorationData;
        _mainNode.Reload();
    }

    public SetDecorationMantoCellNode getMantoCellNode(int index)
    {
        return _mainNode.getMantoCellNode(index);
    }
}
