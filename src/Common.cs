/*
 * Static helpers shared across the game: logging, persisted settings, language choice, localized
 * file names, FairyGUI sorting layers, timestamps, StreamingAssets reads, app version comparison,
 * weighted random picks and clipboard access. Settings are read and written through
 * DataHandler<UserDefaultsDataHandler>. The language and custom-switch helpers build on the typed
 * string and object wrappers, so all settings share one key space. GetCurrentLanguage writes its
 * choice back, so the system-language fallback runs only until a valid code is stored.
 */
using System;
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

public sealed class Common
{
	public const string KAppLanguage = "AppLanguage";
	public const string HighlightLayer = "21";
	/// <summary>
	/// 24 × 60 × 60 = 86400 seconds in one day.
	/// </summary>
	public const int DaySeconds = 24 * 60 * 60;
	/// <summary>
	/// Device model identifiers that CheckIsIPhone10 matches exactly against
	/// SystemInfo.deviceModel.
	/// </summary>
	public static List<string> IPhoneDeviceTypeList = new List<string>()
	{
		"iPhone10,3", "iPhone10,6", "iPhone11,8",
		"iPhone11,2", "iPhone11,4", "iPhone11,6"
	};
	public const string LanguageZH = "zh_CN";
	public const string LanguageEN = "en";
	public const string LanguageDE = "de";
	public const string LanguageES = "es";
	public const string LanguagePT = "pt";
	public const string LanguageFR = "fr";
	/// <summary>
	/// The supported language codes; GetCurrentLanguage replaces any stored code outside this list
	/// with en.
	/// </summary>
	public static List<string> LanguageList = new List<string>()
	{
		LanguageZH,
		LanguageEN,
		LanguageDE,
		LanguageES,
		LanguagePT,
		LanguageFR,
	};

	public const string IPhone10Name3 = "iPhone10,3";
	public const string IPhone10Name6 = "iPhone10,6";
	public const string IPhone11Name8 = "iPhone11,8";
	public const string IPhone11Name2 = "iPhone11,2";
	public const string IPhone11Name4 = "iPhone11,4";
	public const string IPhone11Name6 = "iPhone11,6";

	public static void Log(string log)
	{

		UnityEngine.Debug.Log("*************** game log " + log);
	}

	public static void PropertyTestLog(string log)
	{
		if (CommonConfig.IsProduction())
		{
			return;
		}
		// Appends realtimeSinceStartup to the message so log lines can be compared in time;
		// nothing is logged in production.
		UnityEngine.Debug.Log(log + Time.realtimeSinceStartup);
	}

	public static void PrintDataToJsonString(object data)
	{
		string jsonString = JsonParse.SerializeObject(data);
		UnityEngine.Debug.Log("PrintDataToJsonString string:" + jsonString + "");
	}

	public static bool CheckIsIPhone10()
	{
		UnityEngine.Debug.Log("SystemInfo.deviceModel " + SystemInfo.deviceModel);
		return IPhoneDeviceTypeList.Contains(SystemInfo.deviceModel);
	}

	public static int FontSizeCompute(string str, float maxFontSize, int maxLength)
	{
		var stringLength = str.Length;
		// Shrinks the size in proportion once the text is longer than maxLength, then scales it by
		// 1.2. Example: maxFontSize 30, maxLength 10, length 15 gives 30 × 10 / 15 = 20, then 24.
		// Length 10 or less gives 36, and an empty string never divides.
		var curFontSize = stringLength <= maxLength ? maxFontSize : maxFontSize * maxLength / stringLength;
		// Math.Round rounds midpoints to the nearest even integer by default.
		return (int)Math.Round(curFontSize * 1.2);
	}

	public static bool ContainsUserDefaults(string key)
	{
		var valueObj = DataHandler<UserDefaultsDataHandler>.Instance.GetUserData(key);
		return !ObjectConvert.isNull(valueObj);
	}

	public static void RemoveObjectFromUserDefaults(string key)
	{
		DataHandler<UserDefaultsDataHandler>.Instance.DelUserData(key);
	}

