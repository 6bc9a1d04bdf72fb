/*
 * Shows one FAQ category that was picked from the FAQ list. OnInit looks up the subclass config by
 * the category's Id and switches the status controller to that config's Type page. A "list" type
 * fills the list, with each row built from the matching SubclassListConfig entry. Any other type
 * loads one image by its full path and selects the picture page named after the category Id. The
 * window subscribes to FAQWindowsController's close event on init and unsubscribes in Dispose
 * before the package is released.
 */
using System.Collections.Generic;
using FairyGUI;

public class FAQHowToWindow : PopupWindow < FAQUI.FAQHowToMainNode >
{
    private BaseUISource _uiSource;
    private SuperclassConfig _config;
    private SubclassConfig _subclassConfig;
    private List < SubclassListConfig > _subclassList;
    public FAQHowToWindow(SuperclassConfig config)
    {
        _uiSource = new BaseUISource(true, new string[] { "FAQUI" });
        AddUISource(_uiSource);
        PackageName = "FAQUI";
        ResourceName = "FAQHowToMainNode";
        _config = config;
    }

    protected override void OnInit()
    {
        base.OnInit();
        // The renderer must be bound before numItems is assigned below, because setting numItems
        // renders the rows through it.
        _mainNode.mainNode.list.itemRenderer = ListItemRenderer;
        _mainNode.mainNode.bg.title = Common.LocalizedStringForKey(_config.Title, true);
        _subclassConfig = ConfigHandler < FAQDataHandler > .Instance.GetSubclassConfig(_config.Id);
        _subclassList = _subclassConfig.SubclassList;
        _mainNode.mainNode.status.selectedPage = _subclassConfig.Type;
        if (_subclassConfig.Type == "list")
        {
            // A null SubclassList leaves the list at its default item count.
            if (_subclassList != null)
            {
                _mainNode.mainNode.list.numItems = _subclassList.Count;
            }
        }
        else
        {
            string url = SingletonData < FileUtils > .Instance.GetFullPath(_subclassConfig.Image);
            Common.Log("url " + url);
            _mainNode.mainNode.pictureNode.pictureNode.picture.url = url;
            // The picture page is chosen by the category Id as text, so Id 3 selects page "3".
            _mainNode.mainNode.pictureNode.pictureNode.pictureStatus.selectedPage = ObjectConvert.toString(_config.Id, null);
        }

        FAQWindowsController.addWindowCloseEvent(CloseBtnEvent);
    }

    public override void Dispose()
    {
        FAQWindowsController.removeWindowCloseEvent(CloseBtnEvent);
        _uiSource.RemovePackage();
        base.Dispose();
    }

    private void ListItemRenderer(int index, GObject obj)
    {
        FAQUI.FAQHowCellNode node = obj as FAQUI.FAQHowCellNode;
        // index runs from 0 to Count-1 of _subclassList, because numItems was set from that count.
        node.Reload(_subclassList[index]);
    }
}
