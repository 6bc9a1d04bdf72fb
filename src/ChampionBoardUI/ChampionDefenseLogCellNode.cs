/*
 * Renders one defense-log entry from a CupRankDefenseData: opponent avatar and name, time since
 * the record, power, cup change, win or lose state, and a fight button shown only when revenge is
 * allowed. ConstructFromResource creates the time formatter and wires the fight button, and
 * Dispose unhooks the button and releases the formatter. reload caches the enemy id and log id.
 * The fight handler first checks the ticket count and shows an alert when none remain. Otherwise
 * it posts CupRankGotoDefenseLogBattle with the enemy id, log id and name.
 */
using System;
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using System.Collections.Generic;
using CommonUI;
using com.google.protobuf.datum;


namespace ChampionBoardUI
{
	public class ChampionDefenseLogCellNode : GComponent
	{
		/// <summary>
		/// Both start at 0, which the fight handler reads as not loaded, so taps before reload post
		/// nothing.
		/// </summary>
		private int _enemyId;
		private int _logId;
		
		/// <summary>
		/// Set by the owning list; an index of 0 asks for the defend background in reload.
		/// </summary>
		public int index;
		private DateTimeFormatter _dateTimeFormatter;
		
		private CupRankDefenseData _cupRankDefenseData;

		public Controller bgStatus;
		public Controller fightingStatus;
		public Controller status;
		public GLoader bg;
		public GLabel rankNameNode;
		public GButton avatarNode;
		public GTextField timeLabel;
		public GTextField fightResult;
		public ChampionFightingButton fightingBtn;
		public GComponent cupNode;
		public GComponent powerNode;

		public const string URL = "ui://nqyh9sctqbwfp";
		
		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			
			// Created once per cell and released in Dispose.
			_dateTimeFormatter = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Auto, DateTimeFormatType.Normal, 3);
			
			fightingBtn.onClick.Add(ticketBtnEvent);
			
			_enemyId = 0;
			_logId = 0;
		}
		
		public override void Dispose()
		{
			fightingBtn.onClick.Remove(ticketBtnEvent);
			// The formatter is disposed and nulled here, so reload must not run on a disposed
			// cell.
			_dateTimeFormatter.Dispose();
			_dateTimeFormatter = null;
			base.Dispose();
		}
		
		public void reload(CupRankDefenseData cupRankDefenseData, int length)
		{
			_cupRankDefenseData = cupRankDefenseData;
			
			PlayerData data = cupRankDefenseData.PlayerData;
			_enemyId = data.userId;
			_logId = cupRankDefenseData.Id;
			
			AvatarNode avatar = avatarNode as AvatarNode;
			avatar.Reload(data, data.vipLevel > 0);
			
			CommonNameNode nameNode = rankNameNode as CommonNameNode;
 			string uiStatus = data.isFriend ? "friend" : "none";
			nameNode.reloadView(data.userName, uiStatus);
			
			// Shows how long ago the entry was recorded, as current NTP time minus RecordTime.
			timeLabel.text = _dateTimeFormatter.GetFormatString(NTPManger.Instance.time - cupRankDefenseData.RecordTime);
			
			CowboyCombatNode cowboyCombatNode = powerNode as CowboyCombatNode;
			// During the guide or with an empty team, power comes from
			// CupRankMatchEnemyDataHandler rather than the player's own value.
			if(ConfigHandler<CupRankDataHandler>.Instance.IsGuide || data.usingTeam.isEmpty())
			{
				cowboyCombatNode.valueLabel.text = ConfigHandler<CupRankMatchEnemyDataHandler>.Instance.calculatePower(BattleModeType.CupRank);
			}
			else
			{
				cowboyCombatNode.valueLabel.text = data.Power.toPowerString();
			}

			CupNode cup = cupNode as CupNode;
			// Shows the cup change from this battle, not the opponent's total.
			cup.countLabel.text = cupRankDefenseData.ChangeCup.toString();
			
			if(index > 0)
			{
				index++;
			}
			
			// Only the entry at index 0 passes true to judgmentCellNodeBg.
			bool isDefendBackground = index == 0 ? true : false;
			bgStatus.selectedPage = RankingCommon.judgmentCellNodeBg(index, length, isDefendBackground);
			
			bool isVictory = cupRankDefenseData.IsVictory;
			if (isVictory == false)
			{
				// The ticket cost is written only for losses; on a win the label keeps its old
				// text and the win page decides what shows.
				fightingBtn.countLabel.text = string.Format(Common.LocalizedStringForKey("X{0}", true), ConfigHandler<CupRankDataHandler>.Instance.battleCostCostData.Count);
			}
			fightingStatus.selectedPage = isVictory ? "win" : "lose";
			
			// The fight button is shown only when CanRevenge is true.
			status.selectedPage = cupRankDefenseData.CanRevenge ? "showBattle" : "hideBattle";
		}
		
		private void ticketBtnEvent()
		{
			ResourceData countData = DataHandler<ResourceDataHandler>.Instance.GetCacheData(PresetResourceType.Ticket);
			long ticket = countData.ShowCount;
			// Zero or negative tickets block the fight with an alert instead of posting the battle
			// request.
			if(ticket <= 0)
			{
				string title = Common.LocalizedStringForKey("NO ENOUGH TICKETS", true);
				string descStr = string.Format(Common.LocalizedStringForKey("NEED MORE {0} TO FIGHT!", true), RankingCommon.TicktIcon);
				string sureStr = Common.LocalizedStringForKey("OK", true);
				AlertSurePopupWindow tingWindow = new AlertSurePopupWindow(title, descStr, sureStr);
				SingletonData<PopupManager>.Instance.ShowWindow(tingWindow);
				return;
			}

			// Both ids must have been set by reload.
			if (_enemyId != 0 && _logId != 0)
			{
				Dictionary<string, object> userInfo = new Dictionary<string, object> {
					{"enemyId", _enemyId},
					{"logId", _logId},
					{"enemyName", _cupRankDefenseData.PlayerData.userName}
				};
				// The battle is started by whoever listens for this notification, not by the cell.
				GameLib.NotificationCenter.NotificationCenter.Default.Post("CupRankGotoDefenseLogBattle", null, userInfo);
			}
		}

		public static ChampionDefenseLogCellNode CreateInstance()
		{
			return (ChampionDefenseLogCellNode)UIPackage.CreateObject("ChampionBoardUI", "ChampionDefenseLogCellNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			bgStatus = GetControllerAt(0);
			fightingStatus = GetControllerAt(1);
			status = GetControllerAt(2);
			bg = (GLoader)GetChildAt(0);
			rankNameNode = (GLabel)GetChildAt(1);
			avatarNode = (GButton)GetChildAt(2);
			timeLabel = (GTextField)GetChildAt(3);
			fightResult = (GTextField)GetChildAt(4);
			fightingBtn = (ChampionFightingButton)GetChildAt(5);
			cupNode = (GComponent)GetChildAt(6);
			powerNode = (GComponent)GetChildAt(7);
		}
	}
}
