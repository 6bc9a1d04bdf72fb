/*
 * Tracks the server maintenance state that comes in server data. ReloadServerStatus acts only on
 * the will-maintain status: it stores the close time, sets ServerStatus and posts ReloadStatus.
 * The ServerStatus setter creates a countdown label on the FairyGUI root and starts a one-second
 * repeating timer for ReloadCloseTime, and it removes both for any other status. When the
 * countdown reaches zero, ReloadCloseTime switches to InMaintenance, which removes the label
 * through the setter, and asks PopupManager to reload the loading scene.
 */
using UnityEngine;
using GameLib.NotificationCenter;
using System.Collections.Generic;
using DG.Tweening;
using CommonUI;

/// <summary>
/// 服务器通知
/// </summary>
public class ServerNotification
{
    /// <summary>
    /// 刷新服务器状态
    /// </summary>
    public const string ReloadStatus = "ServerReloadStatus";
}

public sealed class ServerManager : SingletonData<ServerManager>
{
#region field
    /// <summary>
    /// Last data passed to ReloadServerStatus; cleared when the countdown ends.
    /// </summary>
    private Dictionary<string, object> _serverData = null;

    private MaintenanceNode _maintenanceNode = null;
    private DateTimeFormatter _dateTimeFormatter = null;
    private ServerStatus _serverStatus;

    /// <summary>
    /// Close time in the same units as NTPManger.Instance.time; ReloadCloseTime subtracts the
    /// current time from it.
    /// </summary>
    private int _closeTime = 0;
#endregion

#region property
    public ServerStatus ServerStatus
    {
        get
        {
            return _serverStatus;;
        } 
        // The label and timer are created only when no label exists yet, so setting
        // WillMaintenance again changes neither. The timer is removed before it is added, so the
        // callback cannot be registered twice. ReloadCloseTime runs once at once, so the text
        // shows before the first tick.
        private set {
            _serverStatus = value;
            if (_serverStatus == ServerStatus.WillMaintenance )
            {
                if (_maintenanceNode == null)
                {
                    _maintenanceNode = MaintenanceNode.CreateInstance();
                    _maintenanceNode.SetPivot(0.5f, 0.5f, true);
                    _maintenanceNode.SetXY(FairyGUI.GRoot.inst.width / 2, 632);
                    _maintenanceNode.sortingOrder = 100002;
                    // Makes the label ignore touches, so it cannot block input to the UI beneath
                    // it.
                    _maintenanceNode.touchable = false;
                    FairyGUI.GRoot.inst.AddChild(_maintenanceNode);

                    SingletonData<TimerManager>.Instance.Remove(ReloadCloseTime);
                    SingletonData<TimerManager>.Instance.Add(1, 0, ReloadCloseTime);
                    ReloadCloseTime();
                }
            }
            else {
                if (_maintenanceNode != null)
                {
                    _maintenanceNode.RemoveFromParent();
                    _maintenanceNode = null;
                    SingletonData<TimerManager>.Instance.Remove(ReloadCloseTime);
                }
            }
        }
    }

#endregion

#region public method
    ~ServerManager()
    {
        _dateTimeFormatter.Dispose();
        _dateTimeFormatter = null;

        SingletonData<TimerManager>.Instance.Remove(ReloadCloseTime);
    }

    protected override void OnInit()
    {
        // ReloadCloseTime formats through this formatter, so it must exist before any
        // will-maintain status arrives.
        _dateTimeFormatter = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Auto, DateTimeFormatType.Normal, 3);
    }


    /// <summary>
    /// Null data returns early. Any status other than WillMaintenance is stored in _serverData but
    /// changes neither ServerStatus nor the label, and posts no notification.
    /// </summary>
    public void ReloadServerStatus(Dictionary<string, object> data)
    {
        _serverData = data;
        if (_serverData == null)
        {
            return;
        }

        ServerStatus status = (ServerStatus)DictionaryConvert.intValue(_serverData, "status");
        if (status != ServerStatus.WillMaintenance)
        {
            return;
        }
        _closeTime = DictionaryConvert.intValue(_serverData, "closeTime");

        ServerStatus = status;

        //通知刷新
        GameLib.NotificationCenter.NotificationCenter.Default.Post(ServerNotification.ReloadStatus, null, null, false);
    }
#endregion

#region private method
    /// <summary>
    /// Remaining time is clamped at 0. Example: closeTime 1000 and time 940 show 60; at time 1005
    /// the duration is 0, so the status becomes InMaintenance. The text is set before the setter
    /// clears _maintenanceNode.
    /// </summary>
    private void ReloadCloseTime(object param = null)
    {
        int duration = Mathf.Max(0, _closeTime - NTPManger.Instance.time);
        _maintenanceNode.text = string.Format(Common.LocalizedStringForKey("Game will be closed in {0} due to System maintenance", true), _dateTimeFormatter.GetFormatString(duration));

        if (duration <= 0)
        {
            _serverData = null;
            ServerStatus = ServerStatus.InMaintenance;
            SingletonData<PopupManager>.Instance.ReloadLoadingScene();
        }
    }
#endregion
}