	public static void SetStringToUserDefaults(string value, string key)
	{
		DataHandler<UserDefaultsDataHandler>.Instance.SetUserData(key, value, true);
	}

	public static string StringFromUserDefaults(string key)
	{
		var valueObj = DataHandler<UserDefaultsDataHandler>.Instance.GetUserData(key);
		return valueObj.toString();
	}

	public static void SetBoolToUserDefaults(bool value, string key)
	{
		DataHandler<UserDefaultsDataHandler>.Instance.SetUserData(key, value, true);
	}

	public static bool BoolFromUserDefaults(string key)
	{
		var valueObj = DataHandler<UserDefaultsDataHandler>.Instance.GetUserData(key);
		return valueObj.toBool();
	}

	public static void SetIntegerToUserDefaults(int value, string key)
	{
		DataHandler<UserDefaultsDataHandler>.Instance.SetUserData(key, value, true);
	}

	public static int IntegerFromUserDefaults(string key)
	{
		var valueObj = DataHandler<UserDefaultsDataHandler>.Instance.GetUserData(key);
		return valueObj.toInt();
	}

	public static void SetFloatToUserDefaults(float value, string key)
	{
		DataHandler<UserDefaultsDataHandler>.Instance.SetUserData(key, value, true);
	}

	public static float FloatFromUserDefaults(string key)
	{
		var valueObj = DataHandler<UserDefaultsDataHandler>.Instance.GetUserData(key);
		return valueObj.toFloat();
	}

	public static void SetObjectToUserDefaults(object value, string key)
	{
		DataHandler<UserDefaultsDataHandler>.Instance.SetUserData(key, value, true);
	}

	public static object ObjectFromUserDefaults(string key)
	{
		return DataHandler<UserDefaultsDataHandler>.Instance.GetUserData(key);
	}

	public static void SetCurrentLanguage(string language)
	{
		Common.SetStringToUserDefaults(language, KAppLanguage);
	}

	public static string GetCurrentLanguage()
	{
		string language = Common.StringFromUserDefaults(KAppLanguage);
		// A null or empty stored value means no language has been chosen yet, so one is derived
		// from the system language.
		if (string.IsNullOrEmpty(language))
		{
			// 第一次启动游戏， 按照系统语言来设定 
			var systemLanguage = string.Empty;
			try
			{
				systemLanguage = Application.systemLanguage.ToString();
			}
			catch (Exception s)
			{
				// On an exception systemLanguage stays empty, which falls through to English
				// below.
				Debug.Log("error " + s);
			}

			// Contains rather than equality, so the SystemLanguage names Chinese,
			// ChineseSimplified and ChineseTraditional all map to zh_CN. German and French need an
			// exact match. Spanish, Portuguese and every other language get en.
			if (systemLanguage.Contains(SystemLanguage.Chinese.ToString()))
			{
				language = LanguageZH;
			}
			else if (systemLanguage == SystemLanguage.German.ToString())
			{
				language = LanguageDE;
			}
			else if (systemLanguage == SystemLanguage.French.ToString())
			{
				language = LanguageFR;
			}
			else
			{
				language = LanguageEN;
			}
			SetCurrentLanguage(language);
		}
		else if (!LanguageList.Contains(language))
		{
			language = LanguageEN;
			SetCurrentLanguage(language);
		}
		return language;
	}

	public static bool IsChineseLanguage()
	{
		return GetCurrentLanguage() == LanguageZH;
	}

	public static string GetLocalizedFileName(string key)
	{
		// For example, key en gives Localizable-en.json.
		return string.Format("Localizable-{0}.json", key);
	}

	public static string GetCurrentLocalizedFileName()
	{
		string language = Common.GetCurrentLanguage();
		return GetLocalizedFileName(language);
	}

	public static string GetLocalizedFileNameWithXML()
	{
		string language = Common.GetCurrentLanguage();
		return GetLocalizedFileNameWithXML(language);
	}

