/*
 * Holds the notification name constants for product line data reloads.
 */
using System;
using UnityEngine;
using FairyGUI;
using GameLib.NotificationCenter;
using Random = UnityEngine.Random;

public class ProductLineNotification
{
    public const string DataReload = "ProductLineDataReload";
    public const string DataReloadList = "ProductLineDataReloadList";
}
