/*
 * Explains why a tab is locked and what unlocks it. The status string selects the node's page and
 * one of four branches that fill unlockInfo and contentLabel from localized formats and
 * UnlockSystemDataHandler requirements. An unrecognised status leaves both texts as loaded from
 * the package. The OK button only closes the popup.
 */
using CommonUI;

/// <summary>
/// Tab解锁功能弹窗
/// </summary>
public class TabLockedWindow : PopupWindow<TabLockedNode>
{
	#region variable
	/// <summary> 素材管理对象 </summary>
	private BaseUISource _uiSource;

	private string status;

	#endregion
	#region Constructor
	public TabLockedWindow(string status)
	{
		_uiSource = new BaseUISource(true, "CommonUI");
		AddUISource(_uiSource);
		PackageName = "CommonUI";
		ResourceName = "TabLockedNode";
		this.status = status;
	}
	#endregion

	#region Override
	protected override void OnInit()
	{
		base.OnInit();
		CanAppQuit = true;
		ProhibitAppQuit = true;

		_mainNode.okButton.onClick.Add(OnOkBtnEvent);
		_mainNode.status.selectedPage = this.status;

		// Loaded up front because the mates and weapon branches reuse this battle format whenever
		// they have an experience requirement.
		string battleKey = Common.LocalizedStringForKey("BattleTabUnlockNeed");

		if (status == "battleTab") {
			string unlockInfoBattleKey = Common.LocalizedStringForKey("BattleTabUnlockNeed");
			// The battle tab's requirements are looked up under "pveBattle", not "battleTab".
			int exp = DataHandler<UnlockSystemDataHandler>.Instance.GetUnlockExp("pveBattle");
			int level = DataHandler<UnlockSystemDataHandler>.Instance.GetUnlockLevel ("pveBattle");
			// The format receives experience, as formatted by toMPString, first and level second.
			_mainNode.unlockInfo.text = string.Format (unlockInfoBattleKey, ObjectConvert.toMPString (exp), level);
			_mainNode.contentLabel.text = Common.LocalizedStringForKey("BattleTabUnlockDescription");
		} else if (status == "matesTab") {
			string unlockInfoMatesKey = Common.LocalizedStringForKey("MatesTabUnlockNeed");
			int exp = DataHandler<UnlockSystemDataHandler>.Instance.GetUnlockExp("matesTab");
			int level = DataHandler<UnlockSystemDataHandler>.Instance.GetUnlockLevel ("matesTab");
			// An exp of 0 fills the tab's own format with only the level string; otherwise the
			// battle format shows both exp and level.
			if (exp != 0) {
				_mainNode.unlockInfo.text = string.Format (battleKey, ObjectConvert.toMPString (exp), level);
			} else {
				_mainNode.unlockInfo.text = string.Format (unlockInfoMatesKey, DataHandler<UnlockSystemDataHandler>.Instance.GetUnlockLevelStr ("matesTab"));
			}
			_mainNode.contentLabel.text = Common.LocalizedStringForKey("MatesTabUnlockDescription");
		} else if (status == "tradeTab") {
			string unlockInfoNegotiateKey = Common.LocalizedStringForKey("TradeTabUnlockNeed");
			// The trade tab is gated by a manto requirement string rather than exp or level.
			_mainNode.unlockInfo.text = string.Format (unlockInfoNegotiateKey, DataHandler<UnlockSystemDataHandler>.Instance.GetUnlockMantoStr ("tradeTab"));
			_mainNode.contentLabel.text = Common.LocalizedStringForKey("TradeTabUnlockDescription");
		}
		else if (status == "weaponTab") {
			string unlockInfoPreparationKey = Common.LocalizedStringForKey("WeaponTabUnlockNeed");
			int exp = DataHandler<UnlockSystemDataHandler>.Instance.GetUnlockExp("weaponTab");
			int level = DataHandler<UnlockSystemDataHandler>.Instance.GetUnlockLevel ("weaponTab");
			if (exp != 0) {
				_mainNode.unlockInfo.text = string.Format (battleKey, ObjectConvert.toMPString (exp), level);
			} else {
				_mainNode.unlockInfo.text = string.Format (unlockInfoPreparationKey, DataHandler<UnlockSystemDataHandler>.Instance.GetUnlockLevelStr ("weaponTab"));
			}
			_mainNode.contentLabel.text = Common.LocalizedStringForKey("WeaponTabUnlockDescription");
		}
	}

	private void OnOkBtnEvent ()
	{
		CloseBtnEvent ();
	}
	#endregion
}
