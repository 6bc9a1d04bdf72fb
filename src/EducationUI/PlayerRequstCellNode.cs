/*
 * Renders one incoming friend request row with accept and reject actions. Assigning FriendData
 * calls Reload, which fills avatar, level, name icon and power and starts a 10-second timer that
 * rewrites the last-login text. Awake hooks the two buttons and two notifications that reload when
 * an event lists this row's player. OnDestroy stops the timer and removes the registrations before
 * disposing the formatter.
 */
using System.Collections.Generic;

namespace EducationUI
{
	/// <summary>
	/// Generated from FairyGUI Editor.
	/// 
	/// URL: ui://i5c3g3lsv6octadisw
	/// </summary>
	public class PlayerRequstCellNode : FairyGUI.GComponent
	{
		private DateTimeFormatter _dateTimeFormatter;
		private FriendData _friendData;
		public FairyGUI.GImage background;
		public FairyGUI.GButton avatar;
		public FairyGUI.GTextField levelLabel;
		public FairyGUI.GTextField lastLoginLabel;
		public FairyGUI.GTextField timeLabel;
		public FairyGUI.GButton acceptButton;
		public FairyGUI.GButton rejectButton;
		public FairyGUI.GLabel nameNode;
		public FairyGUI.GComponent confirmNode;
		public FairyGUI.GComponent powerNode;
		public const string URL = "ui://i5c3g3lsv6octadisw";

		public FriendData FriendData
		{
			get { return _friendData; }
			set
			{
				_friendData = value;
				// Each assignment reloads, even with the same object.
				this.Reload();
			}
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
			_dateTimeFormatter = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Auto, DateTimeFormatType.Normal, 1);
			_dateTimeFormatter.FormatString = Common.LocalizedStringForKey("{0} AGO", true);
			this.acceptButton.onClick.Add(this.AcceptBtnEvent);
			this.rejectButton.onClick.Add(this.RejectBtnEvent);
			GameLib.NotificationCenter.NotificationCenter.Default.Register("PlayerSummaryResult", this, msg =>
			{
				// Reloads only when the UserInfo id list contains this row's friend userId.
				var request = msg.UserInfo as System.Collections.Generic.List<int>;
				if (this._friendData != null && request.Contains(this._friendData.userId))
				{
					this.Reload();
				}
			});

			GameLib.NotificationCenter.NotificationCenter.Default.Register("ReceiveAll", this, msg =>
			{
				if (this._friendData == null || this._friendData.PlayerData == null)
				{
					return;
				}
				var userIds = ObjectConvert.toList(msg.UserInfo, null);
				// Matches on PlayerData.userId; a null Find result means this row is not affected.
				var exist = userIds.Find(x => ObjectConvert.toInt(x, 0) == this.FriendData.PlayerData.userId);
				if (exist == null)
				{
					return;
				}
				this.Reload();
			});
		}
		private void OnDestroy()
		{
			// Stopping the timer before the formatter is disposed keeps ReloadTime from running
			// without it.
			FairyGUI.Timers.inst.Remove(this.ReloadTime);
			GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("PlayerSummaryResult", this, null);
			GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("ReceiveAll", this, null);
			_dateTimeFormatter.Dispose();
			_dateTimeFormatter = null;
		}

		public void Reload()
		{
			this.touchable = true;
			// Removing first keeps a single timer across repeated Reload calls.
			FairyGUI.Timers.inst.Remove(this.ReloadTime);
			var userData = _friendData.PlayerData;
			if (userData == null) {
				return;
			}
			//头像
			var avatar = this.avatar as CommonUI.AvatarNode;
			avatar.Reload(userData, userData.vipLevel > 0);
			//等级
			this.levelLabel.text = string.Format(Common.LocalizedStringForKey("LV.{0}", true), userData.userLevel);

			//名字
			var nameNode = this.nameNode as CommonUI.CommonNameNode;
			var iconValue = userData.isFriend ? "friend" : "none";
			if(_friendData.isFbFriend){
				iconValue = "fbFriend";
			}
			nameNode.reloadView(userData.userName, iconValue);
			//cowboy Power
			var powerNode = this.powerNode as CommonUI.CowboyCombatNode;
			powerNode.valueLabel.text = ObjectConvert.toPowerString(userData.Power);

			//最后登陆时间
			this.ReloadTime();
			// Text is filled now and then every 10 seconds until the timer is removed.
			FairyGUI.Timers.inst.Add(10, 0, this.ReloadTime);
		}

		private void ReloadTime(object param = null)
		{
			if (this.displayObject == null || this.displayObject.isDisposed) {
				return;
			}
			var userData = _friendData.PlayerData;
			if (userData == null) {
				return;
			}

			var now = NTPManger.Instance.time;
			// Elapsed value from server time, e.g. now 900 minus lastLoginTime 300 gives 600 to
			// format.
			var seconds = now - userData.lastLoginTime;
			this.timeLabel.text = _dateTimeFormatter.GetFormatString(seconds);
		}

		private void AcceptBtnEvent()
		{
			List<int> ids = new List<int> { _friendData.userId };
			var result = DataHandler<FriendDataHandler>.Instance.WebConfirmFriend(ids, true);
			if (result != ServerErrorCode.OK)
			{
				PopupManager.ProcessErrorCode(result, 0, null);
			}
		}

		private void RejectBtnEvent()
		{
			// A row disabled by a successful reject ignores further taps until Reload re-enables
			// it.
			if (this.touchable == false) {
				return;
			}
			List<int> ids = new List<int> { _friendData.userId };
			var result = DataHandler<FriendDataHandler>.Instance.WebConfirmFriend(ids, false);
			if (result != ServerErrorCode.OK)
			{
				PopupManager.ProcessErrorCode(result, 0, null);
			}
			else
			{
				this.touchable = false;
			}
		}

		public static PlayerRequstCellNode CreateInstance()
		{
			return (PlayerRequstCellNode)FairyGUI.UIPackage.CreateObject("EducationUI", "PlayerRequstCellNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			this.background = (FairyGUI.GImage)base.GetChildAt(0);
			this.avatar = (FairyGUI.GButton)base.GetChildAt(1);
			this.levelLabel = (FairyGUI.GTextField)base.GetChildAt(2);
			this.lastLoginLabel = (FairyGUI.GTextField)base.GetChildAt(3);
			this.timeLabel = (FairyGUI.GTextField)base.GetChildAt(4);
			this.acceptButton = (FairyGUI.GButton)base.GetChildAt(5);
			this.rejectButton = (FairyGUI.GButton)base.GetChildAt(6);
			this.nameNode = (FairyGUI.GLabel)base.GetChildAt(7);
			this.confirmNode = (FairyGUI.GComponent)base.GetChildAt(8);
			this.powerNode = (FairyGUI.GComponent)base.GetChildAt(9);
		}
	}
}
