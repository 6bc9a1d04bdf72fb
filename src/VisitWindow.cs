/*
 * Shows a visited player's page in a popup and drives its add-friend button. Assigning visitData
 * sets the button state and passes the data to the content node, and a click sends a friend
 * request for the visited user. The "AddFriendResult" notification is registered in OnInit and
 * removed in Dispose, and it refreshes the button. Closing may flag a decoration gift pack popup
 * on the PopupManager.
 */
using System.Collections.Generic;
using FairyGUI;
using GameLib.NotificationCenter;

/// <summary>
/// VisitWindow.cs
///
/// 访问界面
/// </summary>

public class VisitWindow : PopupWindow<VisitUI.VisitNode>
{
    private BaseUISource _uiSource;
    private VisitData _visitData;

    public VisitWindow()
    {
        _uiSource = new BaseUISource(true, "VisitUI");
        AddUISource(_uiSource);
        PackageName = "VisitUI";
        ResourceName = "VisitNode";
    }

    public VisitData visitData
    {
        set
        {
            _visitData = value;
            Reload();
        }

        get
        {
            return _visitData;
        }
    }

    public override void Dispose()
    {
        NotificationCenter.Default.RemoveRegister("AddFriendResult", this, null);
        _uiSource.RemovePackage();
        base.Dispose();
    }

    protected override void CloseAndDispose()
    {
        // 升级礼包 | 装饰兑换礼包
        bool hasUpgradePack = SingletonData<PopupManager>.Instance.HasToPopupUpgradeGiftPackWindow;

        // The decoration gift pack is flagged only when it has not been popped yet and no upgrade
        // gift pack is waiting.
        if (!SingletonData<PopupManager>.Instance.HadPopupDecorationGiftPackWindow && !hasUpgradePack)
        {
            SingletonData<PopupManager>.Instance.HasToPopupDecorationGiftPackWindow = true;
        }

        base.CloseAndDispose();
    }

    protected override void OnInit()
    {
        base.OnInit();
        NotificationCenter.Default.Register("AddFriendResult", this, OnAddFriendResult);
    }

    private void Reload()
    {
        // Without visit data, the button and content are left untouched.
        if (_visitData.isNull()) return;

        ReloadAddBtn();
        _mainNode.addBtn.onClick.Add(addBtnEvent);
        _mainNode.visitContentNode.visitData = _visitData;
    }

    private void addBtnEvent()
    {
        List<int> playerIds = new List<int>();
        playerIds.Add(_visitData.PlayerData.userId);

        // On an error code the error is shown and the window stays touchable. On success, touch is
        // disabled until the matching result arrives.
        ServerErrorCode code = DataHandler<FriendDataHandler>.Instance.WebAddFriend(playerIds);
        if (code != ServerErrorCode.NoError)
        {
            PopupManager.ProcessErrorCode(code, 0, null);
            return;
        }
        touchable = false;
    }

    private void OnAddFriendResult(NotificationMessage msg)
    {
        GameHTTP.WebSocketRequest request = msg.Source as GameHTTP.WebSocketRequest;
        if (_visitData.PlayerData != null)
        {
            var ids = JsonParse.DeserializeObject<List<object>>(request.Params.stringValue("friendId"));
            // Touch is restored only when the result's friendId list contains the visited user's
            // id, and results for other users are ignored.
            if (ids.containsInt(_visitData.PlayerData.userId))
            {
                touchable = true;
                ReloadAddBtn();
            }
        }
    }

    private void ReloadAddBtn()
    {
        // A cached friend shows "friend". Otherwise a pending request shows "invited", and no
        // request shows "invite".
        FriendData playerData = DataHandler<FriendDataHandler>.Instance.GetCacheData(_visitData.PlayerData.userId);
        if (playerData != null)
        {
            _mainNode.status.selectedPage = "friend";
        }
        else
        {
            playerData = DataHandler<FriendDataHandler>.Instance.GetPendingData(_visitData.PlayerData.userId);
            _mainNode.status.selectedPage = playerData == null ? "invite" : "invited";
        }
    }
}
