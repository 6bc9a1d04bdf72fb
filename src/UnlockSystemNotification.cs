/*
 * Holds the notification names posted when unlock data reloads, finishes loading, or an unlock
 * request returns.
 */
using UnityEngine;
using GameLib.NotificationCenter;
using Google.Protobuf;


public class UnlockSystemNotification {
    public const string ReloadData = "UnlockSystemReloadData";  //通知 解锁数据刷新
    public const string ReloadList = "UnlockSystemReloadList";  //通知 解锁数据加载完成
    public const string UnlockSystemResult = "UnlockSystemResult";  //通知 解锁结果返回

}
