/*
 * Lists pending friend requests, newest first, and accepts them in one batch. On init it runs the
 * handler's new-request status update when one is flagged, then renders the list. The list reloads
 * whenever PlayerSummaryResult arrives. A successful ConfirmFriendResult re-reads the requests and
 * closes the window once none remain. acceptBtnEvent confirms as many requesters as fit under the
 * friend cap.
 */
using System.Collections.Generic;
using GameLib.NotificationCenter;

public class FriendRequestWindow : PopupWindow < EducationUI.FriendRequestNode >
{
    private BaseUISource _uiSource;
    private List < FriendData > _requestDatas;

    public FriendRequestWindow()
    {
        _uiSource = new BaseUISource(true, new string[] { "EducationUI" });
        AddUISource(_uiSource);
        PackageName = "EducationUI";
        ResourceName = "FriendRequestNode";
    }

    public override void Dispose()
    {
        _uiSource.RemovePackage();
        NotificationCenter.Default.RemoveRegister("PlayerSummaryResult", this);
        NotificationCenter.Default.RemoveRegister("ConfirmFriendResult", this);
        base.Dispose();
    }

    protected override void OnInit()
    {
        base.OnInit();
        _mainNode.friendList.itemRenderer = itemRenderer;
        _mainNode.acceptBtn.onClick.Add(acceptBtnEvent);
        FriendDataHandler handler = DataHandler < FriendDataHandler > .Instance;
        // The window is marked as shown and the status update is sent only when a new request is
        // flagged.
        if (handler.hasNewFriendRequest)
        {
            handler.isShowFriendWindow = true;
            handler.WebUpdateNewFriendStatus();
        }

        NotificationCenter.Default.Register("PlayerSummaryResult", this, (msg) =>
        {
            reload();
        });
        NotificationCenter.Default.Register("ConfirmFriendResult", this, (msg) =>
        {
            // UserInfo is cast with as to an HTTPMessage. On an error code the handler does
            // nothing, and the list stays as it is.
            GameHTTP.HTTPMessage httpMsg = msg.UserInfo as GameHTTP.HTTPMessage;
            if (httpMsg.ErrorCode == ServerErrorCode.NO_ERROR)
            {
                _requestDatas = DataHandler < FriendDataHandler > .Instance.RequestDatas;
                if (_requestDatas.Count == 0)
                {
                    CloseBtnEvent();
                }
            }
        });
        reload();
        // Stores the "ShowFriendRequest" flag as true in user defaults every time the window
        // opens.
        Common.SetBoolToUserDefaults(true, "ShowFriendRequest");
    }

    private void reload()
    {
        _requestDatas = DataHandler < FriendDataHandler > .Instance.RequestDatas;
        // Sorts by time in descending order, so the newest request is row 0; for example, times
        // 100, 300, 200 become 300, 200, 100.
        _requestDatas.Sort((FriendData x, FriendData y) =>
        {
            return -x.time.CompareTo(y.time);
        });
        // Setting the count to 0 before setting the real count makes every row pass through
        // itemRenderer again with the freshly sorted data.
        _mainNode.friendList.numItems = 0;
        _mainNode.friendList.numItems = _requestDatas.Count;
    }

    private void itemRenderer(int index, object obj)
    {
        EducationUI.PlayerRequstCellNode node = obj as EducationUI.PlayerRequstCellNode;
        node.FriendData = _requestDatas[index];
    }

    private void acceptBtnEvent()
    {
        List < FriendData > friendDatas = DataHandler < FriendDataHandler > .Instance.FriendDatas;
        List < int > friendSets = new List < int > ();
        foreach (FriendData data in _requestDatas)
        {
            friendSets.Add(data.userId);
            // Each requester is added before the cap check, so the loop stops once friends plus
            // selected reach Max. For example, 48 friends with Max 50 and 5 requests selects 2.
            if (friendDatas.Count + friendSets.Count >= DataHandler < FriendDataHandler > .Instance.FriendConfig.Max)
            {
                break;
            }
        }

        // Nothing is sent when there are no requests, and a failing error code is shown through
        // PopupManager.
        if (friendSets.Count != 0)
        {
            ServerErrorCode errorCode = DataHandler < FriendDataHandler > .Instance.WebConfirmFriend(friendSets, true);
            if (errorCode != ServerErrorCode.NO_ERROR)
            {
                PopupManager.ProcessErrorCode(errorCode, 0, null);
            }
        }
    }
}
