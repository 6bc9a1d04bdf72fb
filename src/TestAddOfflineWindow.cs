/*
 * A test popup offering eight rows, from one to eight hours. Tapping a row sends its hour count as
 * a "Test"/"updateLastLogoutTime" request. On success it applies the changed objects, posts
 * "Success" and reloads the loading scene.
 */
using System.Collections.Generic;
using FairyGUI;

public class TestAddOfflineWindow : PopupWindow<TestUI.TestAddRewardNode>
{
    private BaseUISource _uiSource;
    private List<object> _actions;

    public TestAddOfflineWindow()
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

        _actions = new List<object>();
        // One dictionary is built for each i from 1 to 8, so there are always eight rows. Row
        // index 0 holds hourCount 1 and index 7 holds 8.
        for(int i = 1;i<=8;++i)
        {
            string title = string.Format("增加{0}个小时", i);
            Dictionary<string, object> dictionary = new Dictionary<string, object>()
            {
                {"title1",title},
                {"hourCount",i},
            };
            _actions.Add(dictionary);
        }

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
        // This maps the recycled cell back to its data index in _actions.
        int index = _mainNode.list.ChildIndexToItemIndex(_mainNode.list.GetChildIndex(b));
        //根据 index 获取数据;
        Dictionary<string, object> rewardDic = ListConvert.dictionaryValue(_actions, index);
        // Tapping the third row gives index 2 and an hourCount of 3. A missing key would fall back
        // to 0 and send zero hours.
        int hourCount = DictionaryConvert.intValue(rewardDic, "hourCount", 0);

        TestClaimReward(hourCount);
    }

    void TestClaimReward(int hourCount)
    {
        GameHTTP.WebSocketRequest request = GameHTTP.WebSocketRequest.CreateRequest(
            "Test",
            "updateLastLogoutTime",
            TestClaimRewardHandler);

        request.SetParams("hourCount", hourCount);
        request.RequestStart();
    }

    void TestClaimRewardHandler(GameHTTP.HTTPRequest request, GameHTTP.HTTPMessage response)
    {
        if(response.ErrorCode == 0)
        {
            Dictionary<string, object> responseObject = response.Data.toDictionary();
            Dictionary<string, object> changeObject =
                responseObject.dictionaryValue("changeObject");

            ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);
            
            SingletonData<PopupManager>.Instance.PostNotification("Success");
            // Unlike the other test windows here, a successful reply also reloads the loading
            // scene after the changes are applied.
            SingletonData<PopupManager>.Instance.ReloadLoadingScene();
        }
    }
}
