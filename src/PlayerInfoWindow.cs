/*
 * Shows another player's profile popup with avatar, league, cup rank, battle team, friend status
 * and alliance actions. OnInit wires the buttons, registers for result notifications and requests
 * the player info. PlayerSummaryResult then fills _playerData and calls reload, which sets the
 * friend and alliance pages that decide which buttons show. Friend and visit requests lock the
 * window until their result notifications unlock it, and alliance role or kick changes request the
 * info again.
 */
using System.Collections.Generic;
using CommonUI;
using FairyGUI;
using GameLib.NotificationCenter;

/// <summary>
/// 玩家資訊 Window
/// </summary>
public class PlayerInfoWindow : PopupWindow<PlayerNode>
{
  private BaseUISource _uiSource;
  private PlayerData _playerData;
  private Controller _controller;
  private List<Dictionary<string, object>> _foremanList;
  private int _id;

  /// <summary>
  /// id is the user id whose info this window requests and looks for in PlayerSummaryResult.
  /// </summary>
  public PlayerInfoWindow(int id)
  {
    _uiSource = new BaseUISource(true, "CommonUI");
    AddUISource(_uiSource);
    PackageName = "CommonUI";
    ResourceName = "PlayerNode";
    _id = id;
  }
  
  protected override void OnInit()
  {
    base.OnInit();
    CanAppQuit = true;
    ProhibitAppQuit = true;
    _mainNode.visitBtn.onClick.Add(VisitBtnEvent);
    _mainNode.addButton.onClick.Add(btnEvent);
    _mainNode.list.itemRenderer = cowboyInfoItemRenderer;
    _mainNode.allianceBtn.onClick.Add(allianceBtnEvent);
    _mainNode.kickBtn.onClick.Add(kickBtnEvent);
    _mainNode.demoteBtn.onClick.Add(demoteBtnEvent);
    _mainNode.promoteBtn.onClick.Add(promoteBtnEvent);
    _controller = _mainNode.status;

    // The message carries a list of user ids, and the window reloads only when its own id is in
    // it. For example, ids 4 and 9 refresh a window for user 9 but not one for user 5.
    NotificationCenter.Default.Register("PlayerSummaryResult", this, msg =>
    {
      var userIds = (List<int>)msg.UserInfo;
      if (userIds.Contains(_id))
      {
        _playerData = DataHandler<UserDataHandler>.Instance.GetPlayerData(_id);
        // 資料存在時才 reload
        if (_playerData != null)
        {
          reload();
        }
      }
    });

    // Friend and visit results unlock the window that btnEvent or VisitBtnEvent locked. The friend
    // results also move the page to send or isFriend.
    NotificationCenter.Default.Register("AddFriendResult", this, msg =>
    {
      touchable = true;
      _controller.selectedPage = "send";
    }); 
    
    NotificationCenter.Default.Register("ConfirmFriendResult", this, msg =>
    {
      touchable = true;
      _controller.selectedPage = "isFriend";
    }); 
    
    NotificationCenter.Default.Register("PlayerVisitResult", this, msg =>
    {
      touchable = true;
    });

    // 聯盟職位變動或成員被踢出時，重新取得玩家資訊
    NotificationCenter.Default.Register("AllianceChangeRoleNotification", this,
      _ => { DataHandler<UserDataHandler>.Instance.getPlayerInfo(_id, true); });
    NotificationCenter.Default.Register("AllianceKickMemberNotification", this,
      _ => { DataHandler<UserDataHandler>.Instance.getPlayerInfo(_id, true); });

    // The first request goes out without the true flag that the alliance handlers pass.
    DataHandler<UserDataHandler>.Instance.getPlayerInfo(_id);
  }

  /// <summary>
  /// Removes the friend and alliance click handlers and all six notification registrations from
  /// OnInit. It then clears the player data and releases the package.
  /// </summary>
  public override void Dispose()
  {
    _mainNode.addButton.onClick.Remove(btnEvent);
    _mainNode.allianceBtn.onClick.Remove(allianceBtnEvent);
    _mainNode.kickBtn.onClick.Remove(kickBtnEvent);
    _mainNode.demoteBtn.onClick.Remove(demoteBtnEvent);
    _mainNode.promoteBtn.onClick.Remove(promoteBtnEvent);
    NotificationCenter.Default.RemoveRegister("PlayerSummaryResult", this);
    NotificationCenter.Default.RemoveRegister("AddFriendResult", this);
    NotificationCenter.Default.RemoveRegister("ConfirmFriendResult", this);
    NotificationCenter.Default.RemoveRegister("PlayerVisitResult", this);
    NotificationCenter.Default.RemoveRegister("AllianceKickMemberNotification", this);
    NotificationCenter.Default.RemoveRegister("AllianceChangeRoleNotification", this);
    _playerData = null;
    _uiSource.RemovePackage();
    base.Dispose();
  }

