/*
 * Renders one player row in the friends screen and runs its friend actions. Assigning FriendData
 * calls Reload, which fills avatar, level, name icon, power, donate/receive and invite-to-clan
 * states, then starts a repeating timer that rewrites the last-login text. Awake wires the button
 * handlers and notifications that re-run Reload when an event concerns this row's player or the
 * player's alliance state. Each button handler calls a FriendDataHandler web method that returns a
 * ServerErrorCode, reports failures through PopupManager or a confirm animation, and on donate or
 * receive success flies rewards out of the tapped button. OnDestroy stops the timer and removes
 * every registration before the formatter is disposed.
 */
using System.Collections.Generic;

 
namespace EducationUI
{
	/// <summary>
	/// Generated from FairyGUI Editor.
	/// 
	/// URL: ui://i5c3g3lsidc97z
	/// </summary>
	public class PlayerCellNode : FairyGUI.GComponent
	{
		/// <summary>
		/// Created in Awake, used by ReloadTime for the elapsed-time text, and disposed in
		/// OnDestroy.
		/// </summary>
		private DateTimeFormatter _dateTimeFormatter;
		private FriendData _friendData;
		public FairyGUI.Controller status;
		public FairyGUI.GImage background;
		public FairyGUI.GButton avatar;
		public FairyGUI.GTextField levelLabel;
		public FairyGUI.GTextField lastLoginLabel;
		public FairyGUI.GTextField timeLabel;
		public FairyGUI.GButton inviteButton;
		public FairyGUI.GButton acceptButton;
		public FairyGUI.GButton deleteButton;
		public FairyGUI.GButton cancelButton;
		public FairyGUI.GButton rejectButton;
		public FairyGUI.GLabel nameNode;
		public FriendshipPointBtn receiveButton;
		public FriendshipPointBtn donateButton;
		public FairyGUI.GButton inviteToClanButton;
		public FairyGUI.GComponent confirmNode;
		public FairyGUI.GComponent powerNode;
		public const string URL = "ui://i5c3g3lsidc97z";

		public FriendData FriendData
		{
			get { return _friendData; }
			// Each assignment reloads, even when the same object is set again; assigning null also
			// stops the login timer via Reload.
			set
			{
				_friendData = value;
				this.Reload();
			}
		}

		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			// Awake runs after base construction, so the child fields it hooks up are already
			// bound.
			this.Awake();
		}
		public override void Dispose()
		{
			// Teardown runs first so the timer and notification hooks are gone while the fields
			// they use are still set.
			this.OnDestroy();
			base.Dispose();
		}

		private void Awake()
		{
			_dateTimeFormatter = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Auto, DateTimeFormatType.Normal, 1);
			// Every duration text produced by the formatter uses the localized "{0} AGO" pattern.
			_dateTimeFormatter.FormatString = Common.LocalizedStringForKey("{0} AGO", true);
			this.inviteButton.onClick.Add(this.InviteBtnEvent);
			this.deleteButton.onClick.Add(this.DeleteBtnEvent);
			this.acceptButton.onClick.Add(this.AcceptBtnEvent);
			this.rejectButton.onClick.Add(this.RejectBtnEvent);
			this.cancelButton.onClick.Add(this.CancelBtnEvent);
			this.inviteToClanButton.onClick.Add(this.inviteToClanBtnEvent);
			this.donateButton.onClick.Add(this.donateButtonEvent);
			this.receiveButton.onClick.Add(this.receiveButtonEvent);
			GameLib.NotificationCenter.NotificationCenter.Default.Register("PlayerSummaryResult", this, msg =>
			{
				// UserInfo is read as a list of user ids; with [12, 40] a row whose friend userId
				// is 40 reloads, others keep their content.
				var request = msg.UserInfo as System.Collections.Generic.List<int>;
				if (this._friendData != null && request.Contains(this._friendData.userId))
				{
					this.Reload();
				}
			});
			GameLib.NotificationCenter.NotificationCenter.Default.Register("PlayerVisitResult", this, msg =>
			{
				// Rows with no parent or scrolled out of the list's view ignore the visit result.
				if (this.parent == null || !this.parent.IsChildInView(this))
				{
					return;
				}
				// Only rows on the "friends" page react.
				if (this.status.selectedPage != "friends")
				{
					return;
				}
				// When the request's "playerId" param (0 if absent) equals this row's userId,
				// touch is restored after VisitBtnEvent disabled it.
				var request = msg.Source as GameHTTP.WebSocketRequest;
				if (this._friendData != null && DictionaryConvert.intValue(request.Params, "playerId", 0) == this._friendData.userId)
				{
					this.touchable = true;
				}
			});
			GameLib.NotificationCenter.NotificationCenter.Default.Register("ReceiveAll", this, msg =>
			{
				if (this._friendData == null || this._friendData.PlayerData == null) {
					return;
				}
				// UserInfo is converted to a list and each entry compared as an int with
				// PlayerData.userId; Find gives null when none matches, so other rows return
				// without reloading.
				var userIds = ObjectConvert.toList(msg.UserInfo, null);
				var exist = userIds.Find(x => ObjectConvert.toInt(x, 0) == this.FriendData.PlayerData.userId);
				if (exist == null)
				{
					return;
				}
				this.Reload();
			});

