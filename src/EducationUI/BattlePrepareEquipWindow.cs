/*
 * Shows a foreman's battle-prepare equipment popup, whose node is filled from the given foreman
 * and an optional in-battle id list that may be null. The PVE button opens the adventure window
 * and then closes this popup.
 */
using FairyGUI;
using System.Collections.Generic;

namespace EducationUI
{
	public class BattlePrepareEquipWindow : PopupWindow<BattlePrepareEquipNode>
	{
		public const string WindowName = "BattlePrepareEquipNode";
		private BaseUISource _uiSource; 
		ForemanData _foremanData;
		List<int> _inBattleList;
		public BattlePrepareEquipWindow (ForemanData foremanData, List<int> inBattleList = null) : base()
		{
			_uiSource = new BaseUISource (true, "ForemanUI");
			AddUISource (_uiSource);
			PackageName = "EducationUI";
			ResourceName = WindowName;
			_foremanData = foremanData;
			_inBattleList = inBattleList;
		}

		protected override void OnInit ()
		{
			base.OnInit ();
			_mainNode.ReloadData (_foremanData, _inBattleList);
			_mainNode.pveBtn.onClick.Add(PveBtnEvent);
			_mainNode.pveBtn.title = Common.LocalizedStringForKey ("pveBattleKey");
		}

		public override void Dispose ()
		{
			_uiSource.RemovePackage ();
			base.Dispose ();
		}

		private void PveBtnEvent()
		{
			// The adventure window is shown before CloseBtnEvent so the new popup is queued first.
			PVEAdventureWindow pveWindow = new PVEAdventureWindow (false);
			SingletonData<PopupManager>.Instance.ShowWindow (pveWindow);
			CloseBtnEvent ();
		}
	}
}
