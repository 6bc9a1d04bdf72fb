/*
 * Shows one alliance's details and member list and handles the settings, mail, quit, join and
 * invite actions. reload fills the header from allianceData and picks controller pages from the
 * current user's membership and authority. reloadNumItems turns the member ids into player data
 * that renderListItem hands to each AllianceMembersCellNode, together with the shared permissions
 * popup. Invite asks AllianceDataHandler for a link, and the share sheet opens when
 * "getInviteShareLinkNotification" arrives. Taps on most direct children hide the permissions
 * popup.
 */
using CommonUI;
using FairyGUI;
using GameLib.NotificationCenter;
using System.Collections.Generic;
using UnityEngine;

namespace AllianceUI
{
	public class AllianceInfoNode : GComponent
	{
		public const string URL = "ui://r7qfpu7elw7h4";

		/// <summary>
		/// Must be set before reload or reloadNumItems. When it is null, reload does nothing and
		/// reloadNumItems empties the list.
		/// </summary>
		public AllianceData allianceData;

		/// <summary>
		/// Built by reloadNumItems from allianceData.AllUserIds. renderListItem reads it by index,
		/// so it must match list.numItems.
		/// </summary>
		private List<PlayerData> _allUserDatas;

		private int _userId;

		private DateTimeFormatter _dateTimeFormatter;

		public Controller status;

		public Controller shareStatus;

		public GLabel background;

		public GImage listBg;

		public GGraph bgTouch;

		public GTextField title;

		public GButton closeButton;

		public GLabel memersNode;

		public GButton settingsButton;

		public GButton mailButton;

		public GButton quitButton;

		public GButton joinButton;

		public GTextField joinTypeLabel;

		public GTextField needLvLabel;

		public GComponent cupNode;

		public GGroup conditionGroup;

		public GTextField allianceNameLabel;

		public GTextField allianceDes;

		public GLoader allianceIcon;

		public GButton inviteBtn;

		public GList list;

		public AlliancePermissionsNode permissionsNode;

		public GComponent confirmNode;




		public AllianceInfoNode()
		{
		}



		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			this.awake();
		}



		public override void Dispose()
		{
			this.onDestroy();
			base.Dispose();
		}



		private void awake()
		{
			// Used by mailBtnEvent to format the remaining mail cooldown. Disposed in onDestroy.
			this._dateTimeFormatter = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Auto, DateTimeFormatType.Normal, 3);
			this.settingsButton.onClick.Add(new EventCallback0(this.settinsBtnEvent));
			this.mailButton.onClick.Add(new EventCallback0(this.mailBtnEvent));
			this.quitButton.onClick.Add(new EventCallback0(this.quitBtnEvent));
			this.joinButton.onClick.Add(new EventCallback0(this.joinBtnEvent));
			this.inviteBtn.onClick.Add(new EventCallback0(this.inviteBtnEvent));
			this.list.itemRenderer = new ListItemRenderer(this.renderListItem);



