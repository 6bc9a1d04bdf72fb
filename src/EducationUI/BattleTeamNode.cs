/*
 * Fills a list of BattleTeamCellNode cells from the foreman ids that BattlePrepareDataHandler
 * returns for "cupRank". The list is rebuilt when the node is constructed and again on each
 * add-foreman, remove-foreman or equipment-update notification. The renderer maps each index to an
 * id, looks up that foreman's cached data and hands it to the cell.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using System.Collections.Generic;
using GameLib.NotificationCenter;
using GameLib.CommonLib;

namespace EducationUI
{
	public class BattleTeamNode: GComponent
	{
		/// <summary>
		/// Id list behind the cells; itemRenderer indexes into it, so it must be refreshed before
		/// numItems is set.
		/// </summary>
		private List<int> _foremanBattleTeam;
		public GGraph bg;
		public GList list;
		public bool isCanAddForeman;
		public const string URL = "ui://i5c3g3lshyyhtadiof";

		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			awake();
		}

		private void awake()
		{
			// Assigned before reload because setting numItems invokes the renderer.
			list.itemRenderer = itemRenderer;
			reload();

			NotificationCenter.Default.Register("BattlePrepareAddForemanNotification", this, (msg) => {
				reload();
			});
			NotificationCenter.Default.Register("BattlePrepareRemoveForemanNotification", this, (msg) => {
				reload();
			});

			NotificationCenter.Default.Register("UpdateEquipmentNotification", this, (msg) => {
				reload();
			});
		}

		public override void Dispose()
		{
			onDestroy();
			base.Dispose();
		}

		private void onDestroy()
		{
			_foremanBattleTeam = null;
			NotificationCenter.Default.RemoveRegister("BattlePrepareAddForemanNotification", this, null);
			NotificationCenter.Default.RemoveRegister("BattlePrepareRemoveForemanNotification", this, null);
			NotificationCenter.Default.RemoveRegister("UpdateEquipmentNotification", this, null);
		}

		private void reload()
		{
			var prepareDataHandler = DataHandler<BattlePrepareDataHandler>.Instance;
			_foremanBattleTeam = prepareDataHandler.GetBattleForemanIds("cupRank");
			// Empties the list before refilling it to the new count, so each cell is rendered
			// again even when the count is unchanged.
			list.numItems = 0;
			list.numItems = _foremanBattleTeam.Count;
		}

		private void itemRenderer(int index, object obj)
		{
			var cell = obj as BattleTeamCellNode;
			// An id with no cached foreman gives null, and the cell shows its empty state.
			var unitId = ListConvert.objectValue<int>(_foremanBattleTeam, index);
			var fmData = DataHandler<ForemanDataHandler>.Instance.GetCacheData(unitId);
			cell.reload(fmData);
		}

		/// <summary>
		/// Returns the first cell, or null while the list is empty.
		/// </summary>
		public BattleTeamCellNode getBattleTeamCellNode()
		{
			return this.list.numChildren > 0 ? this.list.GetChildAt(0) as BattleTeamCellNode : null;
		}

		public static BattleTeamNode CreateInstance()
		{
			return (BattleTeamNode)UIPackage.CreateObject("EducationUI", "BattleTeamNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			
			this.bg = (GGraph)this.GetChildAt(0);
			this.list = (GList)this.GetChildAt(1);
		}
	}
}
