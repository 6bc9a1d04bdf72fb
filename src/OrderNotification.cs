/*
 * Names the notification strings posted for order data reloads, single-order reloads, reward-box
 * reloads and order completion results.
 */
using Core.ExtendMethod;
using DataModule;
using GameLib.NotificationCenter;
using LibBase;
using LibGameData;

public class OrderNotification
{
    public const string DataReload = "OrderDataReload";
    public const string RewardBoxDataReload = "OrderRewardBoxDataReload";
    public const string SingleDataReload = "OrderSingleDataReload";
    public const string CompleteOrderResult = "CompleteOrderResult";
}
