/*
 * Lets the player pick a star rating and acts on it. Clicking a star selects it and every star
 * after it in the list, and the chosen count is stored. The rate button then offers a feedback
 * mail for 1 to 3 stars, shows a prompt at 0 stars, and opens the store review URL for 4 or 5
 * stars.
 */
using UnityEngine;

using FairyGUI;
using FairyGUIUtil;

using RateUI;
using CommonUI;

public class RateWindow : PopupWindow<RateNode>
{
    private BaseUISource _uiSource;
    private const int DefaultStarCount = 5;
    private int _starCount;

    public RateWindow()
    {
        this._uiSource = new BaseUISource(true, "RateUI");
        this.AddUISource(this._uiSource);
        PackageName = "RateUI";
        ResourceName = "RateNode";
    }

    protected override void OnInit()
    {
        base.OnInit();
        _starCount = 0;
        _mainNode.rateBtn.onClick.Add(rateBtnEvent);
        _mainNode.starList.itemRenderer = itemRenderer;
        _mainNode.starList.numItems = DefaultStarCount;
        _mainNode.starList.onClickItem.Add(starItemClickEvent);
    }

    public override void Dispose()
    {
        _uiSource.RemovePackage();
        base.Dispose();
    }

    private void itemRenderer(int index, GObject obj)
    {
        RateStarNode star = obj as RateStarNode;
        // Stars fill from the end of the list. With 3 stars chosen, index 2 gives 5-2=3, which is
        // not more than 3, so indices 2 to 4 show selected and indices 0 and 1 do not.
        star.status.selectedPage = ((DefaultStarCount - index) > _starCount) ? "none" : "selected";
    }

    private void starItemClickEvent(EventContext context)
    {
        RateStarNode star = context.data as RateStarNode;
        GList starList = _mainNode.starList;
        int index = starList.GetChildIndex(star);
        GObject[] starArr = starList.GetChildren();
        for (int i = 0; i < starArr.Length; i++)
        {
            RateStarNode otherStar = starArr[i] as RateStarNode;
            otherStar.status.selectedPage = (index <= i) ? "selected" : "none";
        }
        // Clicking index 1 selects indices 1 to 4 and stores 5-1=4 stars; itemRenderer and
        // rateBtnEvent both read this count.
        _starCount = DefaultStarCount - index;
    }

    private void rateBtnEvent()
    {
        // Ratings of 1 to 3 lead to a feedback alert whose confirm button opens the mail form
        // instead of the store review.
        if (_starCount < 4 && _starCount > 0)
        {
            string title = Common.LocalizedStringForKey("rateFeedbackTitle", true);
            string content = Common.LocalizedStringForKey("rateFeedbackContent", true);
            string okTitle = Common.LocalizedStringForKey("rateSendFeedback", true);
            SimpleAlertWindow win = new SimpleAlertWindow(title, content, SimpleAlertWindowType.ConfirmBtn, this.gotoFeedback, null, okTitle);
            SingletonData<PopupManager>.Instance.ShowWindow(win);
            return;
        }

        if (_starCount <= 0)
        {
            string title = Common.LocalizedStringForKey("rateNoneStarTitle", true);
            string content = Common.LocalizedStringForKey("rateNoneStarContent", true);
            SimpleAlertWindow win = new SimpleAlertWindow(title, content, SimpleAlertWindowType.OnlyOkBtn, null, null, null);
            SingletonData<PopupManager>.Instance.ShowWindow(win);
            return;
        }

        Application.OpenURL(CommonConfig.GetReviewUrl());
    }

    private void gotoFeedback()
    {
        // The mail title and version line come from localized format keys, filled with the app
        // name and Application.version; the content to append is empty.
        string title = string.Format(Common.LocalizedStringForKey("{0} feedback",true),Common.LocalizedStringForKey("AppName",true));
        string appendContent = string.Empty;
        string version = string.Format(Common.LocalizedStringForKey("version:{0}", true), Application.version);
        SingletonData<GamePurchasing.IAPManager>.Instance.SendMail(title, appendContent, version, Common.LocalizedStringForKey("OkTitle", true), Common.LocalizedStringForKey("CancelTitle", true), Common.LocalizedStringForKey("OkTitle", true));
    }
}
