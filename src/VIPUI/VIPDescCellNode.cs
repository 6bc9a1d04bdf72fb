/*
 * One row of the VIP privilege list. reload formats the row's description from a
 * PrivilegeLevelConfig, switches the status page depending on whether the row has rewards, and
 * fills the reward list, whose items are VIPItemsNode.
 */
namespace VIPUI
{
	using System.Collections.Generic;
	using FairyGUI;
	using FairyGUI.Utils;
	using GameLib.View;
	using UnityEngine;

	public class VIPDescCellNode : GComponent
	{
		private List<ObjectKeyCount> _objectKeyCounts;

		public Controller status;
		public GGraph placeholderBg;
		public GTextField DescLabel;
		public GList rewardList;
		public const string URL = "ui://rp2ll7lbh7sk4";

		public VIPDescCellNode()
		{
		}

		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			awake();
		}

		public override void Dispose()
		{
			base.Dispose();
			destory();
		}

		private void awake()
		{
			rewardList.itemRenderer = rewardItemRender;
		}

		private void destory()
		{
			_objectKeyCounts = null;
		}

		public void reload(PrivilegeLevelConfig data)
		{
			bool hasReward = data.GetRewardList.Count != 0;
			// The controller is switched by page name, "reward" or "none", not by index.
			status.selectedPage = hasReward ? "reward" : "none";

			string format = Common.LocalizedStringForKey(data.Title);
			// A nonzero Modulus is shown as a percentage, for example 5 becomes "5%". Otherwise,
			// privilege id 1 shows the bare count, and every other case shows "+" and the count,
			// including a count of 0 as "+0".
			if (data.Modulus != 0)
			{
				DescLabel.text = string.Format(format, data.Modulus + "%");
			}
			else if (data.Count != 0 && data.PrivilegeId != 1)
			{
				DescLabel.text = string.Format(format, "+" + data.Count);
			}
			else if (data.Count != 0 && data.PrivilegeId == 1)
			{
				DescLabel.text = string.Format(format, data.Count);
			}
			else
			{
				DescLabel.text = string.Format(format, "+" + data.Count);
			}
			// The reward list and its backing list are only refilled when the row has rewards.
			if (hasReward)
			{
				_objectKeyCounts = data.GetRewardList;
				rewardList.numItems = data.GetRewardList.Count;
			}
		}

		/// <summary>
		/// Reads _objectKeyCounts, which reload sets before numItems so the rows render the current
		/// rewards.
		/// </summary>
		private void rewardItemRender(int index, object obj)
		{
			VIPItemsNode vipItemsNode = obj as VIPItemsNode;
			vipItemsNode.reload(_objectKeyCounts[index]);
		}

		public static VIPDescCellNode CreateInstance()
		{
			return (VIPDescCellNode)UIPackage.CreateObject("VIPUI", nameof(VIPDescCellNode));
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			status = GetControllerAt(0);
			placeholderBg = (GGraph)GetChildAt(0);
			DescLabel = (GTextField)GetChildAt(2);
			rewardList = (GList)GetChildAt(3);
		}
	}
}