			GameLib.NotificationCenter.NotificationCenter.Default.Register("DonateAll", this, msg =>
			{
				if (this._friendData == null || this._friendData.PlayerData == null) {
					return;
				}
				var userIds = ObjectConvert.toList(msg.UserInfo, null);
				var exist = userIds.Find(x => ObjectConvert.toInt(x, 0) == this.FriendData.PlayerData.userId);
				if (exist == null)
				{
					return;
				}
				this.Reload();
			});

			// Alliance membership and the invited list decide the invite-to-clan button, so both
			// alliance notifications reload unconditionally.
			GameLib.NotificationCenter.NotificationCenter.Default.Register("AllianceJoinNotification", this, msg =>
			{
				this.Reload();
			});

			GameLib.NotificationCenter.NotificationCenter.Default.Register("InviteFriendJoinAlliance", this, msg =>
			{
				this.Reload();
			});
		}
		private void OnDestroy()
		{
			// The timer is removed before the formatter is disposed below, so no ReloadTime
			// callback can run against a null formatter.
			FairyGUI.Timers.inst.Remove(this.ReloadTime);
			GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("PlayerSummaryResult", this, null);
			GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("PlayerVisitResult", this, null);
			GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("DonateAll", this, null);
			GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("ReceiveAll", this, null);
			GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("InviteFriendJoinAlliance", this, null);
			GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("AllianceJoinNotification", this, null);
			_dateTimeFormatter.Dispose();
			_dateTimeFormatter = null;
		}

		public void Reload()
		{
			// Reload re-enables touch, undoing the disable done by VisitBtnEvent or a successful
			// reject.
			this.touchable = true;
			// Removing before re-adding keeps at most one login timer: three quick FriendData
			// assignments still leave a single timer running.
			FairyGUI.Timers.inst.Remove(this.ReloadTime);
			// With no friend or player data the row keeps its previous content and the timer stays
			// off.
			if (_friendData == null) {
				return;
			}
			var userData = _friendData.PlayerData;
			if (userData == null) {
				return;
			}
			var friendHandler = DataHandler<FriendDataHandler>.Instance;
			//赠送状态
			this.donateButton.status.selectedPage = friendHandler.checkCanDonate(userData.userId) ? "donate" : "failure";
			this.donateButton.touchable = friendHandler.checkCanDonate(userData.userId);
			this.receiveButton.visible = friendHandler.checkCanReceive(userData.userId);

			var isAlliance = DataHandler<AllianceDataHandler>.Instance.HadAlliance;
            // Without an alliance the invite button stays hidden; the block below can only hide it
            // further.
            this.inviteToClanButton.visible = isAlliance;
            if (isAlliance){
                var invitedDatas = friendHandler.InvitedAllianceFriendDatas;
				var invited = invitedDatas.Contains(userData.userId);
				// Shown only if this player was not invited yet and is outside my alliance; a
				// player with allianceId 7 when mine is 7 gets no button.
				this.inviteToClanButton.visible = (!invited && userData.allianceId != DataHandler<AllianceDataHandler>.Instance.MyAllianceData.AllianceId);
			}

			//头像
			var avatar = this.avatar as CommonUI.AvatarNode;
			avatar.Reload(userData, userData.vipLevel > 0);
			//等级
			this.levelLabel.text = string.Format(Common.LocalizedStringForKey("LV.{0}", true), userData.userLevel);

			//名字
			var nameNode = this.nameNode as CommonUI.CommonNameNode;
			// "fbFriend" takes precedence over "friend" or "none" from isFriend.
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
			// Fills the text now, then again every 10 seconds; a repeat count of 0 keeps the
			// FairyGUI timer running until it is removed.
			FairyGUI.Timers.inst.Add(10, 0, this.ReloadTime);
		}

		private void ReloadTime(object param = null)
		{
			// Guards against a timer tick after the display object is gone.
			if (this.displayObject == null || this.displayObject.isDisposed) {
				return;
			}
			var userData = _friendData.PlayerData;
			if (userData == null) {
				return;
			}

			var now = NTPManger.Instance.time;
			// Elapsed value from server time: with now 1000 and lastLoginTime 400 the formatter
			// receives 600.
			var seconds = now - userData.lastLoginTime;
			this.timeLabel.text = _dateTimeFormatter.GetFormatString(seconds);
		}
		private void VisitBtnEvent()
		{
			DataHandler<UserDataHandler>.Instance.WebVisit(_friendData.userId);
			// Blocks further taps until a matching PlayerVisitResult or the next Reload restores
			// touch.
			this.touchable = false;
		}

		private void DeleteBtnEvent()
		{
			ConfirmDeleteFriendWindow window = new ConfirmDeleteFriendWindow();
			SingletonData<PopupManager>.Instance.ShowWindow(window);
			// The friend data is handed to the window after it is shown.
			window.FriendData = this._friendData;
		}

		private void InviteBtnEvent()
		{
			// The web calls take a list of ids; this row sends a single-element list.
			List<int> ids = new List<int> { _friendData.userId };
			var result = DataHandler<FriendDataHandler>.Instance.WebAddFriend(ids);
			if (result != ServerErrorCode.OK)
			{
				PopupManager.ProcessErrorCode(result, 0, null);
			}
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
			// Taps are ignored while the row is disabled; after a successful reject it stays
			// disabled until the next Reload.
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

		private void CancelBtnEvent()
		{
			var result = DataHandler<FriendDataHandler>.Instance.WebCancelRequest(_friendData.userId);
			if (result != ServerErrorCode.OK)
			{
				PopupManager.ProcessErrorCode(result, 0, null);
			}
		}

		private void inviteToClanBtnEvent(){
			List<int> ids = new List<int> { _friendData.userId };
			var result = DataHandler<FriendDataHandler>.Instance.WebInviteFriendJoinAlliance(ids);
			if (result != ServerErrorCode.OK)
			{
				PopupManager.ProcessErrorCode(result, 0, null);
			}else{
				// Success gives the "successfully" confirm text rather than a reward animation.
				this.playInviteAllianceAnimation();
			}
		}
		//赠送好友礼物
		public void donateButtonEvent(){
			List<int> ids = new List<int> { _friendData.userId };
			var result = DataHandler<FriendDataHandler>.Instance.WebDonateAll(ids);
			if(result != ServerErrorCode.OK){
				var node = EducationNode.educationNode;
				// The error text key is built from the numeric code, e.g. code 12 gives
				// "ServerErrorKey12", shown at half the screen height.
				var str = Common.LocalizedStringForKey(string.Format("ServerErrorKey{0}", (int)result), true);
				node.PlayConfirmAni(str, UnityEngine.Screen.height/2f);
			}else{
				List<ObjectKeyCount> rewards;
				var friendHandler = DataHandler<FriendDataHandler>.Instance;
				// The reward list depends on isFbFriend; it is only read for the animation here.
				if(_friendData.isFbFriend){
					rewards = friendHandler.getFriendDonateFacebookRewardList();
				}else{
					rewards = friendHandler.getFriendDonateRewardList();
				}
				collectFriendshipAnimation(rewards,this.donateButton);
			}
		}
		//收取好友礼物
		public void receiveButtonEvent(){
			List<int> ids = new List<int> { _friendData.userId };
			var result = DataHandler<FriendDataHandler>.Instance.WebReceiveAll(ids);
			if(result != ServerErrorCode.OK){
				var node = EducationNode.educationNode;
				var str = Common.LocalizedStringForKey(string.Format("ServerErrorKey{0}", (int)result), true);
				node.PlayConfirmAni(str, UnityEngine.Screen.height/2f);
			}else{
				List<ObjectKeyCount> rewards;
				var friendHandler = DataHandler<FriendDataHandler>.Instance;
				if(_friendData.isFbFriend){
					rewards = friendHandler.getFriendReceiveFacebookRewardList();
				}else{
					rewards = friendHandler.getFriendReceiveRewardList();
				}
				collectFriendshipAnimation(rewards,this.receiveButton);
			}
		}
 
		//收集好友礼物对话视图方法
		private void collectFriendshipAnimation(List<ObjectKeyCount>  products,FriendshipPointBtn btn){
			// Starts from the button's centre converted to GRoot coordinates: a 100 by 40 button
			// begins at local point (50, 20).
			UnityEngine.Vector2 beginPos = btn.TransformPoint(new UnityEngine.Vector2(btn.width/2, btn.height/2), FairyGUI.GRoot.inst);
			GlobalController.Instance.CollectObjectsAnimation(products, beginPos, this.size, true, 1.0f, 0);
		}
		//显示好友物品回调方法
		public void playFriendshipAnimation(bool isCanDonate){
			List<ObjectKeyCount> rewards;
			FriendDataHandler friendHandler = DataHandler<FriendDataHandler>.Instance;
			FriendshipPointBtn button = null;
			if(isCanDonate){
				if(_friendData.isFbFriend){
					rewards = friendHandler.getFriendDonateFacebookRewardList();
				}else{
					rewards = friendHandler.getFriendDonateRewardList();
				}
				button =this.donateButton;
			}else{
				if(_friendData.isFbFriend){
					rewards = friendHandler.getFriendReceiveFacebookRewardList();
				}else{
					rewards = friendHandler.getFriendReceiveRewardList();
				}
				button =this.receiveButton;
			}
			collectFriendshipAnimation(rewards,button);
		}

		public void playInviteAllianceAnimation()
		{
			var str = Common.LocalizedStringForKey("successfully", true);
			var node = EducationNode.educationNode;
			node.PlayConfirmAni(str, UnityEngine.Screen.height / 2f);
		}

		public static PlayerCellNode CreateInstance()
		{
			return (PlayerCellNode)FairyGUI.UIPackage.CreateObject("EducationUI", "PlayerCellNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			// Children are bound by index, so the order here must match the component layout.
			this.status = base.GetControllerAt(0);
			this.background = (FairyGUI.GImage)base.GetChildAt(0);
			this.avatar = (FairyGUI.GButton)base.GetChildAt(1);
			this.levelLabel = (FairyGUI.GTextField)base.GetChildAt(2);
			this.lastLoginLabel = (FairyGUI.GTextField)base.GetChildAt(3);
			this.timeLabel = (FairyGUI.GTextField)base.GetChildAt(4);
			this.inviteButton = (FairyGUI.GButton)base.GetChildAt(5);
			this.acceptButton = (FairyGUI.GButton)base.GetChildAt(6);
			this.deleteButton = (FairyGUI.GButton)base.GetChildAt(7);
			this.cancelButton = (FairyGUI.GButton)base.GetChildAt(8);
			this.rejectButton = (FairyGUI.GButton)base.GetChildAt(9);
			this.nameNode = (FairyGUI.GLabel)base.GetChildAt(10);
			this.receiveButton = (FriendshipPointBtn)base.GetChildAt(11);
			this.donateButton = (FriendshipPointBtn)base.GetChildAt(12);
			this.inviteToClanButton = (FairyGUI.GButton)base.GetChildAt(13);
			this.confirmNode = (FairyGUI.GComponent)base.GetChildAt(14);
			this.powerNode = (FairyGUI.GComponent)base.GetChildAt(15);
		}
	}
}
