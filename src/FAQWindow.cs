/*
 * Lists the FAQ categories and opens the detail window for the one that is tapped. OnInit first
 * sizes the two tips labels by language. It then binds the list renderer and the click handler,
 * and sets numItems from FAQDataHandler's SuperclassList. Each row button holds its
 * SuperclassConfig, which itemEvent passes to a new FAQHowToWindow shown through PopupManager. The
 * window subscribes to FAQWindowsController's close event on init and unsubscribes on dispose.
 */
using System.Collections.Generic;
using FairyGUI;

public class FAQWindow : PopupWindow < FAQUI.FAQMainNode >
{
    private BaseUISource _uiSource;
    private List < SuperclassConfig > _superclassList;
    public FAQWindow()
    {
        _uiSource = new BaseUISource(true, new string[] { "FAQUI" });
        AddUISource(_uiSource);
        PackageName = "FAQUI";
        ResourceName = "FAQMainNode";
    }

    protected override void OnInit()
    {
        base.OnInit();
        TextFormat format = _mainNode.tipsLabel.titleLabel.textFormat;
        // German and French get size 100 and every other language gets 130. The same split is
        // repeated for bgLabel so that both labels end up the same size.
        if (Common.GetCurrentLanguage() == "de")
        {
            format.size = 100;
        }
        else if (Common.GetCurrentLanguage() == "fr")
        {
            format.size = 100;
        }
        else
        {
            format.size = 130;
        }

        // The changed format is assigned back so the label applies the new size.
        _mainNode.tipsLabel.titleLabel.textFormat = format;
        TextFormat formatBg = _mainNode.tipsLabel.bgLabel.textFormat;
        if (Common.GetCurrentLanguage() == "de")
        {
            formatBg.size = 100;
        }
        else if (Common.GetCurrentLanguage() == "fr")
        {
            formatBg.size = 100;
        }
        else
        {
            formatBg.size = 130;
        }

        _mainNode.tipsLabel.bgLabel.textFormat = formatBg;
        _mainNode.list.itemRenderer = ListItemRenderer;
        _mainNode.list.onClickItem.Add(itemEvent);
        _superclassList = ConfigHandler < FAQDataHandler > .Instance.SuperclassList;
        // The count comes from the list cached in _superclassList, so ListItemRenderer indexes
        // that same list.
        _mainNode.list.numItems = _superclassList.Count;
        FAQWindowsController.addWindowCloseEvent(CloseBtnEvent);
    }

    public override void Dispose()
    {
        _uiSource.RemovePackage();
        FAQWindowsController.removeWindowCloseEvent(CloseBtnEvent);
        base.Dispose();
    }

    private void ListItemRenderer(int index, GObject obj)
    {
        FAQUI.FAQHowBtn node = obj as FAQUI.FAQHowBtn;
        node.Reload(_superclassList[index]);
    }

    private void itemEvent(EventContext evenContext)
    {
        // evenContext.data is the clicked list item, whose SuperclassConfig was set by
        // ListItemRenderer.
        FAQUI.FAQHowBtn node = evenContext.data as FAQUI.FAQHowBtn;
        FAQHowToWindow window = new FAQHowToWindow(node.SuperclassConfig);
        SingletonData < PopupManager > .Instance.ShowWindow(window);
    }
}
