  /*
   * List cell that shows one way of getting a resource, with a go button that takes the player
   * there. Reload binds a SubclassListConfig: it sets the localized title and font size, shows the
   * button only when Event is set, and greys the button while the config's UnlockSystem is locked.
   * A click passes the Event string to ObjectConvert.invokeMethod with this node as target, so the
   * private GetXFromY methods below are reached only through their names in the config. Each
   * handler either opens a popup window or routes the main scene through EducationNode and then
   * closes the FAQ window.
   */
  using UnityEngine;
  using System.Collections.Generic;
  using FairyGUI;
  using CommonUI;
  using EducationUI;

namespace FAQUI
{
	public class FAQHowCellNode : GComponent
	{
		public SubclassListConfig SubclassListConfig;
		public GTextField titleLabel;
		public GButton goBtn;

		public const string URL = "ui://grerymk0gh7nf";

		public static FAQHowCellNode CreateInstance()
		{
			return (FAQHowCellNode)UIPackage.CreateObject("FAQUI", "FAQHowCellNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// Child 0 is not bound; the title and button are the second and third children.
			titleLabel = (GTextField)this.GetChildAt(1);
			goBtn = (GButton)this.GetChildAt(2);
		}

		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			Awake();
		}
		
		public override void Dispose ()
		{
			base.Dispose ();
		}
		void Awake ()
		{
		}

		public void Reload(SubclassListConfig config)
		{
			SubclassListConfig = config;
			titleLabel.text = Common.LocalizedStringForKey(config.Title);
			TextFormat textFormat = titleLabel.textFormat;
			// Only this one long title gets size 62, and only in French and German. In other
			// languages it keeps the size the format already has, and every other title uses 80.
			if(config.Title == "subclassEatCowboyUpgrdeSkillTitle") {
				if(Common.GetCurrentLanguage() == "fr") {
					textFormat.size = 62;	
				} else if(Common.GetCurrentLanguage() == "de") {
					textFormat.size = 62;	
				}
			} else {
				textFormat.size = 80;	
			}
			titleLabel.textFormat = textFormat;
			// Removing before adding keeps a single click handler when a reused cell is reloaded
			// with another config.
			goBtn.onClick.Remove(DispatchTouchEvent);

			goBtn.onClick.Add(DispatchTouchEvent);
			// With no Event there is nothing to dispatch, so the button is hidden.
			if(SubclassListConfig.Event == null || SubclassListConfig.Event == string.Empty) {
				goBtn.visible = false;
			} else {
				goBtn.visible = true;
			}

			if(SubclassListConfig.UnlockSystem != string.Empty) {
				// Greying only marks the locked state here; the click path still checks the lock
				// itself through checkUnlocked.
				goBtn.grayed = !(DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked(SubclassListConfig.UnlockSystem));
			}
		}

		private void DispatchTouchEvent(EventContext context)
		{
			Common.Log("testEvent " + SubclassListConfig.Event);
			// When an UnlockSystem is set, the handler runs only if checkUnlocked returns true;
			// otherwise the player sees the unlock alert instead.
			if(SubclassListConfig.UnlockSystem != string.Empty) {
				if(checkUnlocked(SubclassListConfig.UnlockSystem)) {
					ObjectConvert.invokeMethod(this, SubclassListConfig.Event, null);
				}
			} else {
				ObjectConvert.invokeMethod(this, SubclassListConfig.Event, null);
			}
		}

		void testEvent ()
		{
			Common.Log("testEvent");
		}

		private void GetPropsFromWesternShop()
		{
			GotoWesterShop();
		}

		private void GetPropsFromPve()
		{
			GotoPve();
		}

		private void GetPropsFromIAP()
		{
			SingletonData<PopupManager>.Instance.ShowWindow<ShopWindow>();
		}

		private void GetPropsFromDailyQuest()
		{
			SingletonData<PopupManager>.Instance.ShowWindow<DailyQuestsWindow>();
		}

		private void GetPropsFromTrade()
		{
			EducationNode.educationNode.GotoTradeOrderEvent();
			FAQWindowsController.CloseEvent();
		}




		private void GetCowboyFromCardPackage()
		{
			SingletonData<PopupManager>.Instance.ShowWindow<CowboyWindow>();
		}
		
		private void GetCowboyFromRaid()
		{
			GotoRaid(3);
		}
		
		private void GetCowboyFromWesternShop()
		{
			GotoWesterShop();
		}

