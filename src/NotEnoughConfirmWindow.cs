/*
 * Lists the items the player is short of. The constructor stores the given list, and OnInit binds
 * the renderer and sets the item count. Each cell shows the item's icon from its object config and
 * its formatted count. Unlike the other windows, it registers no UI source, and Dispose only calls
 * the base.
 */
using EducationUI;
using System.Collections.Generic;

public class NotEnoughConfirmWindow : PopupWindow<NotEnoughConfirmNode>
{
    private List<ObjectKeyCount> _itemList;
    public NotEnoughConfirmWindow(List<ObjectKeyCount> itemList)
    {
        PackageName = "EducationUI";
        ResourceName = "NotEnoughConfirmNode";
        _itemList = itemList;
    }

    public override void Dispose()
    {
        base.Dispose();
    }

    protected override void OnInit()
    {
        base.OnInit();
        mainNode.itemList.itemRenderer = ListItemRenderer;
        mainNode.itemList.numItems = _itemList.Count;
    }
    private void ListItemRenderer(int index, FairyGUI.GObject obj)
    {
        NotEnoughCellNode itemNode = (obj as NotEnoughCellNode);
        
        ObjectConfig config = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(_itemList[index].Key);
        itemNode.icon = config.FullUrl;
        itemNode.countLabel.text = ObjectConvert.toString(_itemList[index].Count);
    }
}
