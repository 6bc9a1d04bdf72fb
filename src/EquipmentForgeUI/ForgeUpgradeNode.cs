/*
 * Lists unequipped equipment of the same type as upgrade material and tracks up to ten selected
 * items. After each toggle it asks the weapon or armor handler for a preview in _upgradeInfoData.
 * It then pushes the preview exp, attribute status and gold cost to ForgeNode. reload rebuilds the
 * list and clears the selection.
 */
using System.Collections.Generic;
using FairyGUI;
using GameLib.NotificationCenter;

namespace EquipmentForgeUI
{
	public class ForgeUpgradeNode : GComponent
	{
		IEquipmentData _equipmentData;
		/// <summary>
		/// Candidate materials fetched on reload; each list row renders the entry at its index.
		/// </summary>
		IEquipmentData[] _equipmentDatas;

		public ForgeNode forgeNode;

		/// <summary>
		/// Preview for the current selection, rebuilt from _consumeDataIds after each change.
		/// </summary>
		EquipmentUpgradeInfoData _upgradeInfoData;

		/// <summary>
		/// Selected materials; ForgeNode.promoteBtnEvent reads their ids to send the level request.
		/// </summary>
		public List<IEquipmentData> consumeDataEquips;
		List<int> _consumeDataIds;
		/// <summary>
		/// Most materials that can be selected at once.
		/// </summary>
		const int chooseCount = 10;

		public GList upgradeList;

		public const string URL = "ui://2yjnquunna1hy";

		public override void ConstructFromResource ()
		{
			base.ConstructFromResource ();

			awake ();
		}

		public override void Dispose ()
		{
			onDestroy ();
			base.Dispose ();
		}

		void awake ()
		{
			this.upgradeList.itemRenderer = this.itemRenderer;
			this.upgradeList.onClickItem.Add (this.equipmentItemEvent);

			consumeDataEquips = new List<IEquipmentData> ();
			_consumeDataIds = new List<int>();
		}

		void onDestroy ()
		{
			
		}

		public void reload (IEquipmentData data)
		{
			_equipmentData = data;

			// Only Weapon and Armor fetch a material list, excluding the item being upgraded by
			// its id.
			if (data.Type == EquipmentType.Weapon) {
				_equipmentDatas = DataHandler<WeaponDataHandler>.Instance.GetNotEquippedDatas (data.Id);
			}else if(data.Type == EquipmentType.Armor){
				_equipmentDatas = DataHandler<ArmorDataHandler>.Instance.GetNotEquippedDatas (data.Id);
			}

			this.upgradeList.numItems = 0;

			this.upgradeList.numItems = _equipmentDatas.Length;

			// At max level or max grade the page picked by ForgeTipsNode is left as it is.
			if (!_equipmentData.IsMaxLevel && ! _equipmentData.IsMaxGrade) {
				forgeNode.tipsNode.status.selectedPage = _equipmentDatas.Length == 0 ? "noUpgradeMaterial" : "upgrade";
			}

			// The preview is rebuilt with an empty id list, so it matches the cleared selection.
			_consumeDataIds.Clear ();
			updateEquipmentUpgradeInfoData ();

			consumeDataEquips.Clear ();
		}

		void itemRenderer (int index, FairyGUI.GObject obj)
		{
			var node = obj as ForgeEquipmentCellNode;
			node.reload (_equipmentDatas[index]);
		}

		void equipmentItemEvent (EventContext eventContext)
		{
			var node = eventContext.data as ForgeEquipmentCellNode;
			var itemData = node._equipmentData;

			var currPageStatus = node.status.selectedPage;

			if (currPageStatus == "none") {
				//选中的状态
				if ((_upgradeInfoData != null && _upgradeInfoData.Level == _equipmentData.MaxLevel) || consumeDataEquips.Count == chooseCount) {
					return;
				}

				node.status.selectedPage = "selected";
				if (!consumeDataEquips.Contains (itemData)) {
					consumeDataEquips.Add (itemData);
					_consumeDataIds.Add (itemData.Id);
				}

				NotificationCenter.Default.Post("GuideForgeEquipmentNotification");
			} else {
				node.status.selectedPage = "none";
				consumeDataEquips.Remove (itemData);
				_consumeDataIds.Remove (itemData.Id);
			}

			// The preview is refreshed before the exp and gold recalculations, which both read it.
			updateEquipmentUpgradeInfoData ();

			calculateAddExp ();
			calculateNeedGoldCount ();

		}

		/// <summary>
		/// The cost adds a per-item charge for each selected material's grade, plus one level
		/// charge for each level gained. For example, level 3 with a preview level of 5 adds the
		/// level configs for 3 and 4.
		/// </summary>
		void calculateNeedGoldCount ()
		{
			long needGoldCount = 0;

			foreach (var item in consumeDataEquips) {
				needGoldCount += ConfigHandler<EquipmentGrowthDataHandler>.Instance.GetConsumeEquipConfig (item.Grade).Count;
			}

			if (_upgradeInfoData.Level > _equipmentData.Level) {
				for (int i = _equipmentData.Level; i < _upgradeInfoData.Level; i++) {
					needGoldCount += ConfigHandler<EquipmentGrowthDataHandler>.Instance.GetUpgradeLevelConfig (_equipmentData.Grade, i).Count;
				}
			}

			// The current tips page is passed along, so ForgeNode picks button visibility for that
			// page.
			forgeNode.reloadPromoteBtnStatus (needGoldCount, forgeNode.tipsNode.status.selectedPage);
		}

		/// <summary>
		/// Exp is summed from each selected item's grade and level; the preview drives the
		/// attribute display.
		/// </summary>
		void calculateAddExp ()
		{
			int totalExpPoint = 0;
			foreach (var item in consumeDataEquips) {
				totalExpPoint += ConfigHandler<EquipmentGrowthDataHandler>.Instance.GetProvideExpConfig (item.Grade, item.Level);
			}

			forgeNode.equipmentInfoNode.relodExp (totalExpPoint);
			forgeNode.descNode.setAttributeStatus (_upgradeInfoData);
		}

		public GObject getCellNode ()
		{
			return this.upgradeList.GetChildAt (0);
		}

		void updateEquipmentUpgradeInfoData ()
		{

			// Any type other than Weapon is previewed through the armor handler.
			if (_equipmentData.Type == EquipmentType.Weapon) {
				_upgradeInfoData = DataHandler<WeaponDataHandler>.Instance.WeaponUpgradeInfo (_equipmentData.Id , _consumeDataIds);
			} else {
				_upgradeInfoData = DataHandler<ArmorDataHandler>.Instance.ArmorUpgradeInfo (_equipmentData.Id , _consumeDataIds);
			}
		}

		public static ForgeUpgradeNode CreateInstance ()
		{
			return (ForgeUpgradeNode)UIPackage.CreateObject ("EquipmentForgeUI", "ForgeUpgradeNode");
		}

		public override void ConstructFromXML (FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			this.upgradeList = (GList)this.GetChildAt(0);
		}
	}
}
