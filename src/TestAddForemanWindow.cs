/*
 * A test popup that lists every foreman config. Clicking a row sends a
 * "Test"/"addForemanByConfigId" request with that config's id. A successful reply has its changed
 * objects applied and posts a "Success" notice. The renderer is set before numItems because
 * setting the count is what makes the list render rows through ListItemRenderer.
 */
using System.Collections.Generic;
using FairyGUI;

public class TestAddForemanWindow : PopupWindow<TestUI.TestAddForemanMainNode>
{
    private BaseUISource _uiSource;
    private ForemanConfig[] _list;

    public TestAddForemanWindow()
    {
        _uiSource = new BaseUISource(true, new string[] { "TestUI" });
        AddUISource(_uiSource);
        PackageName = "TestUI";
        ResourceName = "TestAddForemanMainNode";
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

        // The array is cached so that the item count and the renderer index the same data.
        _list = DataHandler<ForemanDataHandler>.Instance.GetAllForemanConfig();
        mainNode.list.numItems = _list.Length;
    }
    
    void ListItemRenderer(int index, GObject obj)
    {
        var item = obj as TestUI.TestAddForemanButton;
        var config = _list[index];
        // Storing the config on the button is how clickItemEvent knows which foreman was picked,
        // without any index lookup.
        item.foremanConfig = config;
    }

    private void clickItemEvent(EventContext context)
    {
        var item = context.data as TestUI.TestAddForemanButton;
        // Rows whose button has no config are ignored, and no request is sent.
        if (item.foremanConfig != null)
            TestAddForeman(item.foremanConfig.Id);
    }

    void TestAddForeman(int foremanId)
    {
        GameHTTP.WebSocketRequest request = GameHTTP.WebSocketRequest.CreateRequest(
            "Test",
            "addForemanByConfigId",
            TestAddForemanHandler);

        request.SetParams("foremanConfigId", foremanId);
        request.RequestStart();
    }

    void TestAddForemanHandler(GameHTTP.HTTPRequest request, GameHTTP.HTTPMessage response)
    {
        // A nonzero error code is dropped silently: nothing is applied and no notice is shown.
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
