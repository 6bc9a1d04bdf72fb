/*
 * Stage preview panel. reload fetches the stage's battle info, shows the enemies' total power and
 * fills three lists: enemy foremen, pass rewards and production outputs. Each list's renderer
 * reads the data field that reload stored and casts its item to one fixed component type.
 */
using FairyGUI;
using System.Collections.Generic;

namespace PVEUI
{
	public class PVEStageOutPutNode:GComponent
	{
		private PveStageListData _stageData;
		private List<Dictionary<string,object>> _foremanList;
		private List<ObjectKeyCount> _stageRewardList;

		private CommonUI.CowboyCombatNode _powerNode;

		public Controller status;
		public Controller rewardStatus;
		public GList enemyList;
		public GComponent powerNode;
		public GGroup enemyGroup;
		public GList outPutList;
		public GList rewardsList;
		public GGroup rewardsGroup;
		public const string URL = "ui://m8hjm7w9ixudr";

		public override void ConstructFromResource()
		{
			base.ConstructFromResource();

			awake ();
		}

		void awake()
		{
			outPutList.itemRenderer = this.rendererOutPutItems;
			rewardsList.itemRenderer = this.rendererRewardsItems;
			enemyList.itemRenderer = this.rendererRewardCowboyItem;

			_powerNode = powerNode as CommonUI.CowboyCombatNode;
		}

		/// <summary>
		/// stageDict must contain "enemyData", and that dictionary must contain "foreman", or the
		/// indexer throws KeyNotFoundException. Each list is sized only after its data field is
		/// set, because setting numItems calls its renderer. The enemy list is set to 0 first, so
		/// all its entries are rebuilt.
		/// </summary>
		public void reload(PveStageListData stageData)
		{
			this._stageData = stageData;

			Dictionary<string,object> stageDict = DataHandler<PveDataHandler>.Instance.getBattleStageInfo(_stageData.StageId);
			Dictionary<string,object> enemyDataDict = ObjectConvert.toDictionary (stageDict["enemyData"],null);
			// power
			long allPower = DictionaryConvert.longValue(enemyDataDict,"allPower",0);
			_powerNode.valueLabel.text = ObjectConvert.toPowerString(allPower);

			// cowboy
			_foremanList = ObjectConvert.toList<Dictionary<string,object>>(enemyDataDict["foreman"],null);

			// reward
			_stageRewardList = _stageData.getShowPassRewardList();
			rewardsList.numItems = _stageRewardList.Count;

			// output
			outPutList.numItems = stageData.ProductLineConfig.Count;

			// node item
			enemyList.numItems = 0;
			enemyList.numItems = _foremanList.Count;
		}

		private void rendererOutPutItems(int index, object obj)
		{
			PveOutPutRewardNode outPutNode = obj as PveOutPutRewardNode;
			
			outPutNode.reload (_stageData.ProductLineConfig [index]);
		}

		private void rendererRewardsItems(int index, object obj)
		{
			CommonUI.CommonBattleRewardNode rewardsNode = obj as CommonUI.CommonBattleRewardNode;

			rewardsNode.Reload(_stageRewardList[index]);
		}

		private void rendererRewardCowboyItem(int index, object obj)
		{
			PVEStageCowboyInfoNode cowboyInfoNode = obj as PVEStageCowboyInfoNode;

			cowboyInfoNode.reload (_foremanList [index]);
		}

		public new static PVEStageOutPutNode CreateInstance()
		{
			return (PVEStageOutPutNode)UIPackage.CreateObject("PVEUI","PVEStageOutPutNode");
		}

		/// <summary>
		/// Binds children by index; children that are not listed here are not kept.
		/// </summary>
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			status = base.GetControllerAt(0);
			rewardStatus = base.GetControllerAt(1);
			enemyList = (GList)base.GetChildAt(5);
			powerNode = (GComponent)base.GetChildAt(6);
			enemyGroup = (GGroup)base.GetChildAt(7);
		
			outPutList = (GList)base.GetChildAt(11);

			rewardsList = (GList)base.GetChildAt(14);
			rewardsGroup = (GGroup)base.GetChildAt(18);
		}
	}
}