		private void GetCowboyFromChallenge()
		{
			SingletonData<PopupManager>.Instance.ShowWindow<ChallengeWindow>();
		}

		private void GetCowboyFromDailyReward()
		{
			SingletonData<PopupManager>.Instance.ShowWindow<DailyRwardsWindow>();
		}




		private void GetDollarFromArena()
		{
			GotoArena();
		}

		private void GetDollarFromChallenge()
		{
			SingletonData<PopupManager>.Instance.ShowWindow<ChallengeWindow>();
		}

		private void GetDollarFromDailyQuest()
		{
			SingletonData<PopupManager>.Instance.ShowWindow<DailyQuestsWindow>();
		}

		private void GetDollarFromTrade()
		{
			EducationNode.educationNode.GotoTradeOrderEvent();
			FAQWindowsController.CloseEvent();
		}


		private void GetFoodFromPve()
		{
			GotoPve();
		}

		private void GetFoodFromOrderTrade()
		{
			EducationNode.educationNode.GotoTradeOrderEvent();
			FAQWindowsController.CloseEvent();
		}

		private void GetFoodFromLeague()
		{
			LeagueMainWindow window = new LeagueMainWindow(true);
			SingletonData<PopupManager>.Instance.ShowWindow(window);
		}

		private void GetFoodFromWesternShop()
		{
			GotoWesterShop();
		}

		private void GetFoodFromRaid()
		{
			GotoRaid(2);
		}

		private void GetTierFromTrials()
		{
			SingletonData<PopupManager>.Instance.ShowWindow<TrialWindow>();
		}

		private void GetTierFromSeniorTrade()
		{
			EducationNode.educationNode.GotoTradeSeniorEvent();
			FAQWindowsController.CloseEvent();
		}

		private void GetTierFromRaid()
		{
			GotoRaid(2);
		}

		private void GetTierFromWesternShop()
		{
			GotoWesterShop();
		}

		private void GetPromoteFromChallenge()
		{
			SingletonData<PopupManager>.Instance.ShowWindow<ChallengeWindow>();
		}
		
		/// <summary>
		/// EducationNode switches to the alliance view first. The alliance shop tab is selected
		/// only when the player already has an alliance, and the FAQ window closes either way.
		/// </summary>
		private void GetPromoteFromClansShop()
		{
			EducationNode.educationNode.GotoAllianceEvent();
			if(DataHandler<AllianceDataHandler>.Instance.HadAlliance) {
				EducationNode.educationNode.matesNode.Tab = MatesNodeTab.AllianceShop;
				EducationNode.educationNode.matesNode.allianceShopEvent();
			}
			FAQWindowsController.CloseEvent();
		}

		private void GetGoldFromMantoIdle()
		{
			EducationNode.educationNode.GotoMantoEvent();
			FAQWindowsController.CloseEvent();
		}

		private void GetGoldFromTrade()
		{
			EducationNode.educationNode.GotoTradeOrderEvent();
			FAQWindowsController.CloseEvent();
		}

		private void GetGoldFromLeague()
		{
			GotoLeague();
		}

		private void GetGoldFromTrial()
		{
			SingletonData<PopupManager>.Instance.ShowWindow<TrialWindow>();
		}

		private void GetGoldFromRaid()
		{
			GotoRaid(1);
		}

		private void GetGoldFromIap()
		{
			SingletonData<PopupManager>.Instance.ShowWindow<ShopWindow>();
		}

		private void GetGoldFromChampion()
		{
			ChampionMainWindow window = new ChampionMainWindow(true);
			SingletonData<PopupManager>.Instance.ShowWindow(window);
		}

		private void GetGoldFromDecoration()
		{
			GotoDecorationShop();
		}



		private void GetEquipmentFromPve()
		{
			GotoPve();
		}

		private void GetEquipmentFromOrder()
		{
			EducationNode.educationNode.GotoTradeOrderEvent();
			FAQWindowsController.CloseEvent();
		}

		private void GetEquipmentFromWesternShop()
		{
			GotoWesterShop();
		}





		private void GetPowerFromCardPackage()
		{
			SingletonData<PopupManager>.Instance.ShowWindow<CowboyWindow>();
		}

		private void GetPowerFromBattePrepare()
		{
			EducationNode.educationNode.GotoBattlePrepareHeroEvent();
			FAQWindowsController.CloseEvent();
		}

