/*
 * Shows a confirm popup with a message label placed at a given height and OK and cancel buttons,
 * and runs the caller's callbacks. OK closes the popup and runs the OK callback, while the cancel
 * button and CloseWindowDoEvent run the cancel callback. Each callback is set to null after it
 * runs, so it fires at most once even when cancel and close both reach DoCancelEvent.
 */
using UnityEngine;
using FairyGUI;

namespace CommonUI 
{
	public delegate void AlertWindowOkEvent ();
	public delegate void AlertWindowCancelEvent ();

	public class AlertConfirmWindow : PopupWindow<AlertConfirmNode> 
	{
		private string	_title;
		private float	_posY;
		public event AlertWindowOkEvent _okEvent;
		public event AlertWindowCancelEvent _cancelEvent;

		public AlertConfirmWindow(string title, float posY, AlertWindowOkEvent okEvent = null, AlertWindowCancelEvent cancleEvent = null)
		{
			PackageName = "CommonUI";
			ResourceName = "AlertConfirmNode";
			_title = title;
			_posY = posY;
			_okEvent += okEvent;
			_cancelEvent += cancleEvent;
		}

		public override void CloseWindowDoEvent(OnRemovedFromStageEvent removedFromStageEvent = null)
		{
			base.CloseWindowDoEvent (removedFromStageEvent);
			DoCancelEvent ();
		}

		public override void Dispose()
		{
			base.Dispose ();
		}

		protected override void OnInit()
		{
			base.OnInit();

			_mainNode.contentLabel.text = _title;
			_mainNode.alert.y = _posY;
			_mainNode.sureButton.onClick.Add(okEvent);
			_mainNode.cancelButton.onClick.Add(cancelEvent);
		}

		private void okEvent()
		{
			CloseBtnEvent ();

			if (_okEvent != null) 
			{
				_okEvent ();
				_okEvent = null;
			}
		}

		private void cancelEvent()
		{
			CloseBtnEvent ();
			DoCancelEvent ();
		}

		/// <summary>
		/// Shared by the cancel button and CloseWindowDoEvent; setting the field to null after the
		/// call stops a second invocation from either path.
		/// </summary>
		private void DoCancelEvent()
		{
			if (_cancelEvent != null) 
			{
				_cancelEvent ();
				_cancelEvent = null;
			}
		}
	}//
}//CommonUI
