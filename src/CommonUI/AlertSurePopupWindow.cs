/*
 * Single-button notice popup with an optional title and content. The button label is a
 * localization key, "sure" by default, resolved in the constructor. Pressing it closes the window
 * and then fires the ok callback once; the close button, which can be hidden, only closes, because
 * nothing else in this class raises the callback.
 */
using FairyGUI;

namespace CommonUI
{
	public class AlertSurePopupWindow : PopupWindow<AlertSurePopupNode>
	{
		private string _title;
		private string _content;
		private string _btnText;
		public AlertConfirmButton ConfirmButton;
		private bool _showCloseBtn;

		public AlertSurePopupWindow(string title, string content, string btnText = "sure", bool showCloseBtn=true, 
			AlertWindowOkEvent okEvent = null)
		{
			PackageName = "CommonUI";
			ResourceName = "AlertSurePopupNode";
			_title = title;
			_content = content;
			_btnText = Common.LocalizedStringForKey(btnText);
			_showCloseBtn = showCloseBtn;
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
			this.ConfirmButton = _mainNode.confirmButton;
			this.ConfirmButton.title = _btnText;
			// The button always uses its "sure" page, whatever label text is passed in.
			this.ConfirmButton.status.selectedPage = "sure";
			ConfirmButton.onClick.Add(SureEvent);
			_mainNode.closeButton.onClick.Add(CloseBtnEvent);
			_mainNode.closeButton.visible = _showCloseBtn;
			if (_title != null)
			{
				// The title is shown as the background component's text.
				_mainNode.background.text = _title;
			}
			if (_content != null)
			{
				_mainNode.contentLabel.text = _content;
			}
		}

		void SureEvent()
		{
			CloseBtnEvent();
			if (_okEvent != null)
			{
				_okEvent();
				_okEvent = null;
			}

		}
	}
}
