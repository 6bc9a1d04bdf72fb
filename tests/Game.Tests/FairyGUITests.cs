using System.Collections.Generic;
using FairyGUI;
using Xunit;

/// <summary>
/// A UI node of the game built from its view under Assets/UI by the FairyGUI stand-in: the binder
/// registers the node's class, the node binds its children by index, and a tap reaches the handler
/// the node itself added. In the engine's collection, because GRoot is shared.
/// </summary>
[Collection("EngineHost")]
public class FairyGUITests
{
    static Dictionary<string, object> CdKey(string code, bool effect)
    {
        return new Dictionary<string, object> { { "cdKey", code }, { "effect", effect }, { "createTime", 0L }, { "rewardId", 1L } };
    }

    [Fact]
    public void CdKeyCellBindsItsViewAndItsCopyButtonCopiesTheCodeOnlyWhileUsable()
    {
        BoostUI.BoostUIBinder.BindAll();
        UIPackage.AddPackage("BoostUI");

        var cell = UIPackage.CreateObject("BoostUI", "CdKeyHistoryCellNode") as BoostUI.CdKeyHistoryCellNode;
        Assert.NotNull(cell);
        // ConstructFromXML took these by index: 2, 3, 4, 5, 6, 7 of the display list.
        Assert.Equal("titleCode", cell.titleCode.name);
        Assert.Equal("timeLabel", cell.timeLabel.name);
        Assert.Equal("copyBtn", cell.copyBtn.name);
        Assert.Equal("usedGroup", cell.usedGroup.name);
        Assert.Equal("status", cell.status.name);

        var data = new CdKeyData();
        data.ReloadData(CdKey("WEST-0042", true));
        cell.reload(data);
        Assert.Equal("copy", cell.status.selectedPage);
        Assert.EndsWith("WEST-0042", cell.titleCode.text);

        GRoot.inst.AddChild(cell);
        try
        {
            string copyPath = "#" + GRoot.inst.GetChildIndex(cell) + "/copyBtn";
            UniClipboard.SetText(string.Empty);
            Assert.True(HostView.Tap(copyPath));
            Assert.Equal("WEST-0042", UniClipboard.GetText());

            // A used code shows the "used" page, whose display gear hides the copy button: it can
            // no longer be tapped, and the clipboard keeps what it had.
            data.ReloadData(CdKey("WEST-0043", false));
            cell.reload(data);
            Assert.Equal("used", cell.status.selectedPage);
            Assert.False(HostView.Tap(copyPath));
            Assert.Equal("WEST-0042", UniClipboard.GetText());
            Assert.DoesNotContain("copyBtn", HostView.Dump());
        }
        finally
        {
            cell.Dispose();
        }
    }
}