		/// <summary>
		/// Picks the foreman with the highest Power. The first item seeds the choice, and later
		/// items replace it only when strictly greater, so with powers 5, 9, 9 the first 9 wins. An
		/// empty list leaves data null, and that value is passed to the equip window.
		/// </summary>
		private void GetPowerFromUpgradeEquip()
		{
			ForemanData data = null;
			List<ForemanData> list = DataHandler<ForemanDataHandler>.Instance.GetForemanList();
			foreach(ForemanData item in list)
			{
				if(data == null) {
					data = item;
				}
				if(item.Power > data.Power) {
					data = item;
				}
			}
			BattlePrepareEquipWindow window = new BattlePrepareEquipWindow(data, null);
			SingletonData<PopupManager>.Instance.ShowWindow(window);
		}

		/// <summary>
		/// Handlers that move the main scene through EducationNode close the FAQ window afterwards,
		/// while handlers that only open a popup leave it open.
		/// </summary>
		private void GotoWesterShop()
		{
			EducationNode.educationNode.GoToWesterShopEvent();
			FAQWindowsController.CloseEvent();
		}

		private void GotoDecorationShop()
		{
			EducationNode.educationNode.GoToDecorationShopEvent();
			FAQWindowsController.CloseEvent();
		}

		/// <summary>
		/// Switches the main scene to the battle rank view, then opens the adventure window on top
		/// of it.
		/// </summary>
		private void GotoPve()
		{
			EducationNode.educationNode.GotoBattleRankEvent();
			PVEAdventureWindow window = new PVEAdventureWindow(false);
			SingletonData<PopupManager>.Instance.ShowWindow(window);
		}

		private void GotoArena()
		{
			ChampionMainWindow window = new ChampionMainWindow(true);
			SingletonData<PopupManager>.Instance.ShowWindow(window);
		}

		private void GotoLeague()
		{
			LeagueMainWindow window = new LeagueMainWindow(true);
			SingletonData<PopupManager>.Instance.ShowWindow(window);
		}
		
		/// <summary>
		/// Opens the raid window, then the stage window for the chapter whose Id matches. Callers
		/// pass 1 for gold, 2 for food and tiers, and 3 for cowboys. If no chapter matches, Find
		/// yields null, and the stage window receives that null.
		/// </summary>
		private void GotoRaid(int id)
		{
			SingletonData<PopupManager>.Instance.ShowWindow<RaidWindow>();

			RaidConfig config = DataHandler<RaidDataHandler>.Instance.ChapterConfigList.Find(x=>x.Id == id);
			RaidStageWindow window = new RaidStageWindow(config);
			SingletonData<PopupManager>.Instance.ShowWindow(window);
		}





		/// <summary>
		/// Returns the lock state and, when locked, shows an alert whose message depends on the
		/// requirements. If exp and level are both nonzero it uses the exp-and-level text, a level
		/// alone uses the level text, and a zero level falls back to the manto ID text whatever the
		/// exp is. For example, exp 0 and level 12 gives the level message with 12.
		/// </summary>
		private bool checkUnlocked(string str)
		{
			bool isUnlocked = (DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked(str));
			if (!isUnlocked)
			{
				
				string title = Common.LocalizedStringForKey("faqUnlockTitle");
				string message = string.Empty;
				
				int exp = DataHandler<UnlockSystemDataHandler>.Instance.GetUnlockExp(str);
				int level = DataHandler<UnlockSystemDataHandler>.Instance.GetUnlockLevel(str);
				int mantoID = DataHandler<UnlockSystemDataHandler>.Instance.GetUnlockMantoId(str);
				
				if (exp!=0 && level !=0)
				{
					// The exp goes through toMPString before formatting, while the level is
					// inserted as a plain number.
					message = string.Format(Common.LocalizedStringForKey("faqUnlockExp{0}Level{1}") ,
					ObjectConvert.toMPString(exp),level);
					
				}
				else if (exp == 0 && level != 0)
				{
					message = string.Format(Common.LocalizedStringForKey("faqUnlockLevel{0}"),level);
				}
				else 
				{
					message = string.Format(Common.LocalizedStringForKey("faqUnlockMantoID{0}"),mantoID);
				}
				
				SimpleAlertWindow window = new SimpleAlertWindow(title,message);
				SingletonData<PopupManager>.Instance.ShowWindow(window);
			}
			return isUnlocked;
		}
	}
}
