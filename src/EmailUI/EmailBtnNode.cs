/*
 * Displays one mail entry as a clickable row. Assigning emailData stores the data and calls
 * reload, which sets the controller pages and reward visibility, and reload then calls reloadEmail
 * to fill the icon, description, date and reward. A click handler registered in
 * ConstructFromResource opens a welcome window for mail type -1 and a standard mail window for
 * every other type. ConstructFromXML must bind the child fields before emailData is assigned.
 */
using System;
using System.Collections.Generic;
using FairyGUI;

namespace EmailUI
{
	public class EmailBtnNode : GButton
	{
		public const string VipDailyIcon = "ui://EmailUI/EmailCellIcon6";
		public const string DeleteDataIcon = "ui://EmailUI/EmailCellIcon1";
		public const string FacebookFansIcon = "ui://EmailUI/EmailCellIcon5";
		public const string AllianceIcon = "ui://EmailUI/EmailCellIcon7";
		public const string CdKeyThanksIcon = "ui://EmailUI/EmailCellIcon8";
		public const string VipNormalRewardIcon = "ui://EmailUI/EmailCellIcon9";
		public const string VipBigCard = "ui://EmailUI/EmailCellIcon10";
		public const string New = "new";
		public const string Normal = "normal";
		public const string Unread = "unread";
		public const string Read = "read";

		/// <summary>
		/// Maps a mail type to a fixed icon URL, and several types share one icon. Types not listed
		/// here fall back to the URL carried in the mail data.
		/// </summary>
		static Dictionary<int, string> mailIcon = new Dictionary<int, string>
		{
			{300002, DeleteDataIcon},
			{300004, VipDailyIcon},
			{300001, FacebookFansIcon},
			{300003, DeleteDataIcon},
			{300005, CdKeyThanksIcon},
			{300009, AllianceIcon},
			{300008, DeleteDataIcon},
			{200002, CdKeyThanksIcon},
			{300006, VipDailyIcon},
			{300010, VipNormalRewardIcon},
			{200001, VipBigCard},
			{200003, VipDailyIcon},
		};

		private EmailData _emailData;

		public Controller newStatus;
		public Controller status;
		public GImage background1;
		public GImage background2;
		public GLoader iconImg;
		public GImage newImg;
		public MailDescNode descNode;
		public GTextField timeLabel;
		public GTextField rewardLabel;
		public GComponent rewardNode;
		public GGroup rewardGroup;
		public const string URL = "ui://4okvlew2kmqhw";

		public EmailBtnNode()
		{
		}

		public EmailData emailData {
			// Setting the data refreshes the whole row at once.
			set { _emailData = value; reload(); }
			get { return _emailData; }
		}

		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			
			awake();
		}

		private void awake()
		{
			this.onClick.Add(showEmailWindow);
		}

		private void reload()
		{
			// By default status follows the reward flag, showing Unread while a reward is pending
			// and Read otherwise.
			newStatus.selectedPage = _emailData.isNew ? New : Normal;
			status.selectedPage = _emailData.rewardStatus ? Unread : Read;

			// Types 300003 and 300005 base status on the new flag and always hide rewards. Other
			// types show the reward group only when there is at least one reward and the reward
			// flag is set.
			if(_emailData.mailType == 300003 || _emailData.mailType == 300005)
			{
				status.selectedPage = _emailData.isNew ? Unread : Read;
				rewardGroup.visible = false;
			}
			else
			{
				rewardGroup.visible = _emailData.rewardList.Count > 0 && _emailData.rewardStatus;
			}

			reloadEmail();
		}

		private void reloadEmail()
		{
			int key = emailData.mailType;
			string value = string.Empty;
			if(mailIcon.TryGetValue(key, out value))
			{
				iconImg.url = value;
			}
			else
			{
				iconImg.url = emailData.url;
			}

			descNode.SetDesc(emailData.title);

			// Extra data that holds either an alliance info entry or an alliance name overrides
			// the icon and the status. The title is then used as a format string, so a title "Join
			// {0}" with the name "Wolves" reads "Join Wolves".
			if(_emailData.extraData != null)
			{
				var allianceInfo = DictionaryConvert.dictionaryValue(_emailData.extraData, "allianceInfo", null);
				var allianceName = DictionaryConvert.stringValue(_emailData.extraData, "allianceName", null);
				if(allianceInfo != null || allianceName != null)
				{
					iconImg.url = AllianceIcon;
					status.selectedPage = _emailData.isNew ? Unread : Read;
					string descStr = string.Format(emailData.title, allianceName);
					descNode.SetDesc(descStr);
				}
			}
			
			// The time string is parsed and only the year-month-day part is shown.
			DateTime dt = StringConvert.GetDateTime(emailData.time);
			timeLabel.text = dt.ToString("yyyy-MM-dd");

			// Only the first reward appears in the reward node. With no rewards the group is
			// hidden, overriding what reload chose.
			if(emailData.rewardList.Count > 0)
			{
				ObjectKeyCount data = _emailData.rewardList[0];
				CommonUI.CommonRewardInfoNode node = rewardNode as CommonUI.CommonRewardInfoNode;
				node.reload(data);
			}
			else
			{
				rewardGroup.visible = false;
			}

			// For type -1 the count label is replaced by the sum of unclaimed entries. Entry 0
			// counts while fbAttentionReward is false, and entry 1 counts while insAttentionReward
			// is false. With counts 100 and 50 and only the first flag set, the label reads X plus
			// toMPString(50). When both flags are set, the group is hidden.
			if(emailData.mailType == -1)
			{
				long total = 0;
				ObjectKeyCount fbReward = emailData.rewardList[0];
				GameUserData userData = DataHandler<UserDataHandler>.Instance.GameUserData;
				bool fb = userData.fbAttentionReward;
				bool ins = userData.insAttentionReward;

				if(!fb)
				{
					total += fbReward.Count;
				}
				if(!ins)
				{
					ObjectKeyCount insReward = emailData.rewardList[1];
					total += insReward.Count;
				}
				
				if(fb && ins )
				{
					rewardGroup.visible = false;
				}
				CommonUI.CommonRewardInfoNode node = rewardNode as CommonUI.CommonRewardInfoNode;
				
				node.countLabel.text = string.Format("X{0}",ObjectConvert.toMPString(total));
			}
		}

		private void showEmailWindow()
		{
			// Both windows receive the same data object and are shown through the PopupManager
			// singleton.
			if(emailData.mailType == -1)
			{
				var window = new EmailWelcomeWindow(_emailData);
				SingletonData<PopupManager>.Instance.ShowWindow(window);
			}
			else
			{
				var window = new EmailWindow(_emailData);
				SingletonData<PopupManager>.Instance.ShowWindow(window);
			}
		}

		public static EmailBtnNode CreateInstance()
		{
			return (EmailBtnNode)UIPackage.CreateObject("EmailUI", "EmailBtnNode");
		}

		override public void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			newStatus = GetControllerAt(0);
			status = GetControllerAt(1);
			background1 = (GImage)GetChildAt(0);
			background2 = (GImage)GetChildAt(1);
			iconImg = (GLoader)GetChildAt(2);
			newImg = (GImage)GetChildAt(3);
			descNode = (MailDescNode)GetChildAt(4);
			timeLabel = (GTextField)GetChildAt(5);
			rewardLabel = (GTextField)GetChildAt(6);
			rewardNode = (GComponent)GetChildAt(7);
			rewardGroup = (GGroup)GetChildAt(8);
		}
	}
}