	public static string GetLocalizedFileNameWithXML(string key)
	{
		Common.Log("GetCurrentLanguage " + key);
		// For example, key de gives LocalizableXML-de.xml.
		return string.Format("LocalizableXML-{0}.xml", key);
	}

	public static string LocalizedStringForKey(string key, bool toUpper = true)
	{
		return LocalizableDataHandler.Instance.LocalizedStringForKey(key, toUpper);
	}

	public static bool getCustomSwitch(string key)
	{
		// The default yes means an unset switch counts as on and is stored as yes on first read.
		return getCustomSwitch(key, "yes");
	}

	public static bool getCustomSwitch(string key, string defaultValue)
	{
		var value = Common.StringFromUserDefaults(key);
		// A missing or empty value is replaced by the default and written back. Only the exact
		// string yes returns true, so no, YES or any other text returns false.
		if (value == null || value == string.Empty)
		{
			value = defaultValue;
			Common.SetStringToUserDefaults(value, key);
		}
		return value == "yes";
	}

	public static object getCustomValue(string key, object defaultValue)
	{
		var value = Common.ObjectFromUserDefaults(key);
		// Only null triggers the default here, whereas getCustomSwitch also treats an empty string
		// as missing.
		if (value == null)
		{
			value = defaultValue;
			Common.SetObjectToUserDefaults(value, key);
		}
		return value;
	}

	public static void setCustomSwitch(bool value, string key)
	{
		// Stored as the strings yes and no, the form that getCustomSwitch reads.
		Common.SetStringToUserDefaults(value ? "yes" : "no", key);
	}

	public static void setCustomValue(object value, string key)
	{
		Common.SetObjectToUserDefaults(value, key);
	}

	public static void ChangeGraphicsLayer(DisplayObject displayObj, string layer)
	{
		if (displayObj.isNull())
		{
			return;
		}
		resetGraphicsLayer(displayObj.graphics, layer);
		var con = displayObj as Container;
		if (!con.isNull())
		{
			// Recurses depth-first through a Container's children so the whole subtree gets the
			// same sorting layer; a non-container ends the recursion.
			for (int i = 0; i < con.numChildren; i++)
			{
				DisplayObject child = con.GetChildAt(i);
				ChangeGraphicsLayer(child, layer);
			}
		}
	}

	private static void resetGraphicsLayer(NGraphics graphics, string layer)
	{
		if (graphics.isNull())
		{
			return;
		}
		graphics.meshRenderer.sortingLayerName = layer;
	}

	public static string DateTimeToGreenwichTimestamp(DateTime dateTime, DateTime unixDateTime)
	{
		// Seconds between the two times, rounded to three decimals, so a difference of 1.23456 s
		// becomes 1.235. Convert.ToString uses the current culture's number format.
		double ts = (dateTime - unixDateTime).TotalSeconds;
		double timestampWithDouble = System.Math.Round(ts, 3);
		return Convert.ToString(timestampWithDouble);
	}

	public static double DateTimeToGreenwichTimestampToDouble(DateTime dateTime, DateTime unixDateTime)
	{
		double ts = (dateTime - unixDateTime).TotalSeconds;
		return System.Math.Round(ts, 3);
	}

	public static string ReadAllTextStreamingAssets(string relativeURL)
	{
		string filePath = null;

		string _pathToJarFile = string.Empty;

		// Builds the jar:file URL for the StreamingAssets folder inside an Android package from
		// Application.dataPath.
		_pathToJarFile = "jar:file://" + Application.dataPath + "!/assets/" + relativeURL;
		filePath = _pathToJarFile;
		string result = null;
		if (filePath != null)
		{
			if (filePath.Contains("://"))
			{
				using (var request = UnityEngine.Networking.UnityWebRequest.Get(filePath))
				{
					request.SendWebRequest();
					// Spins until the request completes, blocking the calling thread, then reads
					// the downloaded text.
					while (!request.isDone)
					{
					}
					result = request.downloadHandler.text;
				}
			}
			else
			{
				result = System.IO.File.ReadAllText(filePath);
			}
		}
		return result;
	}

