/*
 * A test popup that lists all IAP shop products in a virtual list. Tapping a row sends that
 * product's id as a "Test"/"iap" request. A successful reply has its changed objects applied and
 * posts a "Success" notice.
 */
using System.Collections.Generic;
using FairyGUI;

public class TestAddIAPRewardWindow : PopupWindow<TestUI.TestAddRewardNode>
{
    private BaseUISource _uiSource;
    private List<RewardConfig> _actions;
    private List<ShopProductConfig> _list;

    public TestAddIAPRewardWindow()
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

        _list = DataHandler<ShopDataHandler>.Instance.GetAllIAPProducts();
        _mainNode.list.itemRenderer = ListItemRenderer;
        // A virtual list reuses a small set of cell objects while scrolling, so a cell's child
        // index is not the data index.
        _mainNode.list.SetVirtual();
        Reload();
    }

    void Reload()
    {
        // Reload only resets the count, which re-renders rows from the cached _list; it does not
        // fetch the products again.
        _mainNode.list.numItems = _list.Count;
    }

    void ListItemRenderer(int index, GObject obj)
    {
        var data = ListConvert.objectValue<ShopProductConfig>(_list, index);
        TestUI.TestCellNode cell = obj as TestUI.TestCellNode;
        cell.title = Common.LocalizedStringForKey(data.Desc);
        // Recycled cells are rendered many times. Removing the handler before adding it keeps
        // exactly one handler per cell, so one tap sends one request.
        cell.onClick.Remove(DispatchTouchEvent);
        cell.onClick.Add(DispatchTouchEvent);
    }

    void DispatchTouchEvent(EventContext context)
    {
        GButton b = context.sender as GButton;
        // The tapped cell's child position is converted back to the data index, so the product
        // read is the one the cell currently shows.
        int index = _mainNode.list.ChildIndexToItemIndex(_mainNode.list.GetChildIndex(b));
        //根据 index 获取数据;
        ShopProductConfig rewardDic = ListConvert.objectValue<ShopProductConfig>(_list, index);

        TestClaimReward(rewardDic.ProductId);
    }

    void TestClaimReward(int productId)
    {
        GameHTTP.WebSocketRequest request = GameHTTP.WebSocketRequest.CreateRequest(
            "Test",
            "iap",
            TestIapHandler);

        request.SetParams("productId", productId);
        request.RequestStart();
    }

    void TestIapHandler(GameHTTP.HTTPRequest request, GameHTTP.HTTPMessage response)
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
