/*
 * Reward popup listing each reward's icon and an "X" count, with a get button. The ok callback
 * fires from the get button and from CloseWindowDoEvent. DoOkEvent clears it after the first call,
 * so only the first of those paths invokes it.
 */
using FairyGUI;
using System.Collections.Generic;

namespace CommonUI
{
	public class AlertRewardWindow : PopupWindow<AlertRewardNode>
	{
		private string _title;
		private List<ObjectKeyCount> _rewardList;
		public AlertRewardWindow(string title, List<ObjectKeyCount> rewardList,
			AlertWindowOkEvent okEvent = null)
		{
			PackageName = "CommonUI";
			ResourceName = "AlertRewardNode";
			_title = title;
			_rewardList = rewardList;
			_okEvent += okEvent;
		}

		public event AlertWindowOkEvent _okEvent;

		private ResourceNode _resourceNode;

		public override void CloseWindowDoEvent(OnRemovedFromStageEvent removedFromStageEvent = null)
		{
			base.CloseWindowDoEvent(removedFromStageEvent);
			DoOkEvent();
		}

		public override void Dispose()
		{
			base.Dispose();
		}

		protected override void OnInit()
		{
			base.OnInit();
			_mainNode.getBtn.onClick.Add(GetEvent);
			if (_title != null)
			{
				_mainNode.title.text = _title;
			}
			_mainNode.rewardList.itemRenderer = ListItemRenderer;
			_mainNode.rewardList.numItems = _rewardList.Count;
			// Touch scrolling is enabled only when the list has items.
			_mainNode.rewardList.scrollPane.touchEffect = _rewardList.Count > 0;
			
		}

		private void ListItemRenderer(int index, GObject obj)
		{
			AlertRewardCellNode node = (AlertRewardCellNode)obj;
			var r = _rewardList.objectValue(index);
			var config = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(r.Key);
			// Prefers the show image when one is configured and otherwise falls back to the
			// regular icon.
			if(config.FullShowUrl != null)
				node.icon.url = config.FullShowUrl;
			else
				node.icon.url = config.FullUrl;
			
			// A reward count of 5, for example, shows "X5".
			node.countLabel.text = "X" + r.Count;
		}

		private void GetEvent()
		{
            CloseBtnEvent();
			DoOkEvent();
		}

		void DoOkEvent()
		{
			if (_okEvent != null)
			{
				_okEvent();
				_okEvent = null;
			}
		}
	}
}
