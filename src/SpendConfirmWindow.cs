/// <summary>
/// Shows a spend confirmation popup from the CommonUI package. The constructor stores the title,
/// content, cost and button label, and OnInit writes them into the node. The confirm button closes
/// the window and then runs the confirm handlers, at most once.
/// </summary>
public class SpendConfirmWindow : PopupWindow<CommonUI.SpendConfirmNode>
{
    private BaseUISource _uiSource;
    private string _title;
    private string _cost;
    private string _content;
    private string _btnText;

    public SpendConfirmWindow(string title, string content, string cost, string btnText = "sure", AlertWindowConfirmEvent confirmEvent = null)
    {
        _uiSource = new BaseUISource(true, new string[] { "CommonUI" });
        AddUISource(_uiSource);
        PackageName = "CommonUI";
        ResourceName = "SpendConfirmNode";
        _title = title;
        _content = content;
        _cost = cost;
        // Only the button label goes through localization; the title, content and cost are shown
        // exactly as passed, so callers must localize those themselves.
        _btnText = Common.LocalizedStringForKey(btnText);
        _confirmEvent += confirmEvent;
    }
    
    /// <summary>
    /// 确认事件
    /// </summary>
	public event AlertWindowConfirmEvent _confirmEvent;

    protected override void OnInit()
    {
        base.OnInit();

        _mainNode.countLabel.text = _cost;
        mainNode.commonNode.title = _title;
        mainNode.content.text = _content;
        
        mainNode.sureBtn.title = _btnText;
        _mainNode.sureBtn.onClick.Add(SureEvent);
    }

    void SureEvent()
    {
        CloseBtnEvent();
        if(_confirmEvent != null)
        {
            _confirmEvent();
            // Clearing the event after invoking it stops a later call to SureEvent from running
            // the same handlers a second time.
            _confirmEvent = null;
        }
    }
}