  /// <summary>
  /// 按鈕事件
  /// </summary>
  private void btnEvent()
  {
    // Acts on the current friend page: add sends a friend request, accept confirms an incoming
    // one, and other pages do nothing. A failing call reports its code. A call that goes through
    // locks the window until the matching result notification.
    if (_playerData == null) return;
    var selectedPage = _controller.selectedPage;
    if ("add".Equals(selectedPage))
    {
      // The buttons act only after reload has set _playerData; a tap before that returns early.
      var userIds = new List<int> { _playerData.userId };
      var errorCode = DataHandler<FriendDataHandler>.Instance.WebAddFriend(userIds);
      if (errorCode != ServerErrorCode.NoError)
      {
        PopupManager.ProcessErrorCode(errorCode);
      }
      else
      {
        touchable = false;
      }
    }
    else if ("accept".Equals(selectedPage))
    {
      var userIds = new List<int> { _playerData.userId };
      var errorCode = DataHandler<FriendDataHandler>.Instance.WebConfirmFriend(userIds, true);
      if (errorCode != ServerErrorCode.NoError)
      {
        PopupManager.ProcessErrorCode(errorCode);
      }
      else
      {
        touchable = false;
      }
    }
  }

  private void reload()
  {
    // info
    _mainNode.avatarNode.Reload(_playerData, true);
    var friendStatus = (_playerData.isFriend) ? "friend" :  "none";
    _mainNode.nameNode.reloadView(_playerData.userName, friendStatus);
    _mainNode.lvLabel.text = string.Format(Common.LocalizedStringForKey("LV.{0}"), _playerData.userLevel);
    _mainNode.cupNode.countLabel.text = ObjectConvert.toString(_playerData.cup);

    var leagueConfig = ConfigHandler<LeagueDataHandler>.Instance.getLeagueData(_playerData.leagueId);
    _mainNode.leagueNode.icon = leagueConfig.ResourceUrl;
    _mainNode.leagueNode.lvLabel.text = ObjectConvert.toString(leagueConfig.Level);
    _mainNode.rankStatus.selectedPage = RankingCommon.judgmentRankingIcon(_playerData.cupRank);

    _foremanList = _playerData.ShowBattleTeam;
    // The row count comes from the cup rank team count, not from the team list's length. Each row
    // reads _foremanList at its index.
    _mainNode.list.numItems = DataHandler<BattlePrepareDataHandler>.Instance.GetTeamCountByBattleModeType(BattleModeType.CupRank);
    _mainNode.rankLabel.text = ObjectConvert.toString(_playerData.cupRank);

    // The page is picked in order: an existing friend gives isFriend, a request from this player
    // gives accept, and a request already sent to them gives send. Otherwise the page is add.
    var status = "add";
    if (_playerData.isFriend)
    {
      status = "isFriend";
    }
    else if (DataHandler<FriendDataHandler>.Instance.GetRequestData(_playerData.userId) != null)
    {
      // check 此人是否有送出好友邀請
      status = "accept";
    }
    else if (DataHandler<FriendDataHandler>.Instance.GetPendingData(_playerData.userId) != null)
    {
      // check 自己有邀請此人
      status = "send";
    }
    _controller.selectedPage = status;
    
    // 聯盟資訊
    this.reloadAllianceInfo();
  }

  private void cowboyInfoItemRenderer(int index, GObject obj)
  {
    var node = (CommonUI.CowboyInfoNode)obj;
    node.reload(_foremanList[index]);
  }
  
