/*
 * Asks the player to confirm deleting a friend. Setting FriendData fills in the avatar, level and
 * a shortened name. Confirming sends the delete request and blocks input, and a DeleteFriendResult
 * notification whose friendId matches closes the window.
 */
using CommonUI;
using EducationUI;
using FairyGUI;
using GameHTTP;
using GameLib.NotificationCenter;

public class ConfirmDeleteFriendWindow : PopupWindow<ConfirmDeleteNode>
{
	private FriendData _friendData;

	public FriendData FriendData
	{
		get
		{
			return _friendData;
		}
		set
		{
			_friendData = value;
			// Each assignment redraws the avatar, level and name from the new friend's PlayerData.
			Reload();
		}
	}

	public ConfirmDeleteFriendWindow()
	{
		PackageName = "EducationUI";
		ResourceName = "ConfirmDeleteNode";
	}

	public override void Dispose()
	{
		NotificationCenter.Default.RemoveRegister("DeleteFriendResult", this);
		base.Dispose();
	}

	protected override void OnInit()
	{
		base.OnInit();
		AlertContentNode alertContentNode = _mainNode.bgNode as AlertContentNode;
		alertContentNode.cancelButton.onClick.Add(CancelBtnEvent);
		alertContentNode.confirmButton.onClick.Add(SureBtnEvent);
		NotificationCenter.Default.Register("DeleteFriendResult", this, delegate(NotificationMessage msg)
		{
			WebSocketRequest webSocketRequest = msg.Source as WebSocketRequest;
			// Results for other friend ids are ignored, so only this friend's deletion closes the
			// dialog.
			if (_friendData != null && DictionaryConvert.intValue(webSocketRequest.Params, "friendId") == _friendData.userId)
			{
				CloseBtnEvent();
			}
		});
	}

	private void Reload()
	{
		PlayerData playerData = _friendData.PlayerData;
		if (playerData != null)
		{
			AvatarNode avatarNode = _mainNode.avatarNode as AvatarNode;
			avatarNode.Reload(playerData, playerData.vipLevel > 0);
			_mainNode.levelLabel.text = string.Format(Common.LocalizedStringForKey("LV.{0}"), playerData.userLevel);
			string text = playerData.userName;
			_mainNode.nameLabel.text = text;
			// The ratio is the share of the name that fits in 90% of the slot. For a 200-wide slot
			// and a 250-wide label it is 200*0.9/250 = 0.72. It is used only when the label is
			// wider than the slot.
			float num = _mainNode.nameTempNode.actualWidth * 0.9f / _mainNode.nameLabel.actualWidth;
			if (_mainNode.nameLabel.actualWidth > _mainNode.nameTempNode.actualWidth)
			{
				text = StringConvert.CutUserName(text, num);
				_mainNode.nameLabel.text = text;
			}
		}
	}

	private void CancelBtnEvent()
	{
		CloseBtnEvent();
	}

	private void SureBtnEvent()
	{
		ServerErrorCode serverErrorCode = DataHandler<FriendDataHandler>.Instance.WebDeleteFriend(_friendData.userId);
		// On an error code the dialog stays open and touchable so the player can retry or cancel.
		if (serverErrorCode != 0)
		{
			PopupManager.ProcessErrorCode(serverErrorCode);
		}
		else
		{
			// Input stays blocked until the matching result notification closes the window.
			base.touchable = false;
		}
	}
}
