/*
 * Hosts the level and star promotion panels for one foreman. OnInit gives both panels the battle
 * list, and OnShown then assigns the foreman. On close, the window may set PopupManager flags so
 * that an upgrade gift pack or tier gift pack window pops up later. On dispose, it posts a guide
 * notification when the node reports too little upgrade food.
 */
using System.Collections.Generic;
using CowboyPackUI;
using FairyGUI;
using GameLib.NotificationCenter;

public class CowboyPromoteWindow : PopupWindow<CowboyPromoteNode>
{
	private BaseUISource _uiSource;

	private ForemanData _foremanData;

	private List<int> _inBattleList;

	private bool _isCheckPopupPackWindow;

	public CowboyPromoteWindow(ForemanData foremanData, List<int> inBattleList = null, bool isCheckPopupPackWindow = true)
	{
		_uiSource = new BaseUISource(true, "CowboyPackUI");
		AddUISource(_uiSource);
		PackageName = "CowboyPackUI";
		ResourceName = "CowboyPromoteNode";
		_foremanData = foremanData;
		_inBattleList = inBattleList;
		_isCheckPopupPackWindow = isCheckPopupPackWindow;
	}

	protected override void OnInit()
	{
		base.OnInit();
		_mainNode.upgradeLevelNode.inBattleList = _inBattleList;
		_mainNode.upgradeStarNode.inBattleList = _inBattleList;
	}

	protected override void OnShown()
	{
		base.OnShown();
		// The foreman is assigned only once the window is shown, after OnInit has given the panels
		// the battle list.
		_mainNode.foremanData = _foremanData;
	}

	public override void Dispose()
	{
		_uiSource.RemovePackage();
		base.Dispose();
		// The guide notification is posted only when the node has flagged that there was too
		// little food to upgrade.
		if (_mainNode.isNoEnoughUpgradeFood)
		{
			NotificationCenter.Default.Post("GuideStepUnlockTradeTabNotification");
		}
	}

	protected override void CloseAndDispose()
	{
		if (_isCheckPopupPackWindow)
		{
			Dictionary<string, int> canUpgradeLevelEatFoodDict = DataHandler<ForemanDataHandler>.Instance.getCanUpgradeLevelEatFoodDict(_foremanData.Id);
			bool hasToPopupUpgradeGiftPackWindow = SingletonData<PopupManager>.Instance.HasToPopupUpgradeGiftPackWindow;
			bool hasToPopupTierGiftPackWindow = SingletonData<PopupManager>.Instance.HasToPopupTierGiftPackWindow;
			// The upgrade-pack flag is considered only if that pack has not yet popped up and the
			// foreman is below its tier's level cap. There must also be no food that can raise its
			// level (ObjectConvert.isNull of the dictionary), and the flag must not already be
			// set.
			if (!SingletonData<PopupManager>.Instance.HadPopupUpgradeGiftPackWindow && !_foremanData.isCurrentTireMaxLevel && ObjectConvert.isNull(canUpgradeLevelEatFoodDict) && !hasToPopupUpgradeGiftPackWindow)
			{
				bool hasAssignCowboyForUpgradePack = DataHandler<GiftPackDataHandler>.Instance.hasAssignCowboyForUpgradePack;
				if (!hasAssignCowboyForUpgradePack)
				{
					List<ForemanData> foremanList = DataHandler<ForemanDataHandler>.Instance.GetForemanList();
					foreach (ForemanData item in foremanList)
					{
						// The first owned foreman above level 5, such as one at level 6, sets both
						// flags; if all are at 5 or below, neither is set. Once
						// hasAssignCowboyForUpgradePack is true, later closes skip this scan and
						// set the popup flag directly.
						if (item.Level > 5)
						{
							SingletonData<PopupManager>.Instance.HasToPopupUpgradeGiftPackWindow = true;
							DataHandler<GiftPackDataHandler>.Instance.hasAssignCowboyForUpgradePack = true;
							break;
						}
					}
				}
				else
				{
					SingletonData<PopupManager>.Instance.HasToPopupUpgradeGiftPackWindow = true;
				}
			}
			else if (!SingletonData<PopupManager>.Instance.HadPopupTierGiftPackWindow && _foremanData.isCurrentTireMaxLevel && !_foremanData.isMaxTier && !hasToPopupTierGiftPackWindow)
			{
				bool canUpgradeTier = DataHandler<ForemanDataHandler>.Instance.getCanUpgradeTier(_foremanData.Id);
				// The tier pack is flagged only when ForemanDataHandler reports that the foreman
				// cannot move up a tier.
				if (!canUpgradeTier)
				{
					SingletonData<PopupManager>.Instance.HasToPopupTierGiftPackWindow = true;
				}
			}
		}
		// The flags are set before the base close, so they are in place by the time the window is
		// disposed.
		base.CloseAndDispose();
	}
}
