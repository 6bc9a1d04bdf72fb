/*
 * Renders one row of the alliance member list for a PlayerData and a zero-based rank. reload fills
 * in the avatar, name, power, role, rank icon and background, and last-login text, and wires
 * clicks differently for the current user and for others. For other players, the mask button opens
 * a visit to that player and a tap on the row positions and shows the shared
 * AlliancePermissionsNode. For the current user, a tap on the row hides that popup. The time
 * formatter lives between ConstructFromResource and Dispose.
 */
using CommonUI;
using FairyGUI;
using System.Collections.Generic;

namespace AllianceUI
{
	public class AllianceMembersCellNode : GButton
	{
		public const string URL = "ui://r7qfpu7elw7h5";

		/// <summary>
		/// Total number of members, set by the list renderer before reload and used to choose the
		/// row background.
		/// </summary>
		public int length;

		private PlayerData _playerData;

		private DateTimeFormatter _dateTimeFormatter;

		/// <summary>
		/// Shared popup owned by the info node and assigned on every render, so all rows drive the
		/// same instance.
		/// </summary>
		public AlliancePermissionsNode permissionsNode;

		public Controller bgStatus;

		public Controller rankStatus;

		public GLoader bg;

		public GLabel rankNameNode;

		public GComponent avatarNode;

		public GLoader rankIcon;

		public GTextField rankLabel;

		public GGroup topGroup;

		public GButton maskNode;

		public GTextField jobLabel;

		public GGraph permissionsPos;

		public GTextField lastLoginLabel;

		public GTextField timeLabel;

		public GComponent powerNode;

		public Transition ani;




		public AllianceMembersCellNode()
		{
		}



		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			this.Awake();
		}



		public override void Dispose()
		{
			this.OnDestroy();
			base.Dispose();
		}



		private void Awake()
		{
			this._dateTimeFormatter = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Auto, DateTimeFormatType.Normal, 1);
		}



		private void OnDestroy()
		{
			this._dateTimeFormatter.Dispose();
			this._dateTimeFormatter = null;
		}



		public void reload(PlayerData playerData, int rank)
		{
			this._playerData = playerData;
			if (!playerData.isMySelf)
			{
				// Removing before adding keeps a reused cell from collecting duplicate handlers
				// across reloads.
				this.maskNode.onClick.Remove(new EventCallback0(this.lookPlayerInfo));
				this.maskNode.onClick.Add(new EventCallback0(this.lookPlayerInfo));
				this.onClick.Remove(new EventCallback0(this.showPermissionsNode));
				this.onClick.Add(new EventCallback0(this.showPermissionsNode));
				// Difference between the NTP time and the player's last login time. For example,
				// 10000 - 6400 gives 3600, which is passed to the formatter.
				int secondsSinceLogin = NTPManger.Instance.time - this._playerData.lastLoginTime;
				this.timeLabel.text = string.Format(Common.LocalizedStringForKey("{0} AGO", true), this._dateTimeFormatter.GetFormatString(secondsSinceLogin));
			}
			else
			{
				this.onClick.Remove(new EventCallback0(this.hidePermissionsNode));
				this.onClick.Add(new EventCallback0(this.hidePermissionsNode));
			}
			AvatarNode avatarNode = this.avatarNode as AvatarNode;
			avatarNode.Reload(playerData, playerData.vipLevel > 0);
			CommonNameNode commonNameNode = this.rankNameNode as CommonNameNode;
			string tag = playerData.isFriend ? "friend" : "none";
			commonNameNode.reloadView(playerData.userName, tag);
			CowboyCombatNode cowboyCombatNode = this.powerNode as CowboyCombatNode;
			cowboyCombatNode.valueLabel.text = playerData.Power.toPowerString();
			this.jobLabel.text = Common.LocalizedStringForKey(playerData.role, true);
			// The rank arrives zero-based. Index 0 becomes "1", and that shown value also picks
			// the rank icon page and the background page.
			int shownRank = rank + 1;
			this.rankLabel.text = shownRank.toString(null);
			this.rankStatus.selectedPage = RankingCommon.judgmentRankingIcon(shownRank);
			this.bgStatus.selectedPage = RankingCommon.judgmentCellNodeBg(shownRank, this.length, false);
			// The last-login text is hidden on the current user's own row, which never gets the
			// time label filled.
			this.timeLabel.visible = !this._playerData.isMySelf;
			this.lastLoginLabel.visible = !this._playerData.isMySelf;
		}



		private void lookPlayerInfo()
		{
			DataHandler<UserDataHandler>.Instance.WebVisit(this._playerData.userId);
		}



		/// <summary>
		/// Does nothing unless the user is in an alliance and this player belongs to it. The popup
		/// is hidden and reloaded first. If its page comes back "none" there is no action to offer,
		/// so it stays hidden.
		/// </summary>
		private void showPermissionsNode()
		{
			if (!DataHandler<AllianceDataHandler>.Instance.HadAlliance)
			{
				return;
			}
			if (DataHandler<AllianceDataHandler>.Instance.MyAllianceData.AllianceId != this._playerData.allianceId)
			{
				return;
			}
			this.hidePermissionsNode();
			this.permissionsNode.reload(this._playerData);
			if (this.permissionsNode.status.selectedPage == "none")
			{
				return;
			}
			// Places the popup at the permissionsPos marker moved up by one row height, converted
			// into root coordinates.
			this.permissionsNode.showPermissions(base.TransformPoint(new UnityEngine.Vector2(this.permissionsPos.x, this.permissionsPos.y - base.height), this.root));
		}



		private void hidePermissionsNode()
		{
			this.permissionsNode.hidePermissions();
		}



		public new static AllianceMembersCellNode CreateInstance()
		{
			return (AllianceMembersCellNode)UIPackage.CreateObject("AllianceUI", "AllianceMembersCellNode");
		}



		/// <summary>
		/// Binds controllers, children and the transition by index, so the order must match the
		/// package layout.
		/// </summary>
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			this.bgStatus = base.GetControllerAt(0);
			this.rankStatus = base.GetControllerAt(1);
			this.bg = (GLoader)base.GetChildAt(0);
			this.rankNameNode = (GLabel)base.GetChildAt(1);
			this.avatarNode = (GComponent)base.GetChildAt(2);
			this.rankIcon = (GLoader)base.GetChildAt(3);
			this.rankLabel = (GTextField)base.GetChildAt(4);
			this.topGroup = (GGroup)base.GetChildAt(5);
			this.maskNode = (GButton)base.GetChildAt(6);
			this.jobLabel = (GTextField)base.GetChildAt(7);
			this.permissionsPos = (GGraph)base.GetChildAt(8);
			this.lastLoginLabel = (GTextField)base.GetChildAt(9);
			this.timeLabel = (GTextField)base.GetChildAt(10);
			this.powerNode = (GComponent)base.GetChildAt(11);
			this.ani = base.GetTransitionAt(0);
		}
	}
}
