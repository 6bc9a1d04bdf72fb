/*
 * Provider name strings that AdsManager uses as keys for its ad model dictionary.
 */
using FairyGUI;
using UnityEngine;

public class AdvertisersName
{
	public const string AppLovin = "AppLovin";
	public const string Unity = "Unity";
	public const string Vungle = "Vungle";
	public const string Fyber = "Fyber";
	public const string Test = "Test";
}
