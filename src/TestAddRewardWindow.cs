/*
 * A test popup that lists the test reward config entries, sorted by their "order" value. Tapping a
 * row sends that entry's "rewardId" as a "Test"/"addReward" request. A successful reply has its
 * changed objects applied and shows a "Success" notice.
 */
using System.Collections.Generic;
using FairyGUI;

public class TestAddRewardWindow : PopupWindow<TestUI.TestAddRewardNode>
{
    private BaseUISource _uiSource;
    private List<object> _actions;

    public TestAddRewardWindow()
    {
        _uiSource = new BaseUISource(true, new string[] { "TestUI" });
        AddUISource(_uiSource);
        PackageName = "TestUI";
        ResourceName = "TestAddRewardNode";
    }

    public override void Dispose()
    {
        _uiSource.RemovePackage();
        base.Dispose();
    }

    protected override void OnInit()
    {
        base.OnInit();

        Dictionary<string, object> rewardConfig = ConfigHandler<TestRewardDataHandler>.Instance.getRewardConfig();
        // Only the config's values are kept and its keys are dropped, so the display order comes
        // from the sort below.
        List<object> rewardSortList = DictionaryConvert.getValuesList(rewardConfig);
        // The sort is ascending by "order", so entries with order 3, 1 and 2 appear as 1, 2, 3.
        // List.Sort is not stable, so entries with equal orders may end up in either relative
        // order.
        rewardSortList.Sort((x, y) =>
        {
            Dictionary<string, object> xConfig = x.toDictionary();
            Dictionary<string, object> yConfig = y.toDictionary();
            int xOrder = DictionaryConvert.intValue<string, object>(xConfig, "order");
            int yOrder = DictionaryConvert.intValue<string, object>(yConfig, "order");
            return xOrder.CompareTo(yOrder);
        });
        // _actions holds the sorted list, so the rendered rows and the tapped indexes both refer
        // to the same order.
        _actions = rewardSortList;

        _mainNode.list.itemRenderer = ListItemRenderer;
        _mainNode.list.SetVirtual();
        _mainNode.list.numItems = _actions.Count;
    }
    
    void ListItemRenderer(int index, GObject obj)
    {
        Dictionary<string, object> actionConfig = ListConvert.dictionaryValue(_actions, index);
        TestUI.TestCellNode cell = obj as TestUI.TestCellNode;
        cell.title = DictionaryConvert.stringValue<string, object>(actionConfig, "title1");
        // Recycled cells are rendered repeatedly, so the handler is removed before it is added,
        // keeping one click handler per cell.
        cell.onClick.Remove(DispatchTouchEvent);
        cell.onClick.Add(DispatchTouchEvent);
    }

    void DispatchTouchEvent(EventContext context)
    {
        GButton b = context.sender as GButton;
        // This maps the tapped cell's child position back to its data index in the sorted list.
        int index = _mainNode.list.ChildIndexToItemIndex(_mainNode.list.GetChildIndex(b));
        //根据 index 获取数据;

        Dictionary<string, object> rewardDic = ListConvert.dictionaryValue(_actions, index);
        // The rewardId comes from the same sorted entry whose "title1" the row displays.
        int rewardId = DictionaryConvert.intValue<string, object>(rewardDic, "rewardId");

        TestClaimReward(rewardId);
    }

    void TestClaimReward(int rewardId)
    {
        GameHTTP.WebSocketRequest request = GameHTTP.WebSocketRequest.CreateRequest(
            "Test",
            "addReward",
            TestClaimRewardHandler);

        request.SetParams("rewardId", rewardId);
        request.RequestStart();
    }

    void TestClaimRewardHandler(GameHTTP.HTTPRequest request, GameHTTP.HTTPMessage response)
    {
        if (response.ErrorCode == 0)
        {
            Dictionary<string, object> responseObject = response.Data.toDictionary();
            Dictionary<string, object> changeObject =
                responseObject.dictionaryValue("changeObject");

            ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);
            SingletonData<PopupManager>.Instance.PostNotification("Success");
        }
    }
}
