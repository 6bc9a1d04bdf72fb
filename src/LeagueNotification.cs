/*
 * Defines the string names for league notifications: battle begin and end results, rank and
 * defense log lists, jumps into match or defense log battles, and an enemy's last battle info. A
 * sender and a listener meet only when they use the same value.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using BestHTTP.SocketIO;
using DG.Tweening;
using GameLib.NotificationCenter;

/// <summary>
/// 注意，为了避免冲突，Notification名称前缀请都统一加上功能模块名
/// </summary>

public class LeagueNotification
{
    /// <summary>
    /// Because these are const, each value is built into the code that reads it, so changing a
    /// value means rebuilding every assembly that uses it.
    /// </summary>
    public const String BattleBeginResult = "LeagueBattleBeginResult";
    public const String BattleEndResult = "LeagueBattleEndResult";
    public const String GetRankList = "GetLeagueRankListNotification";
    public const String GetDefenseLogList = "GetLeagueDefenseLogListNotification";
    public const String GetBeatenMessageDefenseLogList = "GetBeatenMessageDefenseLogListNotification";
    public const String GotoMatchBattle = "LeagueGotoMatchBattle";
    public const String GotoDefenseLogBattle = "LeagueGotoDefenseLogBattle";
    public const string GetEnemyLastBattleInfo = "LeagueRankGetEnemyLastBattleInfo";

}
