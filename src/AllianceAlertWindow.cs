/*
 * Confirmation popup with a text body whose confirm and ok buttons both run SureEvent, closing the
 * window and then firing the stored ok callback once; the no button only closes. The status page
 * "onlyConfirm" or "none" follows the constructor flag.
 */
using FairyGUI;
using CommonUI;

public class AllianceAlertWindow : PopupWindow<AllianceAlertNode>
{
	private string _content;
	bool _onlyConfirm;
	private string _btnText;
	public AlertConfirmButton ConfirmButton;
	public AllianceAlertWindow(string content, AlertWindowOkEvent okEvent = null, bool onlyConfirm = false)
	{
		PackageName = "CommonUI";
		ResourceName = "AllianceAlertNode";
		_content = content;
		_onlyConfirm = onlyConfirm;
		this._okEvent += okEvent;
	}
	public event AlertWindowOkEvent _okEvent;
	public override void Dispose()
	{
		base.Dispose();
	}


	protected override void OnInit()
	{
		base.OnInit();
		ConfirmButton = _mainNode.confirmButton;
		ConfirmButton.onClick.Add(SureEvent);
		_mainNode.okButton.onClick.Add(SureEvent);
		_mainNode.noButton.onClick.Add(CloseBtnEvent);
		if (_content != null)
		{
			_mainNode.desLabel.text = _content;
		}
		_mainNode.status.selectedPage = _onlyConfirm ? "onlyConfirm" : "none";
	}

	void SureEvent()
	{
		CloseBtnEvent();
		if (_okEvent != null)
		{
			_okEvent();
			// Cleared after the call so a second click cannot invoke the callback again.
			_okEvent = null;
		}

	}
}
