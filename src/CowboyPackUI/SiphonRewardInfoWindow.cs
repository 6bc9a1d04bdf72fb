/*
 * Shows a single-button info popup from the CowboyPackUI package with a title and body text, and
 * can run a callback when the player confirms.
 */
using CommonUI;
using FairyGUI;
using GameLib.NotificationCenter;
using UnityEngine;

namespace CowboyPackUI
{
	public class SiphonRewardInfoWindow : PopupWindow<SiphonRewardInfoNode>
	{
		private BaseUISource _uiSource;

		public bool stayAfterConfirmEvent;

		private string _title;

		private string _content;

		public event AlertWindowOkEvent _okEvent;

		public SiphonRewardInfoWindow(string title, string content, AlertWindowOkEvent okEvent = null)
		{
			_uiSource = new BaseUISource(true, "CowboyPackUI");
			AddUISource(_uiSource);
			base.PackageName = "CowboyPackUI";
			base.ResourceName = "SiphonRewardInfoNode";
			_title = title;
			_content = content;
			_okEvent = okEvent;
		}

		public override void Dispose()
		{
			base.Dispose();
		}

		protected override void OnInit()
		{
			base.OnInit();
			_mainNode.confirmButton.onClick.Add(OkEvent);
			_mainNode.background.title = _title;
			_mainNode.contentLabel.text = _content;
		}

		/// <summary>
		/// Closes unless stayAfterConfirmEvent is set, then runs the callback once and clears it,
		/// so later clicks do nothing more.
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
	}
}
