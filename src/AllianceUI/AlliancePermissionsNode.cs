/*
 * Popup that offers promote, demote or kick actions against one alliance member. reload stores the
 * player and picks a controller page from AllianceDataHandler's authority checks. Each button
 * shows a confirmation alert whose callback sends the change. After a role change or kick
 * notification, it requests fresh player info. When "PlayerSummaryResult" lists this player's id,
 * it re-reads the player and runs reload again so the offered actions follow the new role.
 */
using CommonUI;
using FairyGUI;
using GameLib.NotificationCenter;
using System;
using System.Collections.Generic;

namespace AllianceUI
{
	public class AlliancePermissionsNode : GComponent
	{
		public const string URL = "ui://r7qfpu7elw7ha";

		/// <summary>
		/// Target member. It is set by reload and read by the button handlers and showPermissions,
		/// so reload must run before the popup is shown.
		/// </summary>
		private PlayerData _playerData;

		public Controller status;

		public GImage bg;

		public GButton promoteBtn;

		public GButton demoteBtn;

		public GButton kickBtn;

		public GTextField nameLabel;




		public AlliancePermissionsNode()
		{
		}



		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			this.awake();
		}



		private void awake()
		{
			this.promoteBtn.onClick.Add(new EventCallback0(this.promoteBtnEvent));
			this.demoteBtn.onClick.Add(new EventCallback0(this.demoteBtnEvent));
			this.kickBtn.onClick.Add(new EventCallback0(this.kickBtnEvent));
			NotificationCenter.Default.Register("PlayerSummaryResult", this, delegate(NotificationMessage msg)
			{
				if (this._playerData == null)
				{
					return;
				}
				// The payload is read as a list of user ids. The popup refreshes only when its own
				// player is among them.
				List<int> list = msg.UserInfo as List<int>;
				if (list.Contains(this._playerData.userId))
				{
					this._playerData = DataHandler<UserDataHandler>.Instance.GetPlayerData(this._playerData.userId);
					// If the refreshed lookup returns null, the stored player becomes null and the
					// later handlers return early.
					if (this._playerData != null)
					{
						this.reload(this._playerData);
					}
				}
			});
			NotificationCenter.Default.Register("AllianceChangeRoleNotification", this, delegate(NotificationMessage msg)
			{
				if (this._playerData == null)
				{
					return;
				}
				DataHandler<UserDataHandler>.Instance.getPlayerInfo(this._playerData.userId, true);
			});
			NotificationCenter.Default.Register("AllianceKickMemberNotification", this, delegate(NotificationMessage msg)
			{
				if (this._playerData == null)
				{
					return;
				}
				DataHandler<UserDataHandler>.Instance.getPlayerInfo(this._playerData.userId, true);
			});
		}



		public override void Dispose()
		{
			NotificationCenter.Default.RemoveRegister("AllianceKickMemberNotification", this, null);
			NotificationCenter.Default.RemoveRegister("AllianceChangeRoleNotification", this, null);
			NotificationCenter.Default.RemoveRegister("PlayerSummaryResult", this, null);
			base.Dispose();
		}



		public void reload(PlayerData data)
		{
			this._playerData = data;
			AllianceDataHandler instance = DataHandler<AllianceDataHandler>.Instance;
			string selectedPage = "none";
			// The page stays "none" unless the user is in an alliance and the target belongs to
			// that same alliance.
			if (instance.MyAllianceData.AllianceId == data.allianceId && instance.HadAlliance)
			{
				bool canPromote = instance.hadPromoteAuthority(data.userId);
				bool canDemote = instance.hadDemoteAuthority(data.userId);
				if (canPromote && canDemote)
				{
					selectedPage = "proAndDem";
				}
				else if (canPromote && !canDemote)
				{
					selectedPage = "pro";
				}
				else if (!canPromote && canDemote)
				{
					selectedPage = "dem";
				}
				else if (instance.hadKickAuthority(data.userId))
				{
					selectedPage = "kick";
				}
			}
			this.status.selectedPage = selectedPage;
		}



		private void kickBtnEvent()
		{
			string content = string.Format(Common.LocalizedStringForKey("KICK {0} OUT", true), this._playerData.userName);
			AllianceAlertWindow window = new AllianceAlertWindow(content, delegate
			{
				DataHandler<AllianceDataHandler>.Instance.KickMember(this._playerData.userId);
			}, false);
			SingletonData<PopupManager>.Instance.ShowWindow(window);
		}



		private void demoteBtnEvent()
		{
			// The target role in the message comes from the player's current role stepped down one
			// level. promoteBtnEvent steps it up instead.
			string content = string.Format(Common.LocalizedStringForKey("DEMOTE {0} TO {1}", true), this._playerData.userName, this.changeJobName(false));
			AllianceAlertWindow window = new AllianceAlertWindow(content, delegate
			{
				DataHandler<AllianceDataHandler>.Instance.ChangeAllianceRole(this._playerData.userId, false);
			}, false);
			SingletonData<PopupManager>.Instance.ShowWindow(window);
		}



		private void promoteBtnEvent()
		{
			string content = string.Format(Common.LocalizedStringForKey("PROMOTE {0} TO {1}", true), this._playerData.userName, this.changeJobName(true));
			AllianceAlertWindow window = new AllianceAlertWindow(content, delegate
			{
				DataHandler<AllianceDataHandler>.Instance.ChangeAllianceRole(this._playerData.userId, true);
			}, false);
			SingletonData<PopupManager>.Instance.ShowWindow(window);
		}



		private string changeJobName(bool isPromote)
		{
			return DataHandler<AllianceDataHandler>.Instance.ChangeJobName(isPromote, this._playerData.role);
		}



		/// <summary>
		/// Sets the name and position and then makes the popup visible. It reads the player stored
		/// by the last reload.
		/// </summary>
		public void showPermissions(UnityEngine.Vector2 vt2)
		{
			this.nameLabel.text = this._playerData.userName;
			base.xy = vt2;
			base.visible = true;
		}



		public void hidePermissions()
		{
			base.visible = false;
		}



		public new static AlliancePermissionsNode CreateInstance()
		{
			return (AlliancePermissionsNode)UIPackage.CreateObject("AllianceUI", "AlliancePermissionsNode");
		}



		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			// Binds the controller and children by index, so the order must match the package
			// layout.
			this.status = base.GetControllerAt(0);
			this.bg = (GImage)base.GetChildAt(0);
			this.promoteBtn = (GButton)base.GetChildAt(1);
			this.demoteBtn = (GButton)base.GetChildAt(2);
			this.kickBtn = (GButton)base.GetChildAt(3);
			this.nameLabel = (GTextField)base.GetChildAt(4);
		}
	}
}