	public static bool compareAppVersion(string version)
	{
		if (version == null)
			return false;

		string curVersion = Application.version;

		// True only when the given version is higher than Application.version; a null version
		// returns false.
		return compareAppVersionMore(curVersion, version);
	}

	/// <summary>
	/// 服务器拿到最新的版本 是不是比 本地版本要更高
	/// </summary>
	/// <param name="version1">Version1. 本地版本 .</param>
	/// <param name="version2">Version2. 服务器版本 .</param>
	public static bool compareAppVersionMore(string version1, string version2)
	{
		if (string.IsNullOrEmpty(version1) || string.IsNullOrEmpty(version2))
		{
			return false;
		}
		var isMore = false;
		var versionArray1 = version1.Split('.');
		var versionArray2 = version2.Split('.');
		// Compares dot-separated parts numerically, with missing parts counted as 0. For example,
		// 1.2 against 1.10 compares 2 with 10 and returns true, while 1.2.0 against 1.2 finds no
		// difference and returns false.
		var length = System.Math.Max(versionArray1.Length, versionArray2.Length);
		for (int i = 0; i < length; i++)
		{
			int num1 = 0;
			int num2 = 0;
			if (i < versionArray1.Length)
			{
				num1 = ObjectConvert.toInt(versionArray1[i]);
			}
			if (i < versionArray2.Length)
			{
				num2 = ObjectConvert.toInt(versionArray2[i]);
			}
			// The first differing part decides the result, and versions with no differing part
			// return false.
			if (num2 > num1)
			{
				isMore = true;
				break;
			}
			else if (num2 < num1)
			{
				isMore = false;
				break;
			}
		}
		return isMore;
	}

	/// <summary>
	/// 计算 权重 字典里面 key 为所以权重对应的从值, value 为它的权重
	/// </summary>
	/// <returns> 返回打中的那个值 .</returns>
	/// <param name="dictionary">Dictionary. </param>
	public static int CountWeight(Dictionary<int, int> dictionary)
	{
		// 先计算总权重
		var total = 0;
		foreach(var item in dictionary)
		{
			total += item.Value;
		}
		// 取一个总权重内的随机值
		var value = 0;
		// Subtracts weights in enumeration order until the remainder drops to 0 or below. Example:
		// weights {1:2, 2:3}, total 5: random 3 leaves 1 after key 1, then -2, so key 2 wins;
		// random 2 leaves 0, so key 1 wins. An empty dictionary returns 0.
		int random = IntConvert.toCCRandomIndex(total);
		// 让随机值 分别减去 权重值 搜索第一个小于等于0 的
		foreach(var item in dictionary)
		{
			random -= item.Value;
			if (random <= 0)
			{
				value = item.Key;
				break;
			}
		}

		return value;
	}

	/// <summary>
	/// 计算 权重 字典里面 key 为所以权重对应的从值, value 为它的权重
	/// </summary>
	/// <returns> 返回打中的那个值 .</returns>
	/// <param name="dictionary">Dictionary. </param>
	public static string CountWeight(Dictionary<string, object> dictionary)
	{
		// 先计算总权重
		var total = 0;
		// Weights are converted with toInt. If no entry is reached, for example with an empty
		// dictionary, the result is string.Empty.
		foreach (var item in dictionary.Values)
		{
			total += item.toInt();
		}
		// 取一个总权重内的随机值
		var value = string.Empty;
		int random = IntConvert.toCCRandomIndex(total);
		// 让随机值 分别减去 权重值 搜索第一个小于等于0 的
		foreach (var item in dictionary)
		{
			random -= item.Value.toInt();
			if (random <= 0)
			{
				value = item.Key;
				break;
			}
		}

		return value;
	}

	public static void CopyCodeToString(string str)
	{
		// Copies str to the system clipboard through UniClipboard; GetShearPlateString reads the
		// clipboard back the same way.
		UniClipboard.SetText(str);
	}

	// 获取剪切板里面的内容
	public static string GetShearPlateString()
	{
		return UniClipboard.GetText();
	}
}
