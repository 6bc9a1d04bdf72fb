/*
 * Pages through the VIP levels and shows the privileges of each. reload starts on the player's
 * level, and the left and right buttons step the page within 1 to MaxLevel. Each page redraws the
 * shared level icon and rebuilds the list: first a row for the challenge rewards, then the VIP
 * level configs, each drawn by a VIPDescCellNode.
 */
namespace VIPUI
{
	using System.Collections.Generic;
	using FairyGUI;
	using FairyGUI.Utils;
	using GameLib.NotificationCenter;

	public class VIPPrivilegeNode : GComponent
	{
		/// <summary>
		/// Not bound from the layout. The owning VIPCellNode assigns it before calling reload.
		/// </summary>
		public CommonUI.VipIconNode vipNode;
		public GButton rightBtn;
		public GButton leftBtn;
		public GList benefitList;
		private List<PrivilegeLevelConfig> _privilegeLevelDatas;
		private int _privilegePageIndex;
		private VipScoreData _vipScoreData;
		public const string URL = "ui://rp2ll7lbh7sk1";

		public VIPPrivilegeNode()
		{
		}

		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			awake();
		}

		public override void Dispose()
		{
			destory();
			base.Dispose();
		}

		private void awake()
		{
			rightBtn.onClick.Add(rightBtnEvent);
			leftBtn.onClick.Add(leftBtnEvent);
			benefitList.itemRenderer = benefitItemRenderer;
			_privilegeLevelDatas = new List<PrivilegeLevelConfig>();
		}

		public void reload(VipScoreData data)
		{
			_vipScoreData = data;
			var level = data.Level;
			// Level 0 maps to page 1, so the pages always run from 1 to MaxLevel.
			_privilegePageIndex = level != 0 ? level : level + 1;
			addChallengeConditionReward(_privilegePageIndex);
		}

		private void destory()
		{
			_privilegeLevelDatas = null;
			_privilegePageIndex = 0;
			rightBtn.onClick.Remove(rightBtnEvent);
			leftBtn.onClick.Remove(leftBtnEvent);
		}

		/// <summary>
		/// Both buttons stop at the ends and redraw even when the page did not change. They read
		/// _vipScoreData, so reload must have been called first.
		/// </summary>
		private void leftBtnEvent()
		{
			if (_privilegePageIndex != 1)
			{
				_privilegePageIndex--;
			}
			addChallengeConditionReward(_privilegePageIndex);
		}

		private void rightBtnEvent()
		{
			if (_privilegePageIndex != _vipScoreData.ConfigData.MaxLevel)
			{
				_privilegePageIndex++;
			}
			addChallengeConditionReward(_privilegePageIndex);
		}

		private void addChallengeConditionReward(int level)
		{
			vipNode.reload(level);
			// A synthetic first row that holds the challenge rewards for this level under the
			// "CLAIM IN CHALLENGE" title.
			PrivilegeLevelConfig privilegeLevelConfig = new PrivilegeLevelConfig();
			privilegeLevelConfig.GetRewardList = DataHandler<ChallengeDataHandler>.Instance.getVIPChallengeConditionRewardList(level);
			privilegeLevelConfig.Title = Common.LocalizedStringForKey("CLAIM IN CHALLENGE");
			_privilegeLevelDatas.Clear();
			_privilegeLevelDatas.Add(privilegeLevelConfig);
			_privilegeLevelDatas.AddRange(DataHandler<VipDataHandler>.Instance.getVIPScoreLevels(level));
			// Setting numItems to 0 and then back to the count forces every row to render again,
			// even when the count is unchanged.
			benefitList.numItems = 0;
			benefitList.numItems = _privilegeLevelDatas.Count;

			// Each arrow is hidden at its end of the page range.
			leftBtn.visible = !(_privilegePageIndex == 1);
			rightBtn.visible = !(_privilegePageIndex == _vipScoreData.ConfigData.MaxLevel);
		}

		private void benefitItemRenderer(int index, object obj)
		{
			VIPDescCellNode vipDescCellNode = obj as VIPDescCellNode;
			vipDescCellNode.reload(_privilegeLevelDatas[index]);
		}

		public static VIPPrivilegeNode CreateInstance()
		{
			return (VIPPrivilegeNode)UIPackage.CreateObject("VIPUI", nameof(VIPPrivilegeNode));
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			rightBtn = (GButton)GetChildAt(0);
			leftBtn = (GButton)GetChildAt(1);
			benefitList = (GList)GetChildAt(2);
		}
	}
}
