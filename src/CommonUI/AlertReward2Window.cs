/*
 * Reward popup that shows each ObjectKeyCount in an ObjectIconNode3 cell, with an optional title.
 * The ok button fires the stored callback once and then closes, so the callback runs while the
 * window is still open.
 */
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

namespace CommonUI
{
	public class AlertReward2Window : PopupWindow<AlertReward2Node>
	{
		private string _title;
		private List<ObjectKeyCount> _rewardList;
		public AlertReward2Window(string title, List<ObjectKeyCount> rewardList,
			AlertWindowOkEvent okEvent = null)
		{
			PackageName = "CommonUI";
			ResourceName = "AlertReward2Node";
			_title = title;
			_rewardList = rewardList;
			_okEvent += okEvent;
		}

		public event AlertWindowOkEvent _okEvent;

		public override void Dispose()
		{
			base.Dispose();
		}

		protected override void OnInit()
		{
			base.OnInit();
			_mainNode.okBtn.onClick.Add(OkBtnEvent);
			if (_title != null)
			{
				_mainNode.title = _title;
			}
			_mainNode.rewardList.itemRenderer = ListItemRenderer;
			// _rewardList must be non-null because its Count sizes the list.
			_mainNode.rewardList.numItems = _rewardList.Count;
		}
		private void ListItemRenderer(int index, GObject obj)
		{
			ObjectIconNode3 node = (ObjectIconNode3)obj;
			node.Reload(_rewardList[index]);
		}

		void OkBtnEvent()
		{
			if (_okEvent != null)
			{
				_okEvent();
				_okEvent = null;
			}
			// Closing comes after the callback, the reverse of AlertRewardWindow.GetEvent.
			CloseBtnEvent();
		}
	}
}