			// Answers the request made by inviteBtnEvent. If the payload gives no link text,
			// nothing is shared.
			NotificationCenter.Default.Register("getInviteShareLinkNotification", this, delegate(NotificationMessage msg)
			{
				string link = msg.UserInfo.toString(null);
				if (link == null)
				{
					return;
				}
				string shareTitle = Common.LocalizedStringForKey("Invite Alliance", true);
				string shareMessage = Common.LocalizedStringForKey("Click this link to join my Clan", true);
				GameLib.ShareUtil.ShareText(shareTitle, shareMessage, link);
			});
			// Every direct child except "list" and "permissionsNode" closes the popup when tapped.
			// Member cells open the popup and taps on the popup itself keep it open, so those two
			// are left out.
			foreach (GObject gobject in base.GetChildren())
			{
				if (!(gobject.name == "list"))
				{
					if (!(gobject.name == "permissionsNode"))
					{
						gobject.onClick.Add(new EventCallback0(this.hidePermissionsNode));
					}
				}
			}
		}



		private void onDestroy()
		{
			this.settingsButton.onClick.Remove(new EventCallback0(this.settinsBtnEvent));
			this.mailButton.onClick.Remove(new EventCallback0(this.mailBtnEvent));
			this.quitButton.onClick.Remove(new EventCallback0(this.quitBtnEvent));
			this.joinButton.onClick.Remove(new EventCallback0(this.joinBtnEvent));
			NotificationCenter.Default.RemoveRegister("getInviteShareLinkNotification", this, null);
			this.allianceData = null;
			this._dateTimeFormatter.Dispose();
			this._dateTimeFormatter = null;
		}



		/// <summary>
		/// Page choice: a user who is not in the alliance gets "noMember", a member with "settings"
		/// authority gets "chief", and any other member gets "member". The share controller shows
		/// only for members.
		/// </summary>
		public void reload()
		{
			if (this.allianceData == null)
			{
				return;
			}
			int userId = DataHandler<UserDataHandler>.Instance.GameUserData.userId;
			string selectedPage = "member";
			if (!this.allianceData.checkInAlliance(userId))
			{
				selectedPage = "noMember";
			}
			else if (this.allianceData.checkAuthority("settings", userId))
			{
				selectedPage = "chief";
			}
			this.status.selectedPage = selectedPage;
			this.shareStatus.selectedPage = (this.allianceData.checkInAlliance(userId) ? "show" : "none");
			this.allianceIcon.icon = SingletonData<FileUtils>.Instance.GetFullPath(string.Format("AllianceIcon{0}.png", this.allianceData.SymbolIconId));
			this.joinTypeLabel.text = Common.LocalizedStringForKey(AllianceCommon.DescDic[this.allianceData.JoinType], true);
			this.needLvLabel.text = string.Format(Common.LocalizedStringForKey("LV.{0}", true), this.allianceData.MinLevel);
			this.allianceDes.text = this.allianceData.Desc;
			this.allianceNameLabel.text = this.allianceData.Name;
			AllianceCupNode allianceCupNode = this.cupNode as AllianceCupNode;
			allianceCupNode.countLabel.text = this.allianceData.TotalContribution.toString(null);
			MembersNode membersNode = this.memersNode as MembersNode;
			// Shows member count over the configured limit, for example 12 members with a limit of
			// 30 gives "12/30".
			membersNode.membersLabel.text = this.allianceData.AllUserIds.Count + "/" + DataHandler<AllianceDataHandler>.Instance.AllianceConfigData.MemberLimit;
			// A prohibited join type greys the button and also blocks touches. Visibility depends
			// only on whether the alliance system is unlocked.
			this.joinButton.grayed = (this.allianceData.JoinType == AllianceJoinType.ProhibitJoin);
			this.joinButton.touchable = !this.joinButton.grayed;
			this.joinButton.visible = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("alliance", null);
			// A positive send-mail time marks the cooldown, and mailBtnEvent reads this grey state
			// to decide what to show.
			this.mailButton.grayed = (this.allianceData.getAllianceSendMailTime() > 0);
		}



		public void reloadNumItems()
		{
			if (this.allianceData == null)
			{
				this.list.numItems = 0;
				return;
			}
			this._allUserDatas = DataHandler<UserDataHandler>.Instance.getPlayerDatas(this.allianceData.AllUserIds);
			// Setting the count to zero first makes the list rebuild every cell from the new
			// player data, even when the member count has not changed.
			this.list.numItems = 0;
			this.list.numItems = this._allUserDatas.Count;
		}



		/// <summary>
		/// The list index is passed on as the rank, and the cell shows it as index+1. The member
		/// count lets the cell choose its background.
		/// </summary>
		private void renderListItem(int index, GObject obj)
		{
			AllianceMembersCellNode allianceMembersCellNode = obj as AllianceMembersCellNode;
			PlayerData playerData = this._allUserDatas[index];
			allianceMembersCellNode.length = this.allianceData.AllUserIds.Count;
			allianceMembersCellNode.permissionsNode = this.permissionsNode;
			allianceMembersCellNode.reload(playerData, index);
		}



		private void inviteBtnEvent()
		{
			DataHandler<AllianceDataHandler>.Instance.WebGetInviteShareLink();
		}



		private void settinsBtnEvent()
		{
			AllianceCreateWindow window = new AllianceCreateWindow("setting");
			SingletonData<PopupManager>.Instance.ShowWindow(window);
		}



		private void mailBtnEvent()
		{
			// The grey state set in reload means a cooldown is running, so the remaining time is
			// shown instead of the email window.
			if (this.mailButton.grayed)
			{
				string content = string.Format(Common.LocalizedStringForKey("Wait {0} to send next alliance email", true), this._dateTimeFormatter.GetFormatString(this.allianceData.getAllianceSendMailTime()));
				AllianceAlertWindow window = new AllianceAlertWindow(content, null, true);
				SingletonData<PopupManager>.Instance.ShowWindow(window);
				return;
			}
			AllianceEmailWindow emailWindow = new AllianceEmailWindow();
			SingletonData<PopupManager>.Instance.ShowWindow(emailWindow);
		}



		/// <summary>
		/// The default is a confirmation that calls QuitAlliance. A leader with other members gets
		/// an alert with no callback, so nothing is quit. A leader who is the only member gets a
		/// dismiss confirmation that also calls QuitAlliance.
		/// </summary>
		private void quitBtnEvent()
		{
			int userId = DataHandler<UserDataHandler>.Instance.GameUserData.userId;
			AllianceAlertWindow allianceAlertWindow = new AllianceAlertWindow(Common.LocalizedStringForKey("Members leave the alliance", true), delegate
			{
				DataHandler<AllianceDataHandler>.Instance.QuitAlliance();
			}, false);
			if (this.allianceData.isLeader(userId) && this.allianceData.AllUserIds.Count > 1)
			{
				allianceAlertWindow = new AllianceAlertWindow(Common.LocalizedStringForKey("Leadership withdraw from the alliance", true), null, true);
			}
			else if (this.allianceData.isLeader(userId) && this.allianceData.AllUserIds.Count == 1)
			{
				allianceAlertWindow = new AllianceAlertWindow(Common.LocalizedStringForKey("alliance dismissed", true), delegate
				{
					DataHandler<AllianceDataHandler>.Instance.QuitAlliance();
				}, false);
			}
			SingletonData<PopupManager>.Instance.ShowWindow(allianceAlertWindow);
		}



		/// <summary>
		/// Checks run in order: level, then capacity, then join type. For example, user level 5
		/// against MinLevel 8 stops at the first alert.
		/// </summary>
		private void joinBtnEvent()
		{
			int userLevel = DataHandler<UserDataHandler>.Instance.GameUserData.userLevel;
			if (userLevel < this.allianceData.MinLevel)
			{
				string content = string.Format(Common.LocalizedStringForKey("Requir LV.{0} to join.", true), this.allianceData.MinLevel);
				AllianceAlertWindow window = new AllianceAlertWindow(content, null, true);
				SingletonData<PopupManager>.Instance.ShowWindow(window);
				return;
			}
			int memberLimit = DataHandler<AllianceDataHandler>.Instance.AllianceConfigData.MemberLimit;
			// The alliance counts as full only when the member count equals the configured limit
			// exactly.
			if (this.allianceData.AllUserIds.Count == memberLimit)
			{
				string fullContent = string.Format(Common.LocalizedStringForKey("Alliance is full", true), this.allianceData.MinLevel);
				AllianceAlertWindow fullWindow = new AllianceAlertWindow(fullContent, null, true);
				SingletonData<PopupManager>.Instance.ShowWindow(fullWindow);
				return;
			}
			// A free join goes straight to the server with an empty message. An audit join opens
			// the application window instead. Any other join type does nothing here, and reload
			// already makes the button untouchable for a prohibited join.
			if (this.allianceData.JoinType == AllianceJoinType.FreedomJoin)
			{
				DataHandler<AllianceDataHandler>.Instance.JoinAlliance(this.allianceData.AllianceId, string.Empty);
				return;
			}
			if (this.allianceData.JoinType == AllianceJoinType.AuditJoin)
			{
				AllianceApplyWindow applyWindow = new AllianceApplyWindow(this.allianceData.AllianceId);
				SingletonData<PopupManager>.Instance.ShowWindow(applyWindow);
			}
		}



		private void hidePermissionsNode()
		{
			this.permissionsNode.visible = false;
		}



		public new static AllianceInfoNode CreateInstance()
		{
			return (AllianceInfoNode)UIPackage.CreateObject("AllianceUI", "AllianceInfoNode");
		}



		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			// Controllers and children are bound by index, so the indices must follow the package
			// layout. Children at indices that have no field here stay unbound.
			this.status = base.GetControllerAt(0);
			this.shareStatus = base.GetControllerAt(1);
			this.background = (GLabel)base.GetChildAt(0);
			this.listBg = (GImage)base.GetChildAt(1);
			this.bgTouch = (GGraph)base.GetChildAt(2);
			this.title = (GTextField)base.GetChildAt(3);
			this.closeButton = (GButton)base.GetChildAt(4);
			this.memersNode = (GLabel)base.GetChildAt(5);
			this.settingsButton = (GButton)base.GetChildAt(6);
			this.mailButton = (GButton)base.GetChildAt(7);
			this.quitButton = (GButton)base.GetChildAt(8);
			this.joinButton = (GButton)base.GetChildAt(9);
			this.joinTypeLabel = (GTextField)base.GetChildAt(14);
			this.needLvLabel = (GTextField)base.GetChildAt(15);
			this.cupNode = (GComponent)base.GetChildAt(18);
			this.conditionGroup = (GGroup)base.GetChildAt(20);
			this.allianceNameLabel = (GTextField)base.GetChildAt(21);
			this.allianceDes = (GTextField)base.GetChildAt(22);
			this.allianceIcon = (GLoader)base.GetChildAt(23);
			this.inviteBtn = (GButton)base.GetChildAt(24);
			this.list = (GList)base.GetChildAt(25);
			this.permissionsNode = (AlliancePermissionsNode)base.GetChildAt(26);
			this.confirmNode = (GComponent)base.GetChildAt(27);
		}
	}
}
