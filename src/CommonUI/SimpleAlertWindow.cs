/*
 * Shows a modal alert from the CommonUI package with a title, body text and either a single OK
 * button or a confirm/cancel pair. The constructors only record the texts, layout type and
 * callbacks. OnInit later copies them into the loaded view and wires up both buttons. Each
 * callback runs at most once, because it is cleared right after it is invoked. Closing the window
 * by any route through CloseWindowDoEvent also runs the cancel callback.
 */
using FairyGUI;

namespace CommonUI
{
	public class SimpleAlertWindow : PopupWindow<AlertNode>
	{
		/// <summary>
		/// When true, the cancel button runs its callback but leaves the window open;
		/// stayAfterConfirmEvent does the same for the confirm button.
		/// </summary>
		public bool stayAfterCancelEvent;

		public bool stayAfterConfirmEvent;

		private string _title;

		private string _content;

		private string _okBtnTitle;

		private SimpleAlertWindowType _type;

		public AlertConfirmButton ConfirmButton => _mainNode.contentNode.confirmButton;

		public AlertCancelButton CancelButton => _mainNode.contentNode.cancelButton;

		public event AlertWindowOkEvent _okEvent;

		public event AlertWindowOkEvent _cancelEvent;

		public SimpleAlertWindow(string title, string content)
		{
			updateView(title, content, SimpleAlertWindowType.OnlyOkBtn);
			_okEvent = null;
			_cancelEvent = null;
		}

		public SimpleAlertWindow(string title, string content, AlertWindowOkEvent okEvent = null)
		{
			updateView(title, content, SimpleAlertWindowType.OnlyOkBtn);
			_okEvent = okEvent;
			_cancelEvent = null;
		}

		public SimpleAlertWindow(string title, string content, AlertWindowOkEvent okEvent = null, AlertWindowOkEvent cancelEvent = null)
		{
			updateView(title, content, SimpleAlertWindowType.ConfirmBtn);
			_okEvent = okEvent;
			_cancelEvent = cancelEvent;
		}

		public SimpleAlertWindow(string title, string content, SimpleAlertWindowType type = SimpleAlertWindowType.OnlyOkBtn, AlertWindowOkEvent okEvent = null, AlertWindowOkEvent cancelEvent = null, string okBtnTitle = null)
		{
			updateView(title, content, type, okBtnTitle);
			_okEvent = okEvent;
			_cancelEvent = cancelEvent;
		}

		/// <summary>
		/// Only stores the values, because the view nodes do not exist yet; OnInit applies them to
		/// the view.
		/// </summary>
		private void updateView(string title, string content, SimpleAlertWindowType type, string okBtnTitle = null)
		{
			base.PackageName = "CommonUI";
			base.ResourceName = "AlertNode";
			_title = title;
			_content = content;
			_type = type;
			_okBtnTitle = okBtnTitle;
		}

		/// <summary>
		/// Runs the cancel callback on every close through this path. If the cancel button already
		/// ran it, the field is null and nothing fires a second time.
		/// </summary>
		public override void CloseWindowDoEvent(OnRemovedFromStageEvent removedFromStageEvent = null)
		{
			base.CloseWindowDoEvent(removedFromStageEvent);
			DoCancelEvent();
		}

		public override void Dispose()
		{
			base.Dispose();
		}

		protected override void OnInit()
		{
			base.OnInit();
			_mainNode.contentNode.confirmButton.status.selectedPage = "ok";
			_mainNode.contentNode.confirmButton.onClick.Add(OkEvent);
			_mainNode.contentNode.cancelButton.onClick.Add(CancelEvent);
			// Every type except OnlyOkBtn shows the two-button layout.
			if (_type != SimpleAlertWindowType.OnlyOkBtn)
			{
				_mainNode.contentNode.status.selectedPage = "confirmBtn";
			}
			else
			{
				_mainNode.contentNode.status.selectedPage = "onlyOkBtn";
			}
			// A null title or content becomes an empty string. A null okBtnTitle leaves the
			// button's default title in place.
			_mainNode.contentNode.background.text = ((_title == null) ? string.Empty : _title);
			_mainNode.contentNode.contentLabel.text = ((_content == null) ? string.Empty : _content);
			if (_okBtnTitle != null)
			{
				_mainNode.contentNode.confirmButton.title = _okBtnTitle;
			}
		}

		/// <summary>
		/// A null content is stored, but the label keeps its current text.
		/// </summary>
		public void SetViewContent(string content)
		{
			_content = content;
			if (_content != null)
			{
				_mainNode.contentNode.contentLabel.text = _content;
			}
		}

		/// <summary>
		/// Closes first unless stayAfterConfirmEvent is set, then runs the callback and clears it,
		/// so a repeated click cannot run it again.
		/// </summary>
		private void OkEvent()
		{
			if (!stayAfterConfirmEvent)
			{
				CloseBtnEvent();
			}
			if (this._okEvent != null)
			{
				this._okEvent();
				this._okEvent = null;
			}
		}

		private void CancelEvent()
		{
			if (!stayAfterCancelEvent)
			{
				CloseBtnEvent();
			}
			DoCancelEvent();
		}

		private void DoCancelEvent()
		{
			if (this._cancelEvent != null)
			{
				this._cancelEvent();
				this._cancelEvent = null;
			}
		}
	}
}
