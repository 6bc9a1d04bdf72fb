/*
 * A test popup that gathers object data from resources, ores, complexes and materials into one
 * list and shows each entry on a button.
 */
using System.Collections.Generic;
using FairyGUI;

public class TestAddObjectWindow : PopupWindow<TestUI.TestAddObjectMainNode>
{
    private BaseUISource _uiSource;
    private List<ObjectConfig> _list;
    public TestAddObjectWindow()
    {
        _uiSource = new BaseUISource(true, new string[] { "TestUI" });
        AddUISource(_uiSource);
        PackageName = "TestUI";
        ResourceName = "TestAddObjectMainNode";
    }
    public override void Dispose()
    {
        _uiSource.RemovePackage();
        base.Dispose();
    }
    protected override void OnInit()
    {
        base.OnInit();

        mainNode.list.itemRenderer = ListItemRenderer;
        mainNode.list.onClickItem.Add(clickItemEvent);

        // Rows come in a fixed group order: all resources, then ores, complexes and materials.
        // Within resources, the order follows the dictionary's enumeration.
        _list = new List<ObjectConfig>();
        Dictionary<int, ResourceData> resourceDatas = DataHandler<ResourceDataHandler>.Instance.resourceDatas;
        foreach (KeyValuePair<int, ResourceData> kvp in resourceDatas)
        {
            _list.Add(kvp.Value.GetObjectData);
        }
        OreData[] orelist = DataHandler<OreDataHandler>.Instance.Ores.ToValues;
        foreach (OreData item in orelist)
        {
            _list.Add(item.GetObjectData);
        }
        ComplexData[] complexlist = DataHandler<ComplexDataHandler>.Instance.Complexs.ToValues;
        foreach (ComplexData item in complexlist)
        {
            _list.Add(item.GetObjectData);
        }
        MaterialData[] materiallist = DataHandler<MaterialDataHandler>.Instance.materialDatas.ToValues;
        foreach (MaterialData item in materiallist)
        {
            _list.Add(item.GetObjectData);
        }
        // The count is set only after all four groups are appended. For example, 3 resources, 2
        // ores, 1 complex and 4 materials give 10 rows.
        mainNode.list.numItems = _list.Count;
    }
    void ListItemRenderer(int index, GObject obj)
    {
        var item = obj as TestUI.TestAddObjectBtn;
        var config = _list[index];
        // Each button receives the ObjectConfig at the same index of the combined list.
        item.objData = config;
    }
    private void clickItemEvent(EventContext context)
    {
    }
    void TestAddForeman(int foremanId)
    {
    }

    void TestAddForemanHandler(GameHTTP.HTTPRequest request, GameHTTP.HTTPMessage response)
    {
    }
}