  /// <summary>
  /// 設定聯盟資訊
  /// </summary>
  private void reloadAllianceInfo()
  {
    // The alliance button shows only when the player belongs to an alliance, and allianceBtnEvent
    // checks the same flag.
    _mainNode.allianceBtn.visible = _playerData.hadAlliance;

    string status = "none";
    var allianceDataHandler = DataHandler<AllianceDataHandler>.Instance;
    // Role buttons appear only when the viewer has an alliance whose id matches the player's.
    // Promote and demote authority together give proAndDem, and either alone gives pro or dem.
    // Kick authority is checked only when neither holds, and anything else shows alliance.
    if (allianceDataHandler.MyAllianceData.AllianceId == _playerData.allianceId && allianceDataHandler.HadAlliance)
    {
      bool hadProAuthority = allianceDataHandler.hadPromoteAuthority(_playerData.userId);
      bool hadDemAuthority = allianceDataHandler.hadDemoteAuthority(_playerData.userId);
      if (hadProAuthority && hadDemAuthority)
      {
        status = "proAndDem";
      }
      else if (hadProAuthority && !hadDemAuthority) {
        status = "pro";
      }
      else if (!hadProAuthority && hadDemAuthority) {
        status = "dem";
      }
      else if (allianceDataHandler.hadKickAuthority(_playerData.userId)) {
        status = "kick";
      }
      else
      {
        status = "alliance";
      }
    }
    else
    {
      status = "alliance";
    }

    _mainNode.allianceStatus.selectedPage = status;
    _mainNode.allianceName.text = _playerData.allianceName;
    // The icon path is built from the symbol, e.g. symbol 3 gives AllianceIcon3.png.
    _mainNode.allianceIcon.icon = SingletonData<FileUtils>.Instance.GetFullPath($"AllianceIcon{_playerData.symbol}.png");
    _mainNode.jobLabel.text = Common.LocalizedStringForKey(_playerData.role);
  }

  /// <summary>
  /// Locks the window until PlayerVisitResult arrives.
  /// </summary>
  private void VisitBtnEvent()
  {
    if (_playerData == null) return;
    DataHandler<UserDataHandler>.Instance.WebVisit(_playerData.userId);
    touchable = false;
  }

  private void allianceBtnEvent()
  {
    if(_playerData == null || !_playerData.hadAlliance) return;
    
    var window = new AllianceWindow(_playerData.allianceId);
    SingletonData<PopupManager>.Instance.ShowWindow(window);
    // This popup closes after the alliance window is shown.
    CloseBtnEvent();
  }

  /// <summary>
  /// The kick runs only from the callback given to the confirmation window, and it reads the user
  /// id when that callback runs.
  /// </summary>
  private void kickBtnEvent()
  {
    var title = string.Format(Common.LocalizedStringForKey("KICK {0} OUT"), _playerData.userName);
    var window = new AllianceAlertWindow(title, () =>
    {
      DataHandler<AllianceDataHandler>.Instance.KickMember(_playerData.userId);
    }, false);

    SingletonData<PopupManager>.Instance.ShowWindow(window);
  }
  
  /// <summary>
  /// Demote and promote build their confirmation text from the job name changeJobName returns. They
  /// send the role change only from the window's callback, with false for demote and true for
  /// promote.
  /// </summary>
  private void demoteBtnEvent()
  {
    var description = string.Format(Common.LocalizedStringForKey("DEMOTE {0} TO {1}"), _playerData.userName, changeJobName(false));
    var window = new AllianceAlertWindow(description, () =>
    {
      DataHandler<AllianceDataHandler>.Instance.ChangeAllianceRole(_playerData.userId, false);
    }, false);

    SingletonData<PopupManager>.Instance.ShowWindow(window);
  }

  private void promoteBtnEvent()
  {
    var description = string.Format(Common.LocalizedStringForKey("PROMOTE {0} TO {1}"), _playerData.userName, changeJobName(true));
    
    var window = new AllianceAlertWindow(description, () =>
    {
      DataHandler<AllianceDataHandler>.Instance.ChangeAllianceRole(_playerData.userId, true);
    }, false);

    SingletonData<PopupManager>.Instance.ShowWindow(window);
  }

  /// <summary>
  /// Asks the alliance handler for the job name in the given direction, based on the player's
  /// current role.
  /// </summary>
  private string changeJobName(bool isPromote)
  {
    return DataHandler<AllianceDataHandler>.Instance.ChangeJobName(isPromote, _playerData.role);
  }
}
